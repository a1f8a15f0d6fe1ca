/*
 * Turns a UI icon into a drag-to-buy control. Hovering tints and enlarges it. Once unlocked,
 * dragging moves it with the pointer. On release it snaps back, and if BattleManagement's money
 * covers spend, the cost is deducted and the ItemUIFunction on the same object runs. The lock
 * state follows Battle_last against unlock_time in Update.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class ItemUISpend_Drag : MonoBehaviour,IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler
{
    public bool unlock;
    public float unlock_time = 10;
    public TextMeshProUGUI text_spend;
    public int spend = 100;

    public float Drag_Size = 1.4f;
    public Color Color_OnMouseEnter = new Vector4(0.8f, 0.8f, 0.8f, 1f);
    public Color Color_OnMouseExit = new Vector4(1f, 1f, 1f, 1f);

    public Sprite Lock_Icon;
    public Sprite Really_Icon;
    /// <summary>
    /// Sprite put back after each drag; it holds the lock sprite until Update switches it to the
    /// unlocked one.
    /// </summary>
    public Sprite Now_Icon;

    private RectTransform rectTransform;
    private Image image;
    private ItemUIFunction itemUIFunction;
    public Vector2 Ori_Size;
    private Vector3 originPos;


    public void OnPointerEnter(PointerEventData eventData)
    {
        image.color = Color_OnMouseEnter;
        Ori_Size = rectTransform.sizeDelta;
        rectTransform.sizeDelta = Ori_Size*Drag_Size;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Saves the start position so that OnEndDrag can return the icon whether or not the drop
        // buys anything.
        originPos = rectTransform.position ;
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (unlock)
        {
            RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, eventData.position, eventData.enterEventCamera, out var globalMousePos);
            rectTransform.position = globalMousePos;
        }
           
    }
         
    public void OnEndDrag(PointerEventData eventData)
    {
        rectTransform.position = originPos;
        // Money is checked before it is reduced, so it cannot go below zero here; e.g. 250 money
        // with a spend of 100 leaves 150, while 50 money leaves the purchase undone.
        if (unlock && BattleManagement.Instance.money >= spend)
        {
            BattleManagement.Instance.money -= spend;
            itemUIFunction?.usefunction();
        }
        image.sprite = Now_Icon;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        image.color = Color_OnMouseExit;
        rectTransform.sizeDelta = Ori_Size;
    }

    // Start is called before the first frame update
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        image = GetComponent<Image>();
        itemUIFunction = GetComponent<ItemUIFunction>();
        // The price text is set once here, so later changes to spend are not shown.
        text_spend.text = spend.ToString();
        Now_Icon = Lock_Icon;
        image.sprite = Lock_Icon;
    }

    // Update is called once per frame
    void Update()
    {
        if (BattleManagement.Instance.Battle_last > unlock_time)
        {
            unlock = true;
            image.sprite = Really_Icon;
            Now_Icon = Really_Icon;

        }
    }
}
