using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIvideo : MonoBehaviour,IPointerClickHandler,IPointerEnterHandler
{
    [SerializeField] private SoundManager soundManager;
    /// <summary>
    /// Only plays sounds; the button's own action is handled elsewhere.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData) //鼠标点击函数
    {
        soundManager.Click_Sound();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        soundManager.Select_Sound();
    }


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
