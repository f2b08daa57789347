using UnityEngine;

/// <summary>
/// The UI camera: shops and reward effects that cover the screen switch it to the size their
/// layout was made for (true), and closing them puts back the scene's own size (false).
/// </summary>
public class UICameraHandle : MonoBehaviour
{
    public static UICameraHandle Instance { get; private set; }

    [SerializeField]
    Camera uiCamera;

    public float sizeFullScreenUI = 5f;

    float sizeNormal;

    private void Awake()
    {
        Instance = this;
        if (uiCamera == null)
        {
            uiCamera = GetComponent<Camera>();
        }
        if (uiCamera != null)
        {
            sizeNormal = uiCamera.orthographicSize;
        }
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void OnSetSizeCamera(bool isFullScreenUI = false)
    {
        if (uiCamera != null)
        {
            uiCamera.orthographicSize = isFullScreenUI ? sizeFullScreenUI : sizeNormal;
        }
    }
}
