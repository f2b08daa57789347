using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A customer waiting at place idSlot for the dishes in idFood (0 = no dish). Their patience
/// (_timeLeft seconds) runs down while the level plays; served in time they pay the bill and leave
/// a tip, otherwise they leave hungry. isHeart marks a customer served with a heart.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public int idSlot;
    public int[] idFood = new int[3];
    public bool[] served = new bool[3];
    public float _timeLeft;
    public float _timeMax;
    public bool isHeart;
    public bool isVip;
    public bool isDone;
    public Image imgTime;
    public MenuOrder menuOrder;
    private int bill;

    public void Init(int slot, int[] order, float patience, MenuOrder menu)
    {
        idSlot = slot;
        idFood = order;
        served = new bool[order.Length];
        _timeMax = _timeLeft = patience;
        menuOrder = menu;
        isDone = false;
        bill = 0;
    }

    private void Update()
    {
        if (isDone || GameSetting._gameState != GameSetting.GameState.isPlaying || GameManage.instance == null)
        {
            return;
        }
        if (GameManage.instance.stopTimeLeft > 0f || GameSetting.isTutorial())
        {
            return;
        }
        _timeLeft -= Time.deltaTime;
        // Impatient once half their patience is gone, angry once three quarters are.
        if (_timeLeft <= _timeMax / 2f && _timeLeft + Time.deltaTime > _timeMax / 2f) SupportTracking.cus_Sad++;
        if (_timeLeft <= _timeMax / 4f && _timeLeft + Time.deltaTime > _timeMax / 4f) SupportTracking.cus_Angry++;
        if (imgTime)
        {
            imgTime.fillAmount = _timeMax > 0f ? _timeLeft / _timeMax : 0f;
        }
        if (_timeLeft <= 0f)
        {
            _timeLeft = 0f;
            isDone = true;
            GameManage.instance.CustomerLeft(this);
            Destroy(gameObject);
        }
    }

    /// <summary>Takes the dish if it is one still missing from the order; the order is done when all are in.</summary>
    public bool TryServe(int dish)
    {
        if (isDone)
        {
            return false;
        }
        for (int i = 0; i < idFood.Length; i++)
        {
            if (dish > 0 && idFood[i] == dish && !served[i])
            {
                served[i] = true;
                SupportTracking.order_sever++;
                SupportTracking.CountIdFoodByType(ID_FOOD_TYPE.Serve, dish);
                bill += GameManage.instance.PriceOf(dish);
                if (menuOrder)
                {
                    menuOrder.SetDone(i);
                }
                if (AllServed())
                {
                    Leave();
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>True while the order still misses that dish.</summary>
    public bool Wants(int dish)
    {
        for (int i = 0; i < idFood.Length; i++)
        {
            if (!isDone && dish > 0 && idFood[i] == dish && !served[i])
            {
                return true;
            }
        }
        return false;
    }

    private bool AllServed()
    {
        for (int i = 0; i < idFood.Length; i++)
        {
            if (idFood[i] > 0 && !served[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>A cupcake (or a serve-fast booster) serves the rest of the order at once.</summary>
    public void cupcakeEat()
    {
        if (isDone)
        {
            return;
        }
        for (int i = 0; i < idFood.Length; i++)
        {
            if (idFood[i] > 0 && !served[i])
            {
                served[i] = true;
                SupportTracking.order_sever++;
                SupportTracking.CountIdFoodByType(ID_FOOD_TYPE.Serve, idFood[i]);
                bill += GameManage.instance.PriceOf(idFood[i]);
                if (menuOrder)
                {
                    menuOrder.SetDone(i);
                }
            }
        }
        Leave();
    }

    private void Leave()
    {
        isDone = true;
        int tip = GameManage.Tip(bill, _timeLeft, _timeMax);
        GameManage.instance.CustomerServed(this, bill, tip);
        Destroy(gameObject);
    }
}
