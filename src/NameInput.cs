using UnityEngine;

public class NameInput : MonoBehaviour 
{
    public UILabel lName;
    public GameObject goDirectiveLabel;

    public bool bOK;
    public string sName;

    void OnInput()
    {
        // An empty label text makes the trailing-character removal throw.
        sName = lName.text;
        // The active Label inserts a blank character, so delete it
        sName = sName.Remove(sName.Length -1);
        
        Debug.Log("Text: " + sName);

        // Four or more characters pass; the directive stays visible until then.
        bOK = false;

        // Insist names are longer than 3 characters
        if (sName.Length > 3)
        {
            bOK = true;
        }

        NGUITools.SetActive(goDirectiveLabel, !bOK);
    }
}
