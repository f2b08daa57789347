/*
 * Shows a loading screen with a random tip and a random animated food while another scene loads in
 * the background. OnEnable picks the tip and one of five foods and replays its Spine animation on
 * a timer. LoadNextScene then loads the target scene with activation held back, eases the progress
 * bar to 99% once Unity reports it ready, and only then lets the scene switch. The static
 * loadingScene flag is true from OnEnable until this object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class LoadingAnimation : MonoBehaviour
{
    public Text txtProgress;
    [SerializeField] GameObject disk, levelScene;
    [SerializeField] Text loadingTxt;
    public static GameObject gameObj;
    [SerializeField] Image emptyProgressBar;
    public AsyncOperation async;
    AsyncOperation loadingSceneAsync;
    string[] txtProcess;
    int numtext;
    public GameObject[] ListFood;
    [SerializeField] SkeletonGraphic[] listSpineFood;

    string[] listNameAnim = { "Fish3-7", "Burger_3_6", "Lobter3-7", "2", "16" };
    float timeAnimSpine;

    int rand;
    /// <summary>
    /// Set in OnEnable and cleared in OnDestroy, so other code can tell whether a loading screen
    /// exists.
    /// </summary>
    public static bool loadingScene;

    void OnEnable()
    {
        loadingScene = true;
        if (MapController.instance)
        {
            MapController.instance.PauseMusic();
        }
        LocalizationText.GetLanguage();
        InitTip();
        SetTextForProcess();
        // Random.Range with ints excludes the upper bound, so rand is 0 to 4, and ListFood,
        // listSpineFood and listNameAnim each need at least five entries.
        rand = Random.Range(0, 5);
        ListFood[rand].SetActive(true);
        listSpineFood[rand].Initialize(true);
        timeAnimSpine = listSpineFood[rand].AnimationState.GetCurrent(0).Animation.Duration;
        // The first call runs at once and then repeats every clip length plus one second, e.g. a
        // 2.5 s clip replays every 3.5 s until the completed progress tween calls CancelInvoke.
        InvokeRepeating("RepeatAnimSpine", 0, timeAnimSpine + 1f);
    }
    private void OnDestroy()
    {
        loadingScene = false;
        async = null;
    }

    void RepeatAnimSpine()
    {
        // Index rand picks both the Spine object and its clip name, so the two arrays must stay in
        // the same order.
        listSpineFood[rand].startingAnimation = listNameAnim[rand];
        listSpineFood[rand].Initialize(true);
    }
    public void LoadNextScene(int sceneId)
    {
        StartCoroutine(IELoadingScene(sceneId));
    }

    IEnumerator IELoadingScene(int sceneId)
    {
        yield return null;

        DataManager.OnLockBackKey();
        loadingSceneAsync = SceneManager.LoadSceneAsync(sceneId);
        // While activation is held back, Unity stops progress at 0.9, which is why the loop below
        // waits for 0.9 and not 1.
        loadingSceneAsync.allowSceneActivation = false;
        emptyProgressBar.fillAmount = 0;
        txtProgress.text = (int)(emptyProgressBar.fillAmount * 100) + "%";
        while (loadingSceneAsync.progress < 0.9f)
        {
            yield return null;
        }
        // SetUpdate(true) runs the two-second fill on unscaled time, so it still advances if the
        // time scale is 0. The cast truncates, so the text ends on 99%, and only the completion
        // callback lets the scene activate.
        emptyProgressBar.DOFillAmount(0.99f, 2).SetUpdate(true).OnUpdate(() =>
        {
            txtProgress.text = (int)(emptyProgressBar.fillAmount * 100) + "%";
        }).OnComplete(() =>
        {
            CancelInvoke("RepeatAnimSpine");
            loadingSceneAsync.allowSceneActivation = true;
        });
    }

    void OnApplicationFocus(bool isFocus)
    {
        if (isFocus)
        {
            // On regaining focus after loading has reached 0.9, the scene activates at once
            // without waiting for the bar tween to finish.
            if (loadingSceneAsync != null && loadingSceneAsync.progress >= 0.9f)
            {
                loadingSceneAsync.allowSceneActivation = true;
            }
        }
    }

    void SetTextForProcess()
    {
        int num = Random.Range(0, txtProcess.Length);
        loadingTxt.text = txtProcess[num];
    }

    void InitTip()
    {
        txtProcess = new string[] { LocalizationText.GetText("TipText2"), LocalizationText.GetText("TipText3"), LocalizationText.GetText("TipText4")
        , LocalizationText.GetText("TipText5"), LocalizationText.GetText("TipText6"), LocalizationText.GetText("TipText7")
        , LocalizationText.GetText("TipText8"), LocalizationText.GetText("TipText9"), LocalizationText.GetText("TipText10")
        , LocalizationText.GetText("TipText11"), LocalizationText.GetText("TipText12"), LocalizationText.GetText("TipText13")
        , LocalizationText.GetText("TipText14"), LocalizationText.GetText("TipText15"), LocalizationText.GetText("TipText16")
        , LocalizationText.GetText("TipText17"), LocalizationText.GetText("TipText18"), LocalizationText.GetText("TipText19")
        , LocalizationText.GetText("TipText20"), LocalizationText.GetText("TipText21"), LocalizationText.GetText("TipText22")
        , LocalizationText.GetText("TipText23"), LocalizationText.GetText("TipText24"), LocalizationText.GetText("TipText25")
        , LocalizationText.GetText("TipText26"), LocalizationText.GetText("TipText27"), LocalizationText.GetText("TipText28")
        , LocalizationText.GetText("TipText29"), LocalizationText.GetText("TipText30")
        };
    }
}
