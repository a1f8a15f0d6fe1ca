/*
 * Assembles the small battle scene: three player fighters driven by AI_1 on the left face three
 * AI_2 enemies on the right. It also adds a hidden popup panel with a Text child and one extra
 * player fighter set up through MyInit. Every fighter is recorded in Units, which Program prints
 * each simulated second. The run counts as over once Popup.Panel becomes active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>Builds "SimpleGameScene" in code, as the engine's scene file would hold it.</summary>
public static class SimpleGameScene
{
    public static Monsters Monsters;
    public static Popup Popup;
    public static List<GameObject> Units;

    public static void Build()
    {
        Monsters = new GameObject("MonsterController") { tag = "MonsterController" }.AddComponent<Monsters>();
        // Units must exist before the first Fighter call, which appends to it.
        Units = new List<GameObject>();
        Monsters.AIMonsters = new GameObject[3];
        Monsters.PlayerMonsters = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // For i = 0, 1, 2 both sides stand at y = -3, 0, 3, with players at x = -6 and enemies
            // at x = 6, twelve units apart.
            Monsters.PlayerMonsters[i] = Fighter<AI_1>("Player" + i, true, new Vector3(-6, 3 * i - 3));
            Monsters.AIMonsters[i] = Fighter<AI_2>("Enemy" + i, false, new Vector3(6, 3 * i - 3));
            MainController enemy = Monsters.AIMonsters[i].GetComponent<MainController>();
            // Only the enemies get these stats; the players keep whatever MainController starts
            // with.
            enemy.MaxHP = 60;
            enemy.AttackPower = 8;
        }

        GameObject popup = new GameObject("Popup") { tag = "Popup" };
        Popup = popup.AddComponent<Popup>();
        Popup.Panel = new GameObject("Panel");
        Popup.Panel.transform.parent = popup.transform;
        // Starts hidden; Program ends the run when it turns active and then prints its Text
        // child's text.
        Popup.Panel.SetActive(false);
        GameObject text = new GameObject("Text");
        text.AddComponent<Text>();
        text.transform.parent = Popup.Panel.transform;

        // The reinforcement enters Units through Fighter but not Monsters.PlayerMonsters, which
        // holds only the first three players.
        Fighter<AI_1>("Reinforcement", true, new Vector3(-9, 0)).GetComponent<MainController>()
            .MyInit(80, 12, 2.5f, 1.5f, 3, new Sprite { name = "knight" }, new RuntimeAnimatorController { name = "knight" });
    }

    /// <summary>A unit with its stats, a NavMeshAgent, an animator, a sprite child and the given AI.</summary>
    public static GameObject Fighter<T>(string name, bool isPlayer, Vector3 position) where T : MonoBehaviour
    {
        GameObject g = new GameObject(name);
        g.transform.position = position;
        g.AddComponent<MainController>().isPlayer = isPlayer;
        g.AddComponent<Attribute>();
        g.AddComponent<NavMeshAgent>();
        g.AddComponent<Animator>();
        g.AddComponent<T>();
        GameObject sprite = new GameObject("Sprite");
        sprite.AddComponent<SpriteRenderer>();
        sprite.transform.parent = g.transform;
        Units.Add(g);
        return g;
    }
}
