using UnityEngine;

/// <summary>
/// The prize wheel itself. A spin draws its prize by the odds of the SpinWheel table (the
/// percent_k* weights LoadData reads), turns the wheel a few rounds onto that slot, then sets
/// WheelScene.spinResult and opens the congratulations popup, whose Claim pays the prize.
/// </summary>
public class SpinWheel : MonoBehaviour
{
    public static SpinWheel Instance;

    public static int percent_kCoins;
    public static int percent_kTryAgain;
    public static int percent_kGems;
    public static int percent_kTeflon;
    public static int percent_kEco;
    public static int percent_kInstant;
    public static int percent_kHeart;
    public static int percent_kFreeSpin;

    /// <summary>
    /// True while the running spin was paid with gems.
    /// </summary>
    public static bool spineBuyGem;

    // Prize names as WheelScene.OnReward matches them, in the order of the wheel's slots
    // (40 degrees each); slot 7 is the wheel's free-spin picture, which is not drawn.
    private static readonly string[] slotResults = { "coin1", "coin2", "gems", "teflon", "organic", "instant", "jackpot", "", "spin" };

    public Transform wheelTransform;
    public float spinDuration = 4f;
    public int rounds = 5;

    private bool isSpinning;
    private float timeSpin;
    private float angleStart;
    private float angleEnd;
    private string result;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Puts the wheel back at its rest angle.
    /// </summary>
    public void SetAngle()
    {
        isSpinning = false;
        wheelTransform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// The free spin a watched video pays for.
    /// </summary>
    public void FreeSpinAds()
    {
        spineBuyGem = false;
        Spin();
    }

    /// <summary>
    /// A spin for gems: paid and spun when the gems cover the price (onPaid then moves the wheel
    /// to its next price), else the not-enough-gems prompt.
    /// </summary>
    public void Spin2gems(int price, System.Action onPaid)
    {
        if (isSpinning)
        {
            return;
        }
        if (GameConstan.GetGem() < price)
        {
            GameSetting.ShowConfirmIAP(true);
            return;
        }
        GameConstan.AddGem(-price);
        spineBuyGem = true;
        if (onPaid != null)
        {
            onPaid();
        }
        Spin();
    }

    private void Spin()
    {
        if (isSpinning)
        {
            return;
        }
        int total = percent_kCoins + percent_kTryAgain + percent_kGems + percent_kTeflon + percent_kEco + percent_kInstant + percent_kHeart + percent_kFreeSpin;
        result = OnGetResult(Random.Range(0, Mathf.Max(total, 1)));
        int slot = System.Array.IndexOf(slotResults, result);
        angleStart = 0f;
        angleEnd = -(360f * rounds + slot * 40f);
        timeSpin = 0f;
        isSpinning = true;
        if (WheelScene.instance)
        {
            WheelScene.instance.closeButton.interactable = false;
        }
    }

    /// <summary>
    /// The prize of a roll in 0..(sum of the weights - 1): the weights take turns in the order
    /// coins (tickets), try-again (coins), gems, teflon, eco, instant, heart (tickets), 1 gem.
    /// </summary>
    public static string OnGetResult(int roll)
    {
        int[] weights = { percent_kCoins, percent_kTryAgain, percent_kGems, percent_kTeflon, percent_kEco, percent_kInstant, percent_kHeart, 0, percent_kFreeSpin };
        for (int i = 0; i < weights.Length; i++)
        {
            if (roll < weights[i])
            {
                return slotResults[i];
            }
            roll -= weights[i];
        }
        return slotResults[1];
    }

    private void Update()
    {
        if (!isSpinning)
        {
            return;
        }
        timeSpin += Time.unscaledDeltaTime;
        float t = Mathf.Clamp01(timeSpin / spinDuration);
        // Eases out: fast at first, slowing onto the slot.
        float eased = 1f - (1f - t) * (1f - t) * (1f - t);
        wheelTransform.localEulerAngles = new Vector3(0f, 0f, Mathf.Lerp(angleStart, angleEnd, eased));
        if (t >= 1f)
        {
            isSpinning = false;
            WheelScene.spinResult = result;
            if (WheelScene.instance)
            {
                // The day's free spin (no stage saved yet) opens the extra spins, the video one
                // first, and starts the wheel's 24 h window.
                if (PlayerPrefs.GetInt("SpinTime") == 0)
                {
                    DataSyncUtils.SetInt("SpinTime", 1);
                    WheelScene.instance.onSaveTimeLeft();
                }
                WheelScene.instance.congratsPopUp.SetActive(true);
            }
        }
    }
}
