/*
 * "What's new" popup. OnEnable sets the static intance and plays the opening animation. Start
 * wires the buttons, marks the current version as seen in PlayerPrefs, and fills the label,
 * content and version texts from stored strings. Update hides the popup while the tutorial bonus
 * object is active. Closing shrinks and destroys it, then asks MapController to check again.
 */
using System;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class UIWhatNews : MonoBehaviour
{
    public static UIWhatNews intance;
    public GameObject panelObject;
    public Text txtLabel;
    public Text txtContent;
    public Text txtVersion;
    public Image imgBlack;
    public Button btnUpdate;
    public Button btnClose;
    void OnEnable()
    {
        intance = this;
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);

        });
    }
    void Start()
    {
        btnClose.onClick.AddListener(OnClickBtnClose);
        btnUpdate.onClick.AddListener(OnClickBtnSubscribe);
        string version = PlayerPrefs.GetString("Version");
        // The key joins the fixed prefix with the stored version, so each version has its own seen
        // flag, set to 1 as soon as the popup starts.
        PlayerPrefs.SetInt("click_what_new"+version, 1);
        OnInitData();
    }

    // Update is called once per frame
    void Update()
    {
        // The object is only deactivated here, so enabling it again replays the opening animation.
        if (TutorialBonus.intance != null &&  TutorialBonus.intance.gameObject.active)
        {
            gameObject.SetActive(false);
        }
        
    }
    private void OnClickBtnSubscribe()
    {
        // Opens the game's store page and sets the prefix key without a version suffix.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.fenroza.cookit");
        PlayerPrefs.SetInt("click_what_new", 1);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Hàm hiển thị data
    /// </summary>
    private void OnInitData()
    {
        // Each text keeps its scene value when the stored string is missing or empty.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("LableWhatNew")))
            txtLabel.text = PlayerPrefs.GetString("LableWhatNew");

        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WhatNewText")))
            txtContent.text = PlayerPrefs.GetString("WhatNewText");

        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("Version")))
            txtVersion.text = "Version: " + PlayerPrefs.GetString("Version");
            
    }
     private void OnClickBtnClose()
     {
        string version = PlayerPrefs.GetString("Version");
        var statusClick = PlayerPrefs.GetInt("click_what_new"+version);
        PlayerPrefs.SetInt("click_what_new"+version, statusClick);
        imgBlack.gameObject.SetActive(false);
        // The whole object shrinks, not only the panel, and is destroyed when the tween ends;
        // CheckWhatNew runs at once, without waiting for the tween.
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
            Destroy(gameObject);
        });
        SoundManager.instance.SoundButtonClosed();
        if (MapController.instance)
        {
            MapController.instance.CheckWhatNew();
        }
     }
    
}
