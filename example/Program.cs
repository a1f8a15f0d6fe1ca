using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's start. Does the engine's part for the playable scenes: builds the scene that is loaded,
/// plays it frame by frame and prints once per simulated second what it shows.
/// Arguments: an optional scene name ("MainScene" by default) and a time limit in seconds.
/// </summary>
public static class Program
{
    public const float Frame = 0.02f;

    public static void Register()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "MainScene") MainScene.Build();
            if (scene.name == "SimpleGameScene") SimpleGameScene.Build();
        };
    }

    public static int Main(string[] args)
    {
        string scene = "MainScene";
        float limit = 120;
        foreach (string arg in args)
        {
            if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) limit = seconds;
            else scene = arg;
        }
        Register();
        SceneManager.LoadScene(scene);
        Host.Step(Frame);
        Func<string> status = SimpleGameSceneStatus;
        Func<bool> over = () => SimpleGameScene.Popup.Panel.activeSelf;
        if (scene == "MainScene")
        {
            status = MainSceneStatus;
            over = () => MainScene.Battle.end_game_work_done;
            Pointer.Click(MainScene.StartItem);
        }
        for (int frame = 1; frame * Frame <= limit && !over() && !Application.isQuitting; frame++)
        {
            Host.Step(Frame);
            if (frame % (int)MathF.Round(1 / Frame) == 0) Console.WriteLine($"{Time.time,5:F0}s  {status()}");
            Debug.logs.Clear();
        }
        Console.WriteLine($"{Time.time,5:F0}s  {status()}");
        if (scene == "SimpleGameScene" && over()) Console.WriteLine("Popup: " + SimpleGameScene.Popup.Panel.GetComponentInChildren<UnityEngine.UI.Text>()?.text);
        foreach (string error in Debug.errors) Console.Error.WriteLine(error);
        return over() ? 0 : 1;
    }

    static string SimpleGameSceneStatus() =>
        string.Join("  ", SimpleGameScene.Units.ConvertAll(u => u != null ? $"{u.name} {u.GetComponent<Attribute>().getHP()}" : "dead"));

    static string MainSceneStatus() =>
        $"{MainScene.Battle.text_Battle_last.text.Replace('\n', ' '),-36} money {MainScene.Battle.text_money.text,-6} protected health {MainScene.Battle.text_protectionhealth.text}";
}
