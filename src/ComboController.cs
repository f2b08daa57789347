/*
 * A combo popup. Start shows "+N" and, for combos of 3, 4 or 5, picks the coin reward, animation
 * and sound clip and logs the combo. Any other number keeps the inspector values. The popup is
 * scaled up, held, then shrunk, while the coin text rises. After 2.5 seconds DestroyObject credits
 * the coins, unless an end screen or buy panel is up, and destroys the popup either way.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComboController : MonoBehaviour
{
    public Text textCoin;
    public Text textCombo;
    public int numberCombo;

    public int numberCoins;

    public GameObject conbo;
    [SerializeField]
    private SkeletonAnimation animCombo;
    private string combo3 = "idle3";
    private string combo4 = "idle4";
    private string combo5 = "idle5";
    [SerializeField] private AudioClip comboX3;
    [SerializeField] private AudioClip comboX4;
    [SerializeField] private AudioClip comboX5;
    [SerializeField] private AudioSource audio;
    void Start()
    {
        textCombo.text = "+" + numberCombo;
        if (numberCombo == 3)
        {
            numberCoins = GameSetting.rewardCombo3;
            animCombo.state.SetAnimation(0, combo3, false);
            audio.clip = comboX3;
            SupportTracking.CountCombo(COMBO_TYPE.COMBO_3);
        }
        else if (numberCombo == 4)
        {
            numberCoins = GameSetting.rewardCombo4;
            animCombo.state.SetAnimation(0, combo4, false);
            audio.clip = comboX4;
            SupportTracking.CountCombo(COMBO_TYPE.COMBO_4);
        }
        else if (numberCombo == 5)
        {
            numberCoins = GameSetting.rewardCombo5;
            animCombo.state.SetAnimation(0, combo5, false);
            audio.clip = comboX5;
            SupportTracking.CountCombo(COMBO_TYPE.COMBO_5);
        }

        // The scale to 1.3 runs over 0.25 seconds and the hold over 2 seconds. The coin text eases
        // up to local y 400 in half a second.
        if (conbo)
        {
            LeanTween.scale(conbo, new Vector3(1.3f, 1.3f, 1.0f), 0.25f)
                .setOnComplete(() =>
                {
                    LeanTween.scale(conbo, new Vector3(1.3f, 1.3f, 1.0f), 2).setOnComplete(() =>
                    {
                        LeanTween.scale(conbo, Vector3.zero, 5.0f);
                    });
                    LeanTween.moveLocalY(textCoin.gameObject, 400, 0.5f).setEase(LeanTweenType.easeOutBack);
                });
        }
        StartCoroutine(DestroyObject());
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    IEnumerator DestroyObject()
    {
        yield return new WaitForSeconds(2.5f);
        // Coins are added to both Current_Coins and numCombo only when no lost, won, buy-time or
        // buy-customer screen is showing.
        if (GameLost.intance == null && GameWin.intance == null && !GameManage.instance._CusBuyTime.active && !GameManage.instance._CusBuy.active)
        {
            var buyTime = GameObject.Find("Canvas/NeedBuyTime1");
            if (buyTime == null)
            {
                GameSetting.Current_Coins += numberCoins;
                GameSetting.numCombo += numberCoins;
                TopBar.instance.updateProgressCoin();
            }
        }
        GameObject.Destroy(this.gameObject);
    }
}
