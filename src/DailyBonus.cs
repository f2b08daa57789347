/*
 * Shows a seven-day daily reward popup. Start replaces hard-coded reward amounts with row LEVEL =
 * 1 of the DailyBonus SQLite table and writes them into the labels, and ShowDaily styles the tiles
 * before, at and after CurDay. The claim button calls ClaimButton, which after 0.1 s runs
 * ShowReward to grant CurDay's reward, count the claim and start the animation. ClosePopupClaim
 * hides the popup. CurDay is a public field and must hold 1 to 7 before showing or claiming.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using UnityEngine.SceneManagement;
using GameSupport;
using DG.Tweening;

public class DailyBonus : MonoBehaviour {
    public SqliteConnection _conn;

    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
	public int CurDay;
    [SerializeField]
	private Button btnClaim;
	public Text[] txtDay;
	public GameObject[] imgToday;
	public GameObject[] checkDone;
	public Image[] bgDailyDay;
	public Text[] txtReward;
	public int[] numberReward;
	public Sprite spriteDone, spriteToday, spriteNextday;
	bool isClickClaim;
	public Image[] imgClaim;
    public Image iconReward;
    public Image panelClose;
    [SerializeField]
    private GameObject objFX;
    [SerializeField]
    private Text txtNumberFx;
    private void HideComplete()
    {
        this.gameObject.SetActive(false);
    }
    string path = "";
    void OnEnable()
    {
		if (GameSetting.ScreenIpad ()) {
			this.transform.localScale = new Vector3 (0.88f,0.88f,0);
		}

		// The delegate reads CurDay when clicked, not when the listener is added.
		btnClaim.onClick.AddListener (delegate {
			ClaimButton(CurDay);
		});

		for (int i = 0; i < txtDay.Length; i++) {
			txtDay [i].text = LocalizationText.GetText ("ui_182") +" "+ ( i +1);
		}
    }
    void Start()
    {
		// Fallback amounts, used as they are when the query returns no row; with several rows the
		// last one wins.
		numberReward [0] = 250;
		numberReward [1] = 500;
		numberReward [2] = 1;
		numberReward [3] = 3;
		numberReward [4] = 3;
		numberReward [5] = 2;
		numberReward [6] = 1;
        ConnectDB();
		string sql = "select * from DailyBonus  where LEVEL ='" + 1 + "'";
		_cmd = new SqliteCommand(sql, _conn);

		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
        {
			// Column 0 is skipped; columns 1 to 7 hold the amounts for days 1 to 7.
			numberReward [0] = _reader.GetInt32 (1);
			numberReward [1] = _reader.GetInt32 (2);
			numberReward [2] = _reader.GetInt32 (3);
			numberReward [3] = _reader.GetInt32 (4);
			numberReward [4] = _reader.GetInt32 (5);
			numberReward [5] = _reader.GetInt32 (6);
			numberReward [6] = _reader.GetInt32 (7);
        }
        _reader.Close();

        _conn.Close();
		for (int i = 0; i < 7; i++) {
			txtReward [i].text = numberReward [i].ToString();
		}
    }
    public void HideDailyBonus()
    {
    }
    public void ShowDailyBonus()
    {
        ShowDaily(CurDay);
    }
	private void ShowDaily(int day){
		// Example: CurDay 3 gives chooseImg 2, so tiles 0 and 1 show done, tile 2 is today with
		// its button on, and tiles 3 to 6 are upcoming with buttons off.
		int chooseImg = day-1;
		for (int i = 0; i < 7; i++) {
			if (i < chooseImg) // ngay hom qua
			{
				imgToday[i].SetActive (false);
				checkDone [i].SetActive (true);
				bgDailyDay [i].sprite = spriteDone;
				bgDailyDay [i].gameObject.GetComponent<Button> ().enabled = false;
				txtDay [i].color = GameSupport.GameSupportUI.HexToColor ("649C1CFF");
			} else if (i == chooseImg) { //ngay hom nay
				imgToday[i].SetActive (true);
				checkDone [i].SetActive (false);
				bgDailyDay [i].sprite = spriteToday;
				bgDailyDay [i].gameObject.GetComponent<Button> ().enabled = true;
				txtDay [i].color = GameSupport.GameSupportUI.HexToColor ("649C1CFF");
			} else if (i > chooseImg) { // chua toi
				imgToday[i].SetActive (false);
				checkDone [i].SetActive (false);
				bgDailyDay [i].sprite = spriteNextday;
				bgDailyDay [i].gameObject.GetComponent<Button> ().enabled = false;
				txtDay [i].color = GameSupport.GameSupportUI.HexToColor ("C95F36FF");
			}
		}
	}
    public void ClaimButton(int id)
    {
        if (isClickClaim)
        {
			this.gameObject.SetActive(false);
			return;
		}
        // The flag is set before the day check, so even a tap with a non-matching id makes the
        // next tap close the popup.
        isClickClaim = true;

        AnimationButton animButton = btnClaim.gameObject.GetComponent<AnimationButton>();
        if (animButton)
        {
            animButton.enabled = false;
        }
        if (id == CurDay)
        {
            if (CurDay == 7)
            {
                UnityAnalyticsManager.Daily_signin_bonus_claimed();
            }
            Invoke("ShowReward", 0.1f);
			// id is 1-based, so it must be 1 to 7 to index the tile array.
			bgDailyDay[id-1].gameObject.GetComponent<Button>().enabled = false;
		}
		else return;
    }
	public void Close(){
		if (TopBarMap.instance) {
			TopBarMap.instance.updateCoinGem ();
		}
		HideDailyBonus ();
		if (PlayerPrefs.HasKey ("Starterpark") && !PlayerPrefs.HasKey ("BuyStaterPack")) {
		}
	}
	private void ShowReward(){
        // Adds one to the stored claim count; on day 1 the count is reset to 1 and the login time
        // is recorded.
        DataSyncUtils.SetInt("DailyBonus", PlayerPrefs.GetInt("DailyBonus")+1);
		if (CurDay == 1) {
			DataSyncUtils.SetString ("TimeLogin", System.DateTime.Now.ToString ());
            DataSyncUtils.SetInt("DailyBonus", 1);
        }
		switch(CurDay)
		{
		case 1:
			GameConstan.AddCoin(numberReward [0]);
			UnityAnalyticsManager.Coin_earning (numberReward [0]);
			MyFirebaseTracking.CoinChange(EVENT_COIN.DAILY_BONUS, null, null, numberReward [0]);
			break;
		case 2:
			GameConstan.AddCoin(numberReward [1]);
			UnityAnalyticsManager.Coin_earning (numberReward [1]);
			MyFirebaseTracking.CoinChange(EVENT_COIN.DAILY_BONUS, null, null, numberReward [1]);
			break;
		case 3:
			GameConstan.AddNumberCupcake(numberReward [2]);
			break;
		case 4:
			GameConstan.AddNumberDoubleCoin(numberReward [3]);
			break;
		case 5:
			GameConstan.AddNumberBoostStopTime(numberReward [4]);
			break;
		case 6:
			GameConstan.AddNumberBoostServeFast(numberReward [5]);
			break;
		case 7:
			SupportEndless.AddTicketEndless(numberReward [6]);
			MyFirebaseTracking.TicketChange(EVENT_TICKET.DAILY_BONUS, null, null, numberReward [6]);
			break;
			default:
			break;
		}
	// CurDay - 1 picks the same array slot the reward amount came from.
	CallFXClaim(CurDay-1);
		if (TopBarMap.instance) {
			TopBarMap.instance.updateCoinGem ();
		}
	}
    private void CallFXClaim(int id)
    {
        panelClose.raycastTarget = false;
        objFX.SetActive(true);

        iconReward.sprite = imgClaim[id].sprite;
        txtNumberFx.text = txtReward[id].text;
        // Pops the icon to 1.3, back to 0.9, then settles at 1; the close panel takes taps again
        // once the first two steps end, about 0.5 s in.
        iconReward.transform.DOScale(new Vector3(1.3f, 1.3f, 1), 0.3f).OnComplete(() =>
        {
            iconReward.transform.DOScale(new Vector3(0.9f, 0.9f, 1), 0.2f).OnComplete(() =>
            {
                iconReward.transform.DOScale(new Vector3(1, 1, 1), 0.25f);
                panelClose.raycastTarget = true;
            });
        });
        SoundManager.instance.Sound_Open_Gift();
    }
	public void ClosePopupClaim(){
		if (CupcakeManage.intance)
			CupcakeManage.intance.UpdateCupcake ();
        iconReward.gameObject.transform.localPosition = Vector3.zero;
        objFX.SetActive(false);
        // Raycasts stay off until the next claim animation turns them back on.
        panelClose.raycastTarget = false;
        this.gameObject.SetActive(false);
		LoadData.instance.CheckTutorial ();
	}
	private void RandomBoost()
	{
	}
	public void ConnectDB()
	{
		try 
		{
			// Non-Android builds use the file in the data folder; Android uses the persistent data
			// folder.
			if (Application.platform != RuntimePlatform.Android)
			{
				path = Application.dataPath + "/" + GameConstan.dataName;
			}
			else
			{
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
			}
			if (!System.IO.File.Exists(path))
			{
				// A missing file is copied from the APK's assets through a jar: URL, busy-waiting
				// on the calling thread until the read finishes.
				WWW temp = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				while(!temp.isDone){}
				System.IO.File.WriteAllBytes(path, temp.bytes);
            }
			// A database path saved under PATH_DATABASE1_1_7 takes priority when that file exists.
			if (PlayerPrefs.HasKey("PATH_DATABASE1_1_7") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_7")) )
			{
				_conn = new SqliteConnection("URI=file:"+ PlayerPrefs.GetString("PATH_DATABASE1_1_7"));
			}
			else
			{
				_conn = new SqliteConnection("URI=file:"+ path);
			}

			_conn.Open ();
		} 
		catch (System.Exception ex) 
		{
			// Errors are only logged, so _conn may be left null or unopened.
			Debug.Log (ex);
		}
	}
}
