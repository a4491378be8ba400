/*
 * Shows either the "first" or the "behind" object for the like-page and rate rewards, depending on
 * whether the stored flag is still "NO". Any other value, including one never written, counts as
 * done. LikePage sets its flag to "YES" and shows the free-coin dialog only on the first press,
 * but it opens the page on every press.
 */
using UnityEngine;

public class FreeCoinController : MonoBehaviour
{
    public GameObject objLikFirst, objLikeBehind;
    public GameObject objRateFirst, objRateBehind;

    private void OnEnable()
    {
        string lp = GameSave.ReadPlayerPrefebsString("LIKE_PAGE");
        objLikFirst.SetActive(lp.Equals("NO"));
        objLikeBehind.SetActive(!lp.Equals("NO"));

        string rus = GameSave.ReadPlayerPrefebsString("CLICK_RATE");
        objRateFirst.SetActive(rus.Equals("NO"));
        objRateBehind.SetActive(!rus.Equals("NO"));
    }

    public void LikePage()
    {
        string hasLike = GameSave.ReadPlayerPrefebsString("LIKE_PAGE");
        if(hasLike.Equals("NO"))
        {
            GameSave.WritePlayerPrefebsString("LIKE_PAGE", "YES");
            DialogController.ins.showDialogFreeCoin();
            objLikFirst.SetActive(false);
            objLikeBehind.SetActive(true);
        }
        Application.OpenURL("https://www.facebook.com/example-game-page");
    }

    public void FeedBack()
    {
        DialogController.ins.showDialogThankyouRate();
        GameSave.navigateURL();
    }
}
