/*
 * Clickable UI item. Pointer entry tints it and scales its size by Drag_Size, and exit restores
 * both. A click calls usefunction on the ItemUIFunction on the same object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;



//实现移动至此处放大，移出去，左键点击处理函数
public class ItemUIChick :
MonoBehaviour,IPointerEnterHandler,IPointerExitHandler,IPointerClickHandler
{
    //链接组件
    private RectTransform rectTransform;
    private Image image;
    private ItemUIFunction itemUIFunction;

    //放大倍数
    public float Drag_Size = 1.4f;
    //原始大小
    public Vector2 Ori_Size;
    private Vector3 originPos;

    //放大颜色
    public Color Color_OnMouseEnter = new Vector4(0.8f, 0.8f, 0.8f, 1);
    public Color Color_OnMouseExit = new Vector4(1f, 1f, 1f, 1);

    //鼠标移入事件
    public void OnPointerEnter(PointerEventData eventData)
    {
        //现将该图片大小记录，然后变大
        image.color = Color_OnMouseEnter;
        Ori_Size = rectTransform.sizeDelta;
        // With the default 1.4, an 80x40 item grows to 112x56; Ori_Size is captured on each entry,
        // and exit restores exactly that value.
        rectTransform.sizeDelta = Ori_Size * Drag_Size;
    }
    //鼠标移出事件
    public void OnPointerExit(PointerEventData eventData)
    {
        //恢复原始大小
        image.color = Color_OnMouseExit;
        rectTransform.sizeDelta = Ori_Size;
    }
    //点击事件
    public void OnPointerClick(PointerEventData eventData)
    {
        
        // Runs for any click the event system reports on this item, without checking which button
        // was used.
        itemUIFunction.usefunction();

    }

    //初始化
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        image = GetComponent<Image>();
        // Components are looked up once here and used by every pointer handler.
        itemUIFunction = GetComponent<ItemUIFunction>();

    }

    // Update is called once per frame
    void Update()
    {
        
    }


}
