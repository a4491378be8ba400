/*
 * Saves the typed player name, or shows an error when the field is empty; cancelling stores a
 * fixed default name.
 */
using UnityEngine;
using UnityEngine.UI;
public class SetNameController : MonoBehaviour {
    public InputField ipfName;
    public GameObject objError;
	
    public void setName()
    {
        string nameText = ipfName.text;
        // A valid name marks the naming tutorial done, closes the parent panel, saves the name and
        // shows a success dialog.
        if(nameText == null || nameText == string.Empty)
        {
            objError.SetActive(true);
        }
        else
        {
            UIController.ins.doneTutSetName();
            transform.parent.gameObject.SetActive(false);
            GameSave.WritePlayerPrefebsString("NAMEPLAYER", nameText);
            DialogController.ins.showDialogSetNameSuccess();
        }
    }

    public void calcelSetName()
    {
        GameSave.WritePlayerPrefebsString("NAMEPLAYER", "KOKU");
    }

}
