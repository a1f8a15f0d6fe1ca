using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class QuitAction : MonoBehaviour
{
    public string goScence;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        // The additive load starts before Quit; in the editor Quit does nothing, so the scene is
        // added.
        SceneManager.LoadSceneAsync(goScence, LoadSceneMode.Additive);
        Application.Quit();//退出游戏
    }
}
