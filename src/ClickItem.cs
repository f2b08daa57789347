/*
 * Press feedback for UI buttons. Pointer down shrinks the object to 0.85 and pointer up restores
 * full size, each over 0.2 seconds. SetUpdate(true) runs the tweens on unscaled time, so they
 * still play when Time.timeScale is zero.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

[RequireComponent(typeof(EventTrigger))]
public class ClickItem : EventTrigger
{
    private Button btnComponent;
    private EventTrigger eventTrigger;

    // Use this for initialization
    void Start()
    {
        btnComponent = gameObject.GetComponent<Button>();
        eventTrigger = gameObject.GetComponent<EventTrigger>();
        AddEventTriggerListener(eventTrigger, EventTriggerType.PointerDown, ScaleButton);
        AddEventTriggerListener(eventTrigger, EventTriggerType.PointerUp, ScaleOriginButton);
    }
    private void ScaleButton(BaseEventData eventData)
    {
        PointerEventData pointEvent = (PointerEventData)eventData;
        gameObject.transform.DOScale(new Vector3(0.85f, 0.85f, 0.9f), 0.2f).SetUpdate(true);
    }

    /// <summary>
    /// Shrinks to 0.8 and back over one second each, then restarts itself by name while the Button
    /// stays enabled. The loop lives in the tween callbacks; the coroutine body ends after one
    /// frame.
    /// </summary>
    IEnumerator PunchScaleEffect()
    {
        if (btnComponent.enabled)
        {
            gameObject.transform
            .DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1f)
            .SetUpdate(true)
            .OnComplete(() =>
            {
                this.gameObject.transform
                .DOScale(new Vector3(1.0f, 1.0f, 1.0f), 1f)
                .SetUpdate(true)
                .OnComplete(() =>
                {
                    StartCoroutine("PunchScaleEffect");
                });

            });
        }
        yield return null;
    }
    private void ScaleOriginButton(BaseEventData eventData)
    {

        gameObject.transform
            .DOScale(Vector3.one, 0.2f)
            .SetUpdate(true)
            .OnComplete(() =>
            {

            });
    }
    /// <summary>
    /// Appends a new entry, so existing triggers stay; every call adds one more listener for that
    /// event.
    /// </summary>
    private static void AddEventTriggerListener(EventTrigger trigger, EventTriggerType eventType, Action<BaseEventData> callback)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = eventType;
        entry.callback = new EventTrigger.TriggerEvent();
        entry.callback.AddListener(new UnityEngine.Events.UnityAction<BaseEventData>(callback));
        trigger.triggers.Add(entry);
    }
}
