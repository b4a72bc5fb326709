using UnityEngine;

public class RuntimeLightSettings : MonoBehaviour
{
	public Color lightColor;
	public float lightIntensity;
	public float shadowStrength;
	
	/// <summary>
	/// Applies the Inspector values in Awake so they take effect before the first frame. Without a
	/// Light on this object it does nothing.
	/// </summary>
	void Awake ()
	{
		// As soon as possible..
		if( light == null ) return;
		
		// Apply settings during initialization..
		light.color = lightColor;
		light.intensity = lightIntensity;
		light.shadowStrength = shadowStrength;
	}
}
