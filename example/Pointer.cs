using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>The event system's part, done by the host: sends pointer and drag events to an object's handlers.</summary>
public static class Pointer
{
    static PointerEventData At(Vector2 position) => new PointerEventData(EventSystem.current) { position = position, enterEventCamera = null };

    public static void Enter(GameObject target)
    {
        foreach (IPointerEnterHandler h in target.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(At(Input.mousePosition));
    }

    public static void Exit(GameObject target)
    {
        foreach (IPointerExitHandler h in target.GetComponents<IPointerExitHandler>()) h.OnPointerExit(At(Input.mousePosition));
    }

    public static void Click(GameObject target)
    {
        foreach (IPointerClickHandler h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(At(Input.mousePosition));
    }

    /// <summary>Begins a drag on the target, moves the pointer to the screen point, and ends it there.</summary>
    public static void Drag(GameObject target, Vector2 to)
    {
        foreach (IBeginDragHandler h in target.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(At(Input.mousePosition));
        Input.mousePosition = to;
        foreach (IDragHandler h in target.GetComponents<IDragHandler>()) h.OnDrag(At(to));
        foreach (IEndDragHandler h in target.GetComponents<IEndDragHandler>()) h.OnEndDrag(At(to));
    }
}
