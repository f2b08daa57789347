/*
 * Holds the texts, completion image and claim buttons of one mission row. OnClick records the
 * mission content, parses the coin and XP texts and passes -1 to setNumberMission.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionInfo : MonoBehaviour
{
    public Text txtMissionName;
    public Text txtMissionContent;
    public Text txtCoins;
    public Text txtXP;
    public Image imgComplete;
    public Button btnClaim_On;
    public Button btnClaim_Off;
    public void ClaimMission()
    {
    }
    public void OnClick()
    {
        Debug.Log("what's Name Missios :" + txtMissionContent.text + ":");
        GameConstan.isSaveSomeThing(txtMissionContent.text);
        // int.Parse throws a FormatException if the text is not a whole number.
        int numberGem = int.Parse(txtCoins.text);
        int numberXp = int.Parse(txtXP.text);
        GameConstan.setNumberMission(-1);
        GameManage._isClaim = true;
    }
}
