/*
 * Creates one prefab item per string from StaticDemo.GetLegals under this object on Awake, laid
 * out in a row, then half a second later centres this object's UICenterOnChild on the third item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LegalItemsManager : MonoBehaviour 
{
    public GameObject goLegalItemPrefab;

    private List<GameObject> goLegalItems = new List<GameObject>();

    void Awake()
    {
        Initialise();
    }

    public void Initialise()
    {   
        string[] sLegals = StaticDemo.GetLegals();

        for (int i = 0; i < sLegals.Length; i++)
        {
            GameObject temp = GameObject.Instantiate(goLegalItemPrefab) as GameObject;
            temp.GetComponent<CountryItem>().SetString(sLegals[i]);
            temp.transform.parent = gameObject.transform;
            temp.transform.localScale = new Vector3(1,1,1);
            
            // reset rotation and position
            temp.transform.localRotation= Quaternion.identity;
            // Item i sits at local x = i * 50, so the third item (i = 2) is at x = 100.
            temp.transform.localPosition = new Vector3(i * 50, 0, 0);

            goLegalItems.Add(temp);
        }

        StartCoroutine(CenterList());
    }

    IEnumerator CenterList()
    {
        yield return new WaitForSeconds(0.5f);
        Debug.Log(goLegalItems[2].transform.position.x);
        // Index 2 is the third item, so GetLegals must return at least three strings or this
        // throws.
        gameObject.GetComponent<UICenterOnChild>().CenterOn(goLegalItems[2].transform);
    }
}
