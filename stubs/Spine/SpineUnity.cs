// Stands in for spine-unity (namespace Spine.Unity): SkeletonDataAsset, SkeletonGraphic and SkeletonAnimation, components that hold their values; nothing is drawn (stand-in; see README).
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    /// <summary>A skeleton's data (a loaded asset).</summary>
    public class SkeletonDataAsset : UnityEngine.Object
    {
    }

    /// <summary>A skeleton shown in the UI.</summary>
    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string startingAnimation;
        public bool startingLoop;
        public bool freeze;
        public float timeScale = 1f;
        AnimationState state;

        public AnimationState AnimationState
        {
            get { return state ?? (state = new AnimationState()); }
        }

        /// <summary>(Re)builds the skeleton (overwrite: even if built) and sets track 0 to startingAnimation.
        /// Track 0 is set even when no name is given, since the scene that would have named it isn't here.</summary>
        public void Initialize(bool overwrite)
        {
            if (state != null && !overwrite)
            {
                return;
            }
            state = new AnimationState();
            state.SetAnimation(0, startingAnimation, startingLoop);
        }
    }

    /// <summary>A skeleton in the scene.</summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        public float timeScale = 1f;
        AnimationState animationState;

        public AnimationState state
        {
            get { return animationState ?? (animationState = new AnimationState()); }
        }

        /// <summary>Advances the animations by deltaTime; nothing is drawn, so there is no pose to move.</summary>
        public void Update(float deltaTime)
        {
        }
    }
}
