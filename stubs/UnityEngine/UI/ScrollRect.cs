// Stands in for Unity's ScrollRect and layout components (GridLayoutGroup, LayoutRebuilder): positions and settings held, nothing laid out (stand-in; see README).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Normalized positions held in [0, 1] and kept equal to its scrollbars' values.</summary>
    public class ScrollRect : UIBehaviour
    {
        private float m_Vertical = 1f;
        private Scrollbar m_VerticalScrollbar;

        public RectTransform content { get; set; }
        public bool vertical { get; set; } = true;

        public float verticalNormalizedPosition
        {
            get => m_Vertical;
            set
            {
                m_Vertical = Clamp01(value);
                m_VerticalScrollbar?.SetValueWithoutNotify(m_Vertical);
            }
        }

        /// <summary>If none is set, a scrollbar is made on first use (it stands in for the scene's).</summary>
        public Scrollbar verticalScrollbar
        {
            get
            {
                if (m_VerticalScrollbar == null)
                {
                    GameObject go = new GameObject("Scrollbar Vertical");
                    go.transform.SetParent(transform);
                    verticalScrollbar = go.AddComponent<Scrollbar>();
                }
                return m_VerticalScrollbar;
            }
            set
            {
                m_VerticalScrollbar = value;
                if (value != null)
                {
                    value.SetValueWithoutNotify(m_Vertical);
                    value.onValueChanged.AddListener(v => m_Vertical = v);
                }
            }
        }

        private static float Clamp01(float v) => v < 0f ? 0f : (v > 1f ? 1f : v);
    }

    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2
        }

        private int m_ConstraintCount = 2;

        public Constraint constraint { get; set; }

        public int constraintCount
        {
            get => m_ConstraintCount;
            set => m_ConstraintCount = value < 1 ? 1 : value;
        }
    }

    /// <summary>Nothing is laid out, so a rebuild has nothing to do.</summary>
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
