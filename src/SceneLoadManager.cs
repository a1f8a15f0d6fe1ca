/*
 * LoadScene starts a single-mode asynchronous load and creates a host object so that this Update
 * can report progress each frame. On completion, finish runs and the operation is cleared, which
 * ends the reports. The state is static, so a second call replaces the first call's callbacks.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class SceneLoadManager : MonoBehaviour
{
    private static AsyncOperation m_AsyncOperation;
    private static UnityAction<float> m_Progress;

    public static void LoadScene(string name, UnityAction<float> progress, UnityAction finish)
    {
        new GameObject("#SceneLoadManager#").AddComponent<SceneLoadManager>();

        m_AsyncOperation = SceneManager.LoadSceneAsync(name, LoadSceneMode.Single);
        m_Progress = progress;

        m_AsyncOperation.completed += (obj) =>
        {
            finish();
            m_AsyncOperation = null;
        };
    }

    private void Update()
    {
        if(m_AsyncOperation != null && m_Progress != null)
        {
            m_Progress(m_AsyncOperation.progress);
        }
    }
}
