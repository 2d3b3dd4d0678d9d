using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/**
 <summary>
 For buttons to be effectively clickable on mobile devices, they require a hit zone of at least 44pt by 44pt.
 Thus designing small buttons is not possible when it is intended to be used on a mobile device. This component is intended to be used to extend the
 clickable area of a GameObject. By adding this component to a GameObject a hit zone object is created around it. This hit zone carries no image and is
 relaged to capture and contain the clickable area. The extraWidth and extraHeight attributes can be used to change the size of the clickable area
 based on the size of the GameObject
 </summary>
*/
public class ExtendedHitZone : MonoBehaviour
{
#pragma warning disable 0649

  /// <summary>
  /// Added to the target's size; with the centered default pivot, 50 extends 25 on each side.
  /// </summary>
  [SerializeField]
  private float extraWidth = 50;
  [SerializeField]
  private float extraHeight = 50;

#pragma warning restore 0649

  private void Start()
  {
    CreateHitZone();
  }

  private void CreateHitZone()
  {
    RectTransform rectTransform = GetComponent<RectTransform>();

    // Created as a child, so it moves and scales with this object.
    GameObject hitZone = new GameObject(gameObject.name + "_HitZone");
    RectTransform hitZoneRectTransform = hitZone.AddComponent<RectTransform>();

    // SetParent keeps the world position by default, so local position and scale are reset
    // afterwards to center it on the parent.
    hitZone.transform.SetParent(transform);
    hitZoneRectTransform.localPosition = Vector3.zero;
    hitZoneRectTransform.localScale = Vector3.one;
    // Sized once from the rect at Start; later size changes of the target are not followed.
    hitZoneRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rectTransform.rect.width + extraWidth);
    hitZoneRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, rectTransform.rect.height + extraHeight);

    // UI raycasts only hit Graphics, so an invisible one is needed to receive pointer events.
    hitZone.AddComponent<EmptyGraphic>();

    EventTrigger eventTrigger = hitZone.AddComponent<EventTrigger>();
    // Each pointer event is forwarded to this object, so its own handlers, such as a Button, react
    // as if hit directly.
    AddEventTriggerListener(eventTrigger, EventTriggerType.PointerDown, delegate (BaseEventData eventData)
    {
      ExecuteEvents.Execute<IPointerDownHandler>(gameObject, eventData, ExecuteEvents.pointerDownHandler);
    });
    AddEventTriggerListener(eventTrigger, EventTriggerType.PointerUp, delegate (BaseEventData eventData)
    {
      ExecuteEvents.Execute<IPointerUpHandler>(gameObject, eventData, ExecuteEvents.pointerUpHandler);
    });
    AddEventTriggerListener(eventTrigger, EventTriggerType.PointerClick, delegate (BaseEventData eventData)
    {
      ExecuteEvents.Execute<IPointerClickHandler>(gameObject, eventData, ExecuteEvents.pointerClickHandler);
    });

  }

  private void AddEventTriggerListener(EventTrigger trigger, EventTriggerType eventType, System.Action<BaseEventData> method)
  {
    EventTrigger.Entry eventTriggerEntry = new EventTrigger.Entry();
    eventTriggerEntry.eventID = eventType;
    eventTriggerEntry.callback = new EventTrigger.TriggerEvent();
    eventTriggerEntry.callback.AddListener(new UnityEngine.Events.UnityAction<BaseEventData>(method.Invoke));
    trigger.triggers.Add(eventTriggerEntry);
  }

  /// <summary>
  /// Graphic that renders nothing but still counts as a raycast target.
  /// </summary>
  public class EmptyGraphic : Graphic
  {

    protected override void OnPopulateMesh(VertexHelper vertexHelper)
    {
      // Clearing leaves an empty mesh, so nothing is drawn.
      vertexHelper.Clear();
    }

  }
}
