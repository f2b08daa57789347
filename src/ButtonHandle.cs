/*
 * Gives a UI element press feedback: pointer down shrinks it to 95% scale over 0.2 s, and pointer
 * up tweens it back to unit scale. The DOTween tweens run on unscaled time, so they keep playing
 * while Time.timeScale is zero. Start wires both handlers into the EventTrigger found on the same
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonHandle : EventTrigger
{
    private Button btnComponent;

    private EventTrigger eventTrigger;
    
    private Tweener tweener, tweener2;
    void Start()
    {
        btnComponent = GetComponent<Button>();
        // Returns the first EventTrigger on the object, which can be this component, since the
        // class derives from EventTrigger.
        eventTrigger = GetComponent<EventTrigger>();
        AddEventTriggerListener(eventTrigger, EventTriggerType.PointerDown, ScaleButton);
        AddEventTriggerListener(eventTrigger, EventTriggerType.PointerUp, ScaleOriginButton);
    }
    void ScaleButton(BaseEventData eventData)
    {
        PointerEventData data = (PointerEventData)eventData;
        gameObject.transform.DOScale(new Vector3(0.95f,0.95f,0.95f), 0.2f).SetUpdate(isIndependentUpdate: true);
    }

    /// <summary>
    /// Each cycle shrinks to 0.8 over 1 s, grows back to 1 over 1 s, then restarts itself by name.
    /// It stops once the Button is disabled at the start of a cycle.
    /// </summary>
    IEnumerator PunchScaleEffect()
    {
        if (btnComponent.enabled)
        {
            tweener = gameObject.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
            {
                gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 1f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
                {
                    StartCoroutine("PunchScaleEffect");
                });
            });
        }
        yield return null;
    }
    void OnHover(BaseEventData eventData)
    {
        PointerEventData data = (PointerEventData)eventData;
        
        btnComponent.image.color = GameSupportUI.HexToColor("C8C8C8FF");
    }

    void OnExitHover(BaseEventData eventData)
    {
        PointerEventData data = (PointerEventData)eventData;
        
        btnComponent.image.color = GameSupportUI.HexToColor("FFFFFF");
    }

    void ScaleOriginButton(BaseEventData eventData)
    {
        tweener2 = gameObject.transform.DOScale(Vector3.one, 0.2f).SetUpdate(true).OnComplete(delegate
        {
           
        });

    }

    /// <summary>
    /// Registering the same event type twice adds a second entry instead of replacing the first.
    /// </summary>
    static void AddEventTriggerListener(EventTrigger trigger, EventTriggerType eventType, System.Action<BaseEventData> callback)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = eventType;
        entry.callback = new EventTrigger.TriggerEvent();
        entry.callback.AddListener(new UnityEngine.Events.UnityAction<BaseEventData>(callback));
        trigger.triggers.Add(entry);
    }

    /// <summary>
    /// Stops the stored punch and release tweens.
    /// </summary>
    void OnDisable()
    {
        tweener.Kill();
        tweener2.Kill();
    }
}
