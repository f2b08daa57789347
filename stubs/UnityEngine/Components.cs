// Stands in for Unity's Canvas, CanvasGroup, Renderer, ParticleSystem(Renderer): values held, nothing drawn (stand-in; see README).
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public sealed class CanvasGroup : Behaviour
    {
        private float _alpha = 1f;

        public float alpha
        {
            get => _alpha;
            set => _alpha = value < 0f ? 0f : (value > 1f ? 1f : value);
        }

        public bool interactable { get; set; } = true;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
    }

    /// <summary>No particles: play state and simulated time only.</summary>
    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float time { get; set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            // This only moves time; Unity's Simulate also leaves the system paused, while here
            // isPlaying keeps its value.
            time = restart ? t : time + t;
        }
    }
}
