using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class quitbutton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    public GameObject image;

    // Start is called before the first frame update
    void Start()
    {
        
        
         // Needs a Button on this object; the listener is added in Start.
         GetComponent<Button> ().onClick.AddListener (OnClick);
    }

    // Update is called once per frame
    void Update()
    {
        
    }


   

    private void OnClick(){
        // Quit only exits a built player; it does nothing in the editor.
        Application.Quit();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The hover image is shown on enter and hidden on exit.
        image.SetActive (true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        image.SetActive (false);
    }




}
