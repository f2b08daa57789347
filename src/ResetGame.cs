using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
using Prime31;

public class ResetGame : MonoBehaviour {
    void Start() {

    }

    public void ReSetgame() {
        PlayerPrefs.DeleteAll();
        P31Prefs.removeAll();
    }
}
