/*
 * Handles the map button for one restaurant. A click stores idRestaurant in
 * GameSetting.idRestaurant, then either loads scene 2 through GameSupportUI or, when the
 * restaurant is locked, asks CanvasPopupMap to show the unlock popup. CheckUnlocRes compares the
 * unlock level with a fixed threshold for each id.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestaurantId : MonoBehaviour
{
    public int idRestaurant;
    public GameObject popupUnlock;

    // Use this for initialization
    void Start()
    {

    }

    public void ClickButton()
    {
        // The id is stored even when the restaurant turns out to be locked.
        GameSetting.idRestaurant = idRestaurant;
        if (CheckUnlocRes(idRestaurant))
        {
            loadingDay(transform.root, 0, 2);
        }
        else
        {
            CanvasPopupMap.intance.ShowUnlockRes();
        }


    }
    /// <summary>
    /// Thresholds are inclusive: 16 for id 2, then 41, 71 and so on in steps of 30, up to 221 for
    /// id 9. For example, an unlock level of 40 opens id 2 but not id 3. Ids without a case return
    /// false.
    /// </summary>
    private bool CheckUnlocRes(int idRes)
    {
        bool istrue = false;
        switch (idRes)
        {
            case 2:
                if (GameConstan.GetLevelUnlock() >= 16)
                {
                    istrue = true;
                }
                break;
            case 3:
                if (GameConstan.GetLevelUnlock() >= 41)
                {
                    istrue = true;
                }
                break;
            case 4:
                if (GameConstan.GetLevelUnlock() >= 71)
                {
                    istrue = true;
                }
                break;
            case 5:
                if (GameConstan.GetLevelUnlock() >= 101)
                {
                    istrue = true;
                }
                break;
            case 6:
                if (GameConstan.GetLevelUnlock() >= 131)
                {
                    istrue = true;
                }
                break;
            case 7:
                if (GameConstan.GetLevelUnlock() >= 161)
                {
                    istrue = true;
                }
                break;
            case 8:
                if (GameConstan.GetLevelUnlock() >= 191)
                {
                    istrue = true;
                }
                break;
            case 9:
                if (GameConstan.GetLevelUnlock() >= 221)
                {
                    istrue = true;
                }
                break;
        }
        return istrue;
    }

    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        GameSupport.GameSupportUI.OnLoadNextScene(nextScene);
    }
}
