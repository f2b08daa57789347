// Stands in for Unity's Social API (UnityEngine.SocialPlatforms): no platform, so the local user is never signed in (stand-in; see README).
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        string id { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    /// <summary>Authenticate answers false (not signed in) on the next frame.</summary>
    public class LocalUser : ILocalUser
    {
        public bool authenticated => false;
        public string userName => "";
        public string id => "0";

        public void Authenticate(Action<bool> callback)
        {
            if (callback != null)
            {
                Engine.Post(() => callback(false));
            }
        }
    }
}
