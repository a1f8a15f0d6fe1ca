using UnityEngine;
using UnityEngine.UI;

public class JumpButton : MonoBehaviour
{
    public string goScence;
    // Start is called before the first frame update
    void Start()
    {
        this.GetComponent<Button>().onClick.AddListener(OnClick);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnClick()
    {
        // The progress and completion callbacks only write to the log.
        SceneLoadManager.LoadScene(goScence, (float progress) => Debug.LogFormat("加载进度：{0}", progress), () => Debug.Log("加载结束"));
    }
}
