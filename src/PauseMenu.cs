/*
 * Escape toggles pause: Pause shows the menu and sets timeScale to 0, which freezes scaled time,
 * and Resume undoes both. GameIsPaused is static, so it outlives a scene load; MainMenu therefore
 * resets it and the time scale before loading build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{

    public static bool GameIsPaused = false;

    public GameObject pauseMenuUI;
    public AudioSource backgroundMusic;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameIsPaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }

    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    public void Pause()
    {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
    }
    public void MainMenu()
    {
        Time.timeScale = 1f;
        GameIsPaused = false;
        SceneManager.LoadScene(0);
    }

    public void Music()
    {
        // A playing source is disabled, which stops it; a silent one is enabled.
        backgroundMusic.enabled = !backgroundMusic.isPlaying;
    }

}
