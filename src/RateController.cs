/*
 * Shows a thank-you dialog, logs the rate click, counts it, sets CLICK_RATE to "YES" for
 * FreeCoinController, then calls GameSave.navigateURL.
 */
using UnityEngine;

public class RateController : MonoBehaviour
{
    public void Rate()
    {
        DialogController.ins.showDialogThankyouRate();
        YFireBaseAnalytic.THIS.AnalyticClickrateDialog();
        GameSave.addNumDoneRate(1);
        GameSave.WritePlayerPrefebsString("CLICK_RATE", "YES");
        GameSave.navigateURL();
    }

    public void notRate()
    {
        
    }
}
