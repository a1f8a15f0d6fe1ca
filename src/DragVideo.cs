/*
 * Plays the select sound from the SoundManager when the pointer enters this UI object and again
 * when a drag on it ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//实现某个物体，我们能够进行拖拽操作得到改变
public class DragVideo : MonoBehaviour
,IEndDragHandler,IPointerEnterHandler
{
    [SerializeField]
    private SoundManager soundManager;
    public void OnEndDrag(PointerEventData eventData)
    {
        soundManager.Select_Sound();
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        soundManager.Select_Sound();
    }
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }


}
