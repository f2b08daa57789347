using UnityEngine;

/// <summary>
/// Manager of the kitchen upgrade screen: holds each restaurant's list of upgrade tiles, the shared
/// info popup and the screen's music, and marks the recommended generic tiles.
/// </summary>
public class UpgradeManage : MonoBehaviour
{
    public static UpgradeManage intance;

    /// <summary>
    /// True while a bought tile plays its upgrade effect; tiles ignore clicks meanwhile.
    /// </summary>
    public static bool isEffectUpgrade;

    public GameObject PopupInfo;

    public DragProductUpgrade[] productUpgrade;
    public DragProductUpgrade1[] productUpgrade1;
    public DragProductUpgrade4[] productUpgrade4;
    public DragProductUpgrade5[] productUpgrade5;
    public DragProductUpgrade6[] productUpgrade6;
    public DragProductUpgrade7[] productUpgrade7;

    /// <summary>
    /// Restaurants 2, 8 and 9 (donut, cake, cookie) have no tile class of their own in the
    /// scripts; their screens use the generic tiles in upgradeControl, so these lists stay empty.
    /// </summary>
    public DragProductUpgrade[] productUpgrade2;
    public DragProductUpgrade[] productUpgrade8;
    public DragProductUpgrade[] productUpgrade9;

    public DragUpgradeControl[] upgradeControl;

    public AudioSource audioUpgrade;
    public AudioClip upgradeMusic;
    bool isMusicPaused;

    void Awake()
    {
        intance = this;
        isEffectUpgrade = false;
    }

    /// <summary>
    /// Lists left empty in the scene are filled with the tiles the scene holds.
    /// </summary>
    void Start()
    {
        productUpgrade = Fill(productUpgrade);
        productUpgrade1 = Fill(productUpgrade1);
        productUpgrade4 = Fill(productUpgrade4);
        productUpgrade5 = Fill(productUpgrade5);
        productUpgrade6 = Fill(productUpgrade6);
        productUpgrade7 = Fill(productUpgrade7);
        productUpgrade2 = productUpgrade2 ?? new DragProductUpgrade[0];
        productUpgrade8 = productUpgrade8 ?? new DragProductUpgrade[0];
        productUpgrade9 = productUpgrade9 ?? new DragProductUpgrade[0];
        upgradeControl = Fill(upgradeControl);
        OnPlayUpgradeBGSound();
        updateRecomentShow();
    }

    void OnDestroy()
    {
        if (intance == this)
        {
            intance = null;
        }
    }

    static T[] Fill<T>(T[] list) where T : Object
    {
        if (list != null && list.Length > 0)
        {
            return list;
        }
        return FindObjectsOfType<T>();
    }

    /// <summary>
    /// A generic tile shows its recommend mark while it is unlocked, not at its best level and
    /// flagged as recommended by its upgrade row.
    /// </summary>
    public void updateRecomentShow()
    {
        if (upgradeControl == null)
        {
            return;
        }
        for (int i = 0; i < upgradeControl.Length; i++)
        {
            DragUpgradeControl tile = upgradeControl[i];
            bool show = tile.isUnlock && tile.indexRecoment == 1 && !tile.iconBest.activeSelf;
            tile.recoment.SetActive(show);
            if (show)
            {
                tile.SetStatusRecoment();
            }
        }
    }

    /// <summary>
    /// Starts the music at the saved music volume, or resumes it where a popup paused it.
    /// </summary>
    public void OnPlayUpgradeBGSound()
    {
        if (audioUpgrade == null)
        {
            audioUpgrade = GetComponent<AudioSource>();
            if (audioUpgrade == null)
            {
                audioUpgrade = gameObject.AddComponent<AudioSource>();
            }
            audioUpgrade.clip = upgradeMusic;
            audioUpgrade.loop = true;
        }
        audioUpgrade.volume = SettingSoundMusic.volumMusic;
        if (isMusicPaused)
        {
            isMusicPaused = false;
            audioUpgrade.UnPause();
        }
        else if (!audioUpgrade.isPlaying)
        {
            audioUpgrade.Play();
        }
    }

    public void OnPauseUpgradeBGSound()
    {
        if (audioUpgrade != null && audioUpgrade.isPlaying)
        {
            audioUpgrade.Pause();
            isMusicPaused = true;
        }
    }
}
