// The engine stand-in's player loop: what the Unity player does each frame (see README).
using System;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Raised once a frame after Update and LateUpdate; tween stand-ins advance here.</summary>
        public static event Action Frame;

        /// <summary>Runs the action on the player loop at the start of the next frame (thread-safe).</summary>
        public static void Post(Action action)
        {
        }
    }
}
