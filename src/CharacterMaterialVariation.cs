/*
 * Swaps the renderer's shared material for one of a list of variations, chosen by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterMaterialVariation : MonoBehaviour {
	public List<Material> materialVariations;

    // --------------------------------------------------------------------------------

	public void SetVariationIndex(int index)
    {
		// An index that is negative or past the end leaves the material as it is and logs a
		// warning naming the object.
		if(index >= 0 && index < materialVariations.Count)
        {
			renderer.sharedMaterial = materialVariations[index];
		}
        else
        {
			Debug.LogWarning("Could not set material variation of index " + index + " on " + gameObject.name,gameObject);
		}
	}
}
