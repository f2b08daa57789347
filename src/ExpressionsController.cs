/*
 * A customer expression bubble. Awake shows one of three sprites at random; Start pops it to full
 * scale and then floats it upward. The object destroys itself three seconds after Start.
 */
using UnityEngine;
using UnityEngine.UI;
public class ExpressionsController : MonoBehaviour
{
    public Image ExpressImage;
    public Sprite sprite1;
    public Sprite sprite2;
    public Sprite sprite3;

    public Text numberCoinText;
    public Image coinImage;
    private float moveUpto;
    public int expressions;
    void Awake()
    {
        // The integer overload excludes the max, so this picks 1, 2 or 3 with equal odds.
        int randomIndex = Random.Range(1, 4);
        if (randomIndex == 1)
        {
            ExpressImage.sprite = sprite1;
        }
        if (randomIndex == 2)
        {
            ExpressImage.sprite = sprite2;
        }
        if (randomIndex == 3)
        {
            ExpressImage.sprite = sprite3;
        }

    }
    void Start()
    {
        // Estimated time keeps the pop-in running while the game is paused.
        LeanTween.scale(gameObject, Vector3.one, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            moveUp();
        });

        moveUpto = gameObject.transform.localPosition.y - 100;
        numberCoinText.text = string.Empty;
        Destroy(this.gameObject, 3f);
    }

    void moveUp()
    {
        LeanTween.moveLocalY(this.gameObject, 500, 4f);

    }
    void disableExpressions()
    {
        ExpressImage.enabled = false;
    }
    /// <summary>
    /// Adds expressions to both coins and XP. When LevelCoin() is true it also updates the top bar.
    /// Example: 30 coins and STAR1 100 show "30/100" and fill 0.3.
    /// </summary>
    void CaculatorCoins()
    {

        if (GameSetting.LevelCoin())
        {
            GameSetting.Current_Coins += expressions;
            GameSetting.Current_XP += expressions;
            TopBar.instance.txtCoins.text = GameSetting.Current_Coins.ToString() + "/" + GameSetting.STAR1.ToString();
            TopBar.instance.imgCoin.fillAmount = (float)GameSetting.Current_Coins / GameSetting.STAR1;
        }
        else
        {
            GameSetting.Current_XP += expressions;
            GameSetting.Current_Coins += expressions;
        }
    }
}
