using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GameSupport
{
    /// <summary>
    /// Shared popup look (open/close scales and timings, backdrop fade) and small UI helpers,
    /// including the scene change through the loading screen.
    /// </summary>
    public static class GameSupportUI
    {
        // A popup opens to startScale (overshoot) in timeStart, settles to realScale in timeStart2,
        // and closes to endScale in timeClose.
        public static Vector3 startScale = new Vector3(1.05f, 1.05f, 1f);
        public static Vector3 realScale = Vector3.one;
        public static Vector3 endScale = Vector3.zero;
        public static float timeStart = 0.25f;
        public static float timeStart2 = 0.1f;
        public static float timeClose = 0.2f;

        // The black backdrop fades in to fadeAmount alpha in timeFade.
        public static float fadeAmount = 0.7f;
        public static float timeFade = 0.2f;

        /// <summary>
        /// True while a purchase effect plays.
        /// </summary>
        public static bool playingEffectIAP;

        /// <summary>
        /// Tall screens (wider than 2:1 in landscape) have a notch to keep clear of.
        /// </summary>
        public static bool IsIPhoneX
        {
            get
            {
                return Screen.height > 0 && (float)Screen.width / Screen.height > 2f;
            }
        }

        /// <summary>
        /// "RRGGBB" or "RRGGBBAA"; a missing alpha is opaque.
        /// </summary>
        public static Color HexToColor(string hex)
        {
            hex = hex.TrimStart('#');
            byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
            byte a = hex.Length >= 8 ? byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) : (byte)255;
            return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }

        public static void OnSetAlphaImage(Image image, float alpha)
        {
            Color color = image.color;
            color.a = alpha;
            image.color = color;
        }

        /// <summary>
        /// Adds a click entry to the trigger that runs the action.
        /// </summary>
        public static void OnInitButton(EventTrigger trigger, Action action)
        {
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerClick;
            entry.callback = new EventTrigger.TriggerEvent();
            entry.callback.AddListener(new UnityEngine.Events.UnityAction<BaseEventData>(data => action()));
            trigger.triggers.Add(entry);
        }

        /// <summary>
        /// Counts the text up from "from" to "to" over the duration on unscaled time, so it also
        /// runs in a paused popup. An inactive text shows the final value at once.
        /// </summary>
        public static void OnPlayCountEffect(int from, int to, float duration, Text text)
        {
            if (text == null)
            {
                return;
            }
            if (duration <= 0f || !text.gameObject.activeInHierarchy)
            {
                text.text = to.ToString();
                return;
            }
            text.StartCoroutine(CountEffect(from, to, duration, text));
        }

        static IEnumerator CountEffect(int from, int to, float duration, Text text)
        {
            float time = 0f;
            while (time < duration)
            {
                text.text = ((int)Mathf.Lerp(from, to, time / duration)).ToString();
                yield return null;
                time += Time.unscaledDeltaTime;
            }
            text.text = to.ToString();
        }

        /// <summary>
        /// Loads the scene behind the loading screen (Resources "Prefab/loading"), whose
        /// LoadingAnimation activates the scene when its bar fills. Without that screen the scene is
        /// loaded directly.
        /// </summary>
        public static void OnLoadNextScene(int sceneId)
        {
            GameObject prefab = Resources.Load("Prefab/loading") as GameObject;
            LoadingAnimation loadingAnimation = null;
            if (prefab != null)
            {
                GameObject loading = UnityEngine.Object.Instantiate(prefab);
                GameObject canvas = GameObject.Find("Canvas");
                if (canvas != null)
                {
                    loading.transform.SetParent(canvas.transform);
                    loading.transform.localPosition = Vector3.zero;
                    loading.transform.localScale = Vector3.one;
                }
                loadingAnimation = loading.GetComponentInChildren<LoadingAnimation>();
            }
            if (loadingAnimation != null)
            {
                loadingAnimation.LoadNextScene(sceneId);
            }
            else
            {
                SceneManager.LoadScene(sceneId);
            }
        }
    }
}
