/*
 * ToSimpleGameScene replaces the current scene with SimpleGameScene, loaded synchronously by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwitch : MonoBehaviour
{

    /// <summary>
    /// 跳转到简易游戏界面
    /// </summary>
    public void ToSimpleGameScene()
    {
        SceneManager.LoadScene("SimpleGameScene");
    }
}
