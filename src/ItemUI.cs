/*
 * Draggable UI item. Hovering tints it and enlarges it by Drag_Size, and dragging moves it with
 * the pointer. Releasing snaps it back to where the drag began and calls usefunction on the
 * ItemUIFunction on the same object. Leaving restores the tint and the size recorded on entry.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//主要实现，每一个物体放在某个地方的时候变大一点，透出来，离开的时候减少这些东西，以及能够拖拽出来使用技能
public class ItemUI : MonoBehaviour
,IBeginDragHandler,IDragHandler,IEndDragHandler,IPointerEnterHandler,IPointerExitHandler
{
    //渲染组件
    private RectTransform rectTransform;
    private Image image;
    private ItemUIFunction itemUIFunction;
    
    //原始渲染数据
    public Vector2 Ori_Size;
    //原始渲染大小变成1。4

    public float Drag_Size = 1.4f;
    private Vector3 originPos;
    //下一个级别渲染
    //当进入的时候切换下一个级别
    public Color Color_OnMouseEnter = new Vector4(0.8f,0.8f,0.8f,1);
    public Color Color_OnMouseExit = new Vector4(1f,1f,1f,1);
    public void OnPointerEnter(PointerEventData eventData)
    {
        image.color = Color_OnMouseEnter;
        //现将该图片大小记录，然后变大
        Ori_Size = rectTransform.sizeDelta;
        // For example, a 100x100 item becomes 140x140 with the default 1.4; because Ori_Size is
        // re-read on every entry, each exit must have restored the size first.
        rectTransform.sizeDelta = Ori_Size * Drag_Size;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        originPos = rectTransform.position;

    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 mousePosition;
        // Converts the pointer's screen point to a world point on the item's plane, using the
        // camera of the entered event.
        RectTransformUtility.ScreenPointToWorldPointInRectangle
            (rectTransform, eventData.position, eventData.enterEventCamera, out mousePosition);
        rectTransform.position = mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The item always returns to its start position, and the function runs on every drop,
        // wherever it lands.
        rectTransform.position = originPos;
        itemUIFunction.usefunction();
        
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        image.color = Color_OnMouseExit;
        //恢复原始大小
        rectTransform.sizeDelta = Ori_Size;
    }
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        image = GetComponent<Image>();
        // The three components are fetched once and reused by the pointer and drag handlers.
        itemUIFunction = GetComponent<ItemUIFunction>();
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }


}
