/*
 * Exposes the Inspector-assigned Google and Facebook components as read-only properties and calls
 * Init on both from Unity's Start callback.
 */
using ServerAPI;
using UnityEngine;

public class SocialManager : SingletonPersistent<SocialManager>
{
    [SerializeField] private GoogleManager _googleInstance;

    [SerializeField] private FacebookController _facebookInstance;

    public FacebookController facebookInstance 
    { 
        get => _facebookInstance; 
        private set { }
    }

    public GoogleManager googleInstance
    {
        get => _googleInstance;
        private set { }
    }

    private void Start()
    {
        // Google is initialized before Facebook; if the first Init throws, the second never runs.
        googleInstance.Init();
        facebookInstance.Init();
    }
}
