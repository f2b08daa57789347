/*
 * Slides the navigation panel between hidden at y -700 and shown at y -30 with a 0.3 s tween,
 * switching the blue backdrop and the panel's active state along with it. Start parks the panel
 * off-screen and sets intance. btnCommingSoon shows the coming-soon popup and then toggles the
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScrollNavication : MonoBehaviour
{
    public GameObject panelNavi;
    public GameObject bgBlue;
    public RectTransform viewGridNavi;

    public static ScrollNavication intance;

    void Start()
    {
        intance = this;
        panelNavi.transform.localPosition = new Vector3(0, -700, 0);
    }

    public void ClickButton()
    {
        if (LeanTween.isTweening(gameObject))
        {
            return;
        }
        // Panel state is read from panelNavi.activeSelf, which stays true until the hide tween
        // completes and deactivates it.
        if (panelNavi.activeSelf == true)
        {
            SoundManager.instance.SoundButtonClosed();
            bgBlue.SetActive(false);
            LeanTween.moveLocal(panelNavi, new Vector3(0, -700, 0), 0.3f).setOnComplete((() =>
            {
                panelNavi.SetActive(false);
            }));
        }
        else
        {
            SoundManager.instance.SoundButtonClick();
            panelNavi.SetActive(true);
            bgBlue.SetActive(true);
            LeanTween.moveLocal(panelNavi, new Vector3(0, -30, 0), 0.3f);
        }
    }
    public void btnCommingSoon()
    {
        CanvasPopupMap.intance.ShowPopupCommingSoon();
        ClickButton();
    }

    /// <summary>
    /// Parents a loading prefab under Canvas and waits time seconds, then starts the async scene
    /// load, passes it to LoadingAnimation and yields each frame until it completes.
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
