using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's avatar image on the map; shows the Facebook picture once loaded, else avaNone.
/// </summary>
public class AvatarFB : MonoBehaviour
{
    public static AvatarFB instance;

    public Image avatar;
    public Sprite avaNone;

    private void Awake()
    {
        instance = this;
        if (GameSetting.AvataMe != null)
        {
            avatar.sprite = GameSetting.AvataMe;
        }
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
