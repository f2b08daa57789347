/*
 * A coin dropped after an order is served. It is collected by a tap (OnPointerDown), by ClickCoin,
 * or automatically one second after enable unless the tutorial is before step 6. Each path spawns
 * a star that flies to Topbar, hides the coin, and clears checkCus on the order at index id. Each
 * path also cancels the pending timeout and credits the bonus through AddCoinTopbar. The tap and
 * timeout paths also ask GameManage for a new customer; ClickCoin does not.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CoinsEffect : MonoBehaviour, IPointerDownHandler
{
    public int id;
    public int bonus;
    public GameObject StarEffect;
    public GameObject Topbar;
    public GameObject spawnpoint;
    public SkeletonGraphic spineCoin;
    private AudioSource audio;
    protected GameManage _manage;
    private Vector3 _newpos;
    /// <summary>
    /// Finds and caches the GameManage on the object tagged "GameController" on first use.
    /// </summary>
    protected GameManage Manage
    {
        get
        {
            if (_manage == null)
            {
                _manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
            }
            return _manage;
        }
    }
    private void OnEnable()
    {
        if ((!TutorialController.isTutorial ) || ( TutorialController.isTutorial && TutorialController.CurrentStep >=6))
        {
            Invoke("DestroyCoins",1);
        }
        _newpos = this.transform.localPosition;
        audio = GetComponentInChildren<AudioSource>();
        audio.volume = SettingSoundMusic.volumSound;
        spineCoin.startingAnimation = "coin";
        spineCoin.Initialize(true);
        
    }
    public void OnPointerDown(PointerEventData eventData)
    {
         // The star spawns at the tapped world point, but its position is then set to the coin's
         // position.
         Vector3 mouseWolrdPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        GameObject Star;
        Star = GameObject.Instantiate(StarEffect,new Vector3(mouseWolrdPos.x,mouseWolrdPos.y,0f),Quaternion.identity) ;
        Star.transform.SetParent(Manage.transform);
        Star.transform.position = this.transform.position;
        Star.transform.localScale = Vector3.one;
        Star.transform.GetChild(0).GetComponent<StarEffect>()._target = Topbar;

        this.gameObject.SetActive(false);
        Manage.ListOrders[id].GetComponent<ListOrder>().checkCus = false;
        SoundManager.instance.Sound_cash();
        this.CancelInvoke();
        AddCoinTopbar();
        GameManage.instance.isAddCustomer = false;
        GameManage.instance.AddCustomer();
    }

    public void ClickCoin(Vector3 vec)
    {
        GameObject Star;
        Star = GameObject.Instantiate(StarEffect, new Vector3(vec.x, vec.y, 0f), Quaternion.identity);
        Star.transform.SetParent(Manage.transform);
        Star.transform.position = this.transform.position;
        Star.transform.localScale = Vector3.one;
        Star.transform.GetChild(0).GetComponent<StarEffect>()._target = Topbar;
        this.gameObject.SetActive(false);
        Manage.ListOrders[id].GetComponent<ListOrder>().checkCus = false;
        SoundManager.instance.Sound_cash();
        this.CancelInvoke();
        AddCoinTopbar();
    }
    /// <summary>
    /// While a lost or won screen or the buy-time panel is up, it returns without collecting.
    /// Invoke is one-shot, so the coin then waits for a tap.
    /// </summary>
    public void DestroyCoins()
    {
        if (GameLost.intance || GameWin.intance || GameManage.instance._CusBuyTime.active)
        {
            return;
        }
        GameObject Star;
        Star = GameObject.Instantiate(StarEffect);
        Star.transform.SetParent(Manage.transform);
        Star.transform.position = this.transform.position;
        Star.transform.localScale = Vector3.one;
        Star.transform.GetChild(0).GetComponent<StarEffect>()._target = Topbar;
        AddCoinTopbar();
        this.gameObject.SetActive(false);
        Manage.ListOrders[id].GetComponent<ListOrder>().checkCus = false;
        this.CancelInvoke();
        GameManage.instance.isAddCustomer = false;
        GameManage.instance.AddCustomer();
    }
    /// <summary>
    /// Credits nothing while a buy-customer or buy-time panel is active or found under Canvas.
    /// Example: bonus 5 shows "+5" and adds 5 to numTip, Current_Coins and the XP bar. The coin
    /// progress bar is refreshed only when LevelCoin() is true.
    /// </summary>
    private void AddCoinTopbar()
    {
        if (Manage._CusBuy.active || Manage._CusBuyTime.active)
        {
            return;
        }

        var buyTime = GameObject.Find("Canvas/NeedBuyTime1");
        if (buyTime)
        {
            return;
        }
        var buyCus = GameObject.Find("Canvas/NeedBuyCus1");
        if (buyCus)
        {
            return;
        }
        var coin_bonus = Instantiate(UIGamePlay.instance.coin_bonus, Vector3.one, Quaternion.identity);
        coin_bonus.transform.parent = this.transform.parent;
        coin_bonus.transform.localScale = Vector3.one;
        coin_bonus.transform.localPosition = this.transform.localPosition;
        coin_bonus.GetComponent<BonusController>().textCoin.text = "+" + bonus;
        coin_bonus.SetActive(true);
        GameSetting.numTip += bonus;
        if (GameSetting.LevelCoin())
        {
            GameSetting.Current_Coins += bonus;
            TopBar.instance.updateProgressCoin();
            TopBar.instance.updateProcessXP(bonus);
        }
        else
        {
            GameSetting.Current_Coins += bonus;
            TopBar.instance.updateProcessXP(bonus);
        }
    }
}
