// Stands in for Unity's Camera: no rendering or projection (stand-in; see README).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first camera in the scene; one is made if there is none.</summary>
        public static Camera main
        {
            get
            {
                Camera c = FindObjectOfType<Camera>();
                return c != null ? c : new GameObject("Main Camera").AddComponent<Camera>();
            }
        }

        public float orthographicSize { get; set; } = 5f;

        /// <summary>Nothing is projected: screen and world points coincide.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }
}
