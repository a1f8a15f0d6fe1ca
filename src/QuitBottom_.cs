using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class QuitBottom_ : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnClick() //推出
    {
        // Quit only takes effect in a built player, not in the editor.
        Application.Quit();
    }
}
