/*
 * Button handlers that load MainScene or BeginScene by name, replacing the current scene, or quit
 * the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{

    public void PlayGame ()
    {
        SceneManager.LoadScene ("MainScene");
    }

    public void BriefIntroduction()
    {
        SceneManager.LoadScene("BeginScene");
    }

    public void QuitGame ()
    {
        Application.Quit();
    }

}
