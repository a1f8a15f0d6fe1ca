using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InitButton : MonoBehaviour
{
    // Start is called before the first frame update
    GameObject lastSelect;

    void Start()
    {
        // Gives a selection to restore before the user selects anything.
        lastSelect = new GameObject();
    }

    // Update is called once per frame
    void Update()
    {
        // Clicking empty space clears the selection, so the last selected object is restored to
        // keep focus.
        if (EventSystem.current.currentSelectedGameObject == null)
            EventSystem.current.SetSelectedGameObject(lastSelect);
        else lastSelect = EventSystem.current.currentSelectedGameObject;
    }
}
