/*
 * Makes a UI icon react to the pointer. Hovering tints it and scales its size by Drag_Size,
 * leaving restores both, and a click runs the ItemUIFunction on the same object. The icon shows
 * Lock_Icon and ignores clicks until BattleManagement's Battle_last passes unlock_time, after
 * which Update unlocks it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class ItemUISpend_Click : MonoBehaviour,IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public bool unlock;
    public float unlock_time = 10;
    public TextMeshProUGUI text_spend;
    public float spend = 100;

    public float Drag_Size = 1.4f;
    public Color Color_OnMouseEnter = new Vector4(0.8f, 0.8f, 0.8f, 1f);
    public Color Color_OnMouseExit = new Vector4(1f, 1f, 1f, 1f);

    public Sprite Lock_Icon;
    public Sprite Really_Icon;

    private RectTransform rectTransform;
    private Image image;
    private ItemUIFunction itemUIFunction;
    public Vector2 Ori_Size;
    private Vector3 originPos;


    public void OnPointerEnter(PointerEventData eventData)
    {
        image.color = Color_OnMouseEnter;
        // Size is captured on each enter so that exit can restore it; e.g. 100x100 becomes 140x140
        // with Drag_Size 1.4.
        Ori_Size = rectTransform.sizeDelta;
        rectTransform.sizeDelta = Ori_Size * Drag_Size;
    }


    public void OnPointerExit(PointerEventData eventData)
    {
        image.color = Color_OnMouseExit;
        rectTransform.sizeDelta = Ori_Size;
    }

    public void OnPointerClick(PointerEventData eventData) //鼠标点击函数
    {
        if (unlock)
        {
            itemUIFunction.usefunction();
        }
    }

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        image = GetComponent<Image>();
        itemUIFunction = GetComponent<ItemUIFunction>();
        image.sprite = Lock_Icon;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame; once unlocked it stays unlocked, and the sprite is reassigned each
        // frame after that.
        if (BattleManagement.Instance.Battle_last > unlock_time)
        {
            unlock = true;
            image.sprite = Really_Icon;
        }
    }
}
