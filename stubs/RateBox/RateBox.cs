// Stands in for PaperPlaneTools' RateBox (rate-the-app prompt): showing it is only logged (stand-in; see README).
using UnityEngine;

namespace PaperPlaneTools
{
    /// <summary>The rate-the-app prompt.</summary>
    public class RateBox
    {
        static RateBox instance;

        public static RateBox Instance { get { return instance ?? (instance = new RateBox()); } }

        public void Show()
        {
            Debug.Log("RateBox.Show");
        }
    }
}
