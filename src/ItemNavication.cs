/*
 * Drives one entry in the restaurant navigation list. On each enable it compares its own index
 * with the highest opened restaurant, which it derives from the unlock level. It then shows either
 * the unlocked look or a greyed, locked look with a star count. Clicking an unlocked entry that is
 * not the current restaurant stores its index in GameSetting.idRestaurant and loads scene 2
 * through GameSupportUI. ClickItem relies on the isUnlock flag set in OnEnable, so OnEnable must
 * have run before a click does anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ItemNavication : MonoBehaviour
{
    public Image imgBg;
    public Image iconStar;
    public Image iconRes;
    public Sprite bgLock;
    public Sprite bgUnlock;
    public Sprite iconBlack;
    public Sprite iconStarBlack;
    public int indexResNavi;
    public string txtNameRes;
    public GameObject barYellow;
    public Text txtLevel;
    public Text txtStar;
    private int idRestaurantOpend;
    public bool isUnlock = false;

    /// <summary>
    /// Runs on every enable, so the look follows the unlock level as it stands at that moment.
    /// </summary>
    void OnEnable()
    {
        idRestaurantOpend = GetIdRestaurantOpend();
        // An index equal to the opened id counts as unlocked; for example, an opened id of 3
        // unlocks indexes 1 to 3.
        if (indexResNavi <= idRestaurantOpend)
        {
            imgBg.sprite = bgUnlock;
            isUnlock = true;
            txtStar.gameObject.SetActive(false);
            iconStar.gameObject.SetActive(false);
        }
        else
        {
            imgBg.sprite = bgLock;
            iconRes.sprite = iconBlack;
            iconStar.sprite = iconStarBlack;
            isUnlock = false;
            var newColor = new Color(0.67f, 0.67f, 0.67f);
            txtStar.color = newColor;
            txtLevel.color = newColor;
            // The star text pairs the player's current stars with a fixed total picked by index: 2
            // gives "/17", 3 gives "/45", and any other locked index gives "/65".
            switch (indexResNavi)
            {
                case 2:
                    txtStar.text = GameConstan.GetStar() + "/17";
                    break;
                case 3:
                    txtStar.text = GameConstan.GetStar() + "/45";
                    break;
                default:
                    txtStar.text = GameConstan.GetStar() + "/65";
                    break;
            }
        }
    }

    /// <summary>
    /// Picks the string by indexResNavi and returns an empty string when indexResNavi is outside 0
    /// to 8.
    /// </summary>
    string GetNameRestaurant(int indexRes)
    {
        string idm = string.Empty;
        switch (indexResNavi)
        {
            case 0:
                idm = "buger";
                break;
            case 1:
                idm = "cakeshop";
                break;
            case 2:
                idm = "mexican";
                break;
            case 3:
                idm = "donut";
                break;
            case 4:
                idm = "subway";
                break;
            case 5:
                idm = "sushi";
                break;
            case 6:
                idm = "pizza";
                break;
            case 7:
                idm = "seafood";
                break;
            case 8:
                idm = "icecream";
                break;
            default:
                break;
        }
        return idm;
    }

    /// <summary>
    /// Maps the unlock level to the highest opened restaurant id. Only the exact values 40, 70,
    /// 100, 130, 160, 190, 220 and 250 map to 2 through 9, and any other value gives 1.
    /// </summary>
    int GetIdRestaurantOpend()
    {
        int indexRes = GameConstan.GetLevelUnlock();
        if (indexRes == 40) return 2;
        if (indexRes == 70) return 3;
        if (indexRes == 100) return 4;
        if (indexRes == 130) return 5;
        if (indexRes == 160) return 6;
        if (indexRes == 190) return 7;
        if (indexRes == 220) return 8;
        if (indexRes == 250) return 9;
        return 1;
    }

    public void ClickItem()
    {
        // Clicks on the restaurant already selected, or on a locked entry, return before the sound
        // plays or any scene loads.
        if (indexResNavi == GameSetting.idRestaurant || !isUnlock) return;
        SoundManager.instance.SoundButtonClick();
        GameSetting.idRestaurant = indexResNavi;
        loadingDay(transform.root, 0, 2);
    }

    /// <summary>
    /// Parents a loading prefab under the object named Canvas and waits time seconds. It then
    /// starts an async load of idScene, hands the operation to the prefab's LoadingAnimation, and
    /// yields once per frame until the load is done.
    /// </summary>
    IEnumerator LoadNewScene(int time, int idScene)
    {
        GameObject loading = Instantiate(Resources.Load("Prefab/loading")) as GameObject;
        loading.transform.parent = GameObject.Find("Canvas").transform;
        loading.transform.localPosition = Vector3.zero;
        loading.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(time);
        var async = SceneManager.LoadSceneAsync(idScene);
        loading.GetComponentInChildren<LoadingAnimation>().async = async;

        while (!async.isDone)
        {
            yield return null;
        }
    }
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        GameSupport.GameSupportUI.OnLoadNextScene(nextScene);
    }
}
