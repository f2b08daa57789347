/*
 * Shows a no-internet notice; closing it destroys the popup and continues with LoadData's tutorial
 * check.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInternetCloud : MonoBehaviour
{
    public Text txt;
    void Start()
    {
        txt.text = "No internet connection available.\nPlease make sure your device is connected to the internet to <color=\"#00A7C9FF\">Sync Data</color> on cloud.";
    }

    void Update()
    {
    }

    public void Closed()
    {
        // Destroy is deferred, so the call below still runs.
        Destroy(gameObject);
        LoadData.instance.CheckTutorial();
    }
}
