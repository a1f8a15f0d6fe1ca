/*
 * Menu button. Start registers OnClick, which loads the scene named in goScence, and pointer enter
 * and exit show and hide image as a hover cue.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class playbutton : MonoBehaviour,IPointerEnterHandler, IPointerExitHandler {
    public GameObject image;

   public string goScence;
    
    // Start is called before the first frame update
    void Start()
    {
        
         GetComponent<Button> ().onClick.AddListener (OnClick);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

      private void OnClick(){
        
        // Single-mode load; the scene name must be in the build's scene list.
        SceneManager.LoadScene(goScence);
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        image.SetActive (true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        image.SetActive (false);
    }
}
