/*
 * Tests of menus, scene loading, pause, saved data and small behaviours, on objects built in code.
 * The constructor logs every scene load as "name mode" into loaded. Button makes a script with a
 * UI Button and, through reflection, sets its private goScence field. Click invokes that button's
 * onClick directly. Application.isQuitting, Debug.logs and SceneManager.buildScenes are read as
 * test doubles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Menus, scene loading, pause, saved data and the small behaviours, in scenes built in code.</summary>
public class MenuTests : World
{
    const float F = Program.Frame;
    readonly List<string> loaded = new List<string>();

    public MenuTests()
    {
        // Every load is recorded, so the tests can check both the order of loads and their modes.
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name + " " + mode);
        SceneManager.buildScenes.AddRange(new[] { "MenuScene", "MainScene" });
    }

    static T Button<T>(string scene = null) where T : MonoBehaviour
    {
        T script = Make<T>("button");
        script.gameObject.AddComponent<Button>();
        if (scene != null) Host.SetField(script, "goScence", scene);
        return script;
    }

    static void Click(MonoBehaviour button) => button.GetComponent<Button>().onClick.Invoke();

    [Fact]
    public void MenuButtonsLoadTheirScenesOrQuit()
    {
        playbutton play = Button<playbutton>("MainScene");
        play.image = new GameObject("hover");
        quitbutton quit = Button<quitbutton>();
        quit.image = new GameObject("quit hover");
        QuitBottom_ bottom = Button<QuitBottom_>();
        QuitAction quitAction = Button<QuitAction>("MenuScene");
        Host.Step(F);
        // Each hover image is shown while the pointer is over its button and hidden when the
        // pointer leaves.
        foreach ((MonoBehaviour button, GameObject image) in new[] { (play as MonoBehaviour, play.image), (quit, quit.image) })
        {
            Pointer.Enter(button.gameObject);
            Assert.True(image.activeSelf);
            Pointer.Exit(button.gameObject);
            Assert.False(image.activeSelf);
        }
        foreach (System.Action leave in new System.Action[] { () => Click(quit), () => Click(bottom), () => Make<MainMenu>().QuitGame() })
        {
            // The flag is reset before each quit path, so each path has to set it again itself.
            Application.isQuitting = false;
            leave();
            Assert.True(Application.isQuitting);
        }
        // QuitAction quits and also loads MenuScene additively, which is the first entry in the
        // expected list.
        Click(quitAction);
        Assert.True(Application.isQuitting);
        Run(0.1f);
        Assert.True(play != null);
        Click(play);
        // Loading MainScene in Single mode destroys the play button.
        Assert.True(play == null);
        Make<MainMenu>().BriefIntroduction();
        Make<MainMenu>().PlayGame();
        Make<SceneSwitch>().ToSimpleGameScene();
        Assert.Equal(new[] { "MenuScene Additive", "MainScene Single", "BeginScene Single", "MainScene Single", "SimpleGameScene Single" }, loaded);
        Option option = Make<Option>();
        option.gameObject.SetActive(false);
        // PlayGame on Option activates its own object.
        option.PlayGame();
        Assert.True(option.gameObject.activeSelf);
    }

    [Fact]
    public void JumpButtonReportsProgressEachFrameAndTheEndOnce()
    {
        JumpButton jump = Button<JumpButton>("MainScene");
        Host.Step(F);
        Click(jump);
        Run(0.2f);
        // Loading is reported once a frame, at 0, 0.25, 0.5 and 0.75, and the end is logged once.
        Assert.Equal(new[] { "加载进度：0", "加载进度：0.25", "加载进度：0.5", "加载进度：0.75", "加载结束" }, Debug.logs);
        Assert.Equal(new[] { "MainScene Single" }, loaded);
        Assert.True(jump == null);
    }

    [Fact]
    public void EscapePausesAndResumesTimeAndMusic()
    {
        // GameIsPaused is static and survives from one test to the next, so it is reset here.
        PauseMenu.GameIsPaused = false;
        PauseMenu pause = Make<PauseMenu>();
        pause.pauseMenuUI = new GameObject("pause menu");
        AudioSource music = pause.gameObject.AddComponent<AudioSource>();
        pause.gameObject.AddComponent<Music>();
        pause.backgroundMusic = music;
        music.Play();
        AppearAnimation clock = Make<AppearAnimation>();
        Host.Step(F);
        Input.PressKey(KeyCode.Escape);
        Host.Step(F);
        // A clock driven by scaled time that stops while the game is paused.
        float time = clock.time;
        Run(1);
        Assert.True(pause.pauseMenuUI.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(music.isPlaying);
        Assert.Equal(time, clock.time);
        Input.PressKey(KeyCode.Escape);
        Run(1);
        Assert.False(pause.pauseMenuUI.activeSelf);
        Assert.True(music.isPlaying);
        // After resuming, the clock has advanced by about the second that just passed.
        Assert.InRange(clock.time, time + 0.97f, time + 1.01f);
        pause.Music();
        Assert.False(music.isPlaying);
        pause.Music();
        Assert.True(music.isPlaying);
        Input.PressKey(KeyCode.Escape);
        Host.Step(F);
        // Leaving for the main menu from a pause restores time scale 1 and clears the pause flag.
        pause.MainMenu();
        Assert.Equal(1, Time.timeScale);
        Assert.False(PauseMenu.GameIsPaused);
        Assert.Equal(new[] { "MenuScene Single" }, loaded);
    }

    [Fact]
    public void InitButtonGivesTheSelectionBack()
    {
        EventSystem events = Make<EventSystem>();
        Make<InitButton>();
        GameObject button = new GameObject("button");
        Host.Step(F);
        events.SetSelectedGameObject(button);
        Host.Step(F);
        events.SetSelectedGameObject(null);
        Host.Step(F);
        // Clearing the selection hands it back to the last selected object.
        Assert.Equal(button, events.currentSelectedGameObject);
    }

    [Fact]
    public void SavedDataLivesAcrossLoadsAndShowsInTexts()
    {
        SaveData save = Make<SaveData>();
        GsData data = Make<GsData>();
        data.coinText = data.gameObject.AddComponent<Text>();
        data.levelText = new GameObject("level").AddComponent<Text>();
        for (int i = 0; i < 5; i++) data.roleText[i] = new GameObject("role").AddComponent<Text>();
        UnitSave.Instance.Money = 7;
        Host.Step(F);
        // Default values: coin 100, level 1 and 5 of each role.
        Assert.Equal(("100", "1", "5"), (data.coinText.text, data.levelText.text, data.roleText[4].text));
        data.SetCoinText(250);
        Assert.Equal((250, 1), (data.GetCoinText(), data.GetLevelText()));
        Assert.Equal(new[] { 5, 5, 5, 5, 5 }, data.GetRoleText());
        // After a scene change, SaveData and its static values survive, while GsData is destroyed.
        SceneManager.LoadScene("MainScene");
        Host.Step(F);
        Assert.True(save != null);
        Assert.True(data == null);
        // Setting the coin text to 250 did not change the saved coin count of 100.
        Assert.Equal((1, 100, 7), (SaveData.level, SaveData.coinCount, UnitSave.Instance.Money));
        Assert.Equal(new[] { 5, 5, 5, 5, 5 }, SaveData.roleCounts);
        SaveData.level = 2;
        // A second SaveData destroys itself and leaves the first one and its values as they were.
        SaveData again = Make<SaveData>();
        Host.Step(F);
        Assert.True(again == null);
        Assert.True(save != null);
        Assert.Equal(2, SaveData.level);
    }

    [Fact]
    public void CoinsGoToPlayersOnly()
    {
        CoinUI ui = Make<CoinUI>();
        ui.startCoinQuantity = 5;
        ui.coinQuantity = ui.gameObject.AddComponent<Text>();
        CoinItem coin = Make<CoinItem>("coin"), other = Make<CoinItem>("other coin");
        coin.gameObject.AddComponent<CircleCollider2D>();
        other.gameObject.AddComponent<CircleCollider2D>();
        other.transform.position = new Vector3(10, 0);
        CircleCollider2D player = Make<CircleCollider2D>("player"), stranger = Make<CircleCollider2D>("stranger");
        player.tag = "Player";
        // Both colliders start away from the coins, so the touches happen only after they move.
        player.transform.position = stranger.transform.position = new Vector3(5, 0);
        Host.Step(F);
        player.transform.position = Vector3.zero;
        stranger.transform.position = other.transform.position;
        Run(0.1f);
        // Only the collider tagged Player collects: the count rises from the start value of 5 to
        // 105, and only that coin is removed.
        Assert.Equal(105, CoinUI.CurrentCoinQuantity);
        Assert.Equal("105", ui.coinQuantity.text);
        Assert.True(coin == null);
        Assert.True(other != null);
    }

    [Fact]
    public void ContactPanelShowsWhileSomethingIsInside()
    {
        EnemyUnit enemy = Make<EnemyUnit>();
        enemy.gameObject.AddComponent<CircleCollider2D>();
        enemy.jumppanel = new GameObject("panel");
        CircleCollider2D visitor = Make<CircleCollider2D>("visitor");
        visitor.transform.position = new Vector3(5, 0);
        Host.Step(F);
        Assert.False(enemy.jumppanel.activeSelf);
        // The panel shows while a collider overlaps the enemy and hides again when it leaves.
        visitor.transform.position = Vector3.zero;
        Host.Step(F);
        Assert.True(enemy.jumppanel.activeSelf);
        visitor.transform.position = new Vector3(5, 0);
        Host.Step(F);
        Assert.False(enemy.jumppanel.activeSelf);
    }

    [Fact]
    public void MoveToPrintsTheOddNumbers()
    {
        Make<MoveTo>();
        Host.Step(F);
        // Within one frame, MoveTo logs the odd numbers from 1 to 9.
        Assert.Equal(new[] { "1", "3", "5", "7", "9" }, Debug.logs);
    }
}
