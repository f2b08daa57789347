using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Rebuilds the mission list from the MISSION table each time the panel is enabled. Completed
/// missions are counted once, through a PlayerPrefs key named after the mission.
/// </summary>
public class MisionManage : MonoBehaviour
{
    public GameObject _misson;
    public Transform _Grid;
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    public static int _numberMisionDone;
    private MissionInfo _info;
    string path = string.Empty;
    public static int[] numberMission;
    void OnEnable()
    {
        SoundManager.instance.SoundButtonClick();
        LeanTween.scale(gameObject, Vector3.one, 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
        _numberMisionDone = GameConstan.getNumberMission();
        LoadInfoMission();
    }
    public void ConnectDB()
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
			{
				path = Application.dataPath + "/" + GameConstan.dataName;
			}
			else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            // On first run the bundled database is copied out of the Android package to a writable
            // path. The loop blocks the main thread until the read ends.
            if (!System.IO.File.Exists(path))
			{
				WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				while (!loadDB.isDone) { }
				System.IO.File.WriteAllBytes(path, loadDB.bytes);
			}
			// If the open fails, the error is only logged and _conn stays null or closed, so the
			// query in LoadInfoMission will throw.
			_conn = new SqliteConnection ("URI=file:" + path); 
			_conn.Open (); 
        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());
            //loi ket noi databse
        }
    }
    //Load từng điều kiện nhiệm vụ
    public void LoadInfoMission()
    {
        // Old rows are destroyed before the reload so that a re-enable does not duplicate the
        // list. Destroy takes effect at the end of the frame.
        if (_Grid.transform.childCount >= 1)
        {
            foreach (Transform child in _Grid.transform)
            {
                Destroy(child.gameObject);
                Debug.Log("da ton tai roi -------------");
            }
        }
        int id = 0;
        ConnectDB(); //ket noi DB
        string sql = "select * from MISSION"; // lấy ra nội dung có trong mission
        _cmd = new SqliteCommand(sql, _conn); // nhận kết nối db và câu lệnh sql
        _reader = _cmd.ExecuteReader();//đẩy vào biến reader
        while (_reader.Read())
        {
            GameObject misons = Instantiate(_misson); // tạo biến misson cho prefab missionManage
            misons.transform.SetParent(_Grid); // setparent cho prefab con
            misons.transform.localScale = Vector3.one; //thiết lập lại size cho prefab
            _info = misons.GetComponent<MissionInfo>(); // get component MissionInfo nằm trong misson
            // Columns are read by position: 0 name, 1 content, 2 coins, 3 XP, 4 progress, 5
            // target, 6 claimed flag. The table's column order must match.
            _info.txtMissionName.text = _reader.GetString(0);
            _info.txtMissionContent.text = _reader.GetString(1);
            _info.txtCoins.text = _reader.GetInt32(2).ToString();
            _info.txtXP.text = _reader.GetInt32(3).ToString();

            // Check if mission complete
            if (_reader.GetInt32(4) >= _reader.GetInt32(5))
            {
                if (_reader.GetInt32(6)==1)
                {
                    //show Complete Image

                    this.showCompleteImage();
                }
                // check Complete Mission
                else if (PlayerPrefs.HasKey(_info.txtMissionName.text))
                {
                    //show Claim Button
                    this.showClaimBtn();
                }
                else
                {
                    //show Claim Button + update DATA + tang biến đếm nhiệm vụ thêm 1
                    this.showClaimBtn();
                    // The key marks the mission as counted, so the completion counter goes up only
                    // once per mission over any number of reloads.
                    GameConstan.isSaveSomeThing(_info.txtMissionName.text);
                    GameConstan.setNumberMission(1);
                }
            }

            id++;
        }
        // Read again after the loop, so the value includes the missions counted in this pass.
        _numberMisionDone = GameConstan.getNumberMission();
        Debug.Log("show mission number done " + _numberMisionDone);
        _conn.Close();
    }
    //ẩn hiện button Claim hoac  hoanthanh
    public void showClaimBtn()
    {
        _info.btnClaim_Off.gameObject.SetActive(false);
        _info.btnClaim_On.gameObject.SetActive(true);
    }
    public void showCompleteImage() {
        _info.btnClaim_Off.gameObject.SetActive(false);
        _info.btnClaim_On.gameObject.SetActive(false);
        _info.imgComplete.gameObject.SetActive(true);
    }
}
