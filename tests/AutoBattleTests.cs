/*
 * Runs the auto-battle frame by frame through the host and checks what comes of it: which side
 * wins, the popup text, which scene loads next, the stats MyInit sets, chasing, healing and death,
 * and target choice. Most tests build an arena by loading SimpleGameScene, destroying its units
 * and replacing the Monsters arrays, then place fighters with SimpleGameScene.Fighter. The
 * constructor hooks sceneLoaded to record each loaded scene's name, so a test can assert which
 * scenes loaded and in what order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The auto-battle, in the scene the example builds or a smaller one.</summary>
public class AutoBattleTests : World
{
    readonly List<string> loaded = new List<string>();

    public AutoBattleTests()
    {
        Program.Register();
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name);
    }

    /// <summary>
    /// GetComponentInChildren returns default while the panel is inactive in the hierarchy, so this
    /// is null whenever the popup is hidden.
    /// </summary>
    static string PopupText => SimpleGameScene.Popup.Panel.GetComponentInChildren<Text>()?.text;

    static void Until(System.Func<bool> done)
    {
        // Stops after 3000 frames even if done never turns true, so a battle that does not end
        // cannot hang the test; the asserts that follow then see the unfinished state.
        for (int i = 0; i < 3000 && !done(); i++) Host.Step(Program.Frame);
    }

    /// <summary>An empty SimpleGameScene-like world: Monsters, the popup, and the given units.</summary>
    static void Arena(GameObject[] players, GameObject[] enemies)
    {
        SceneManager.LoadScene("SimpleGameScene");
        // Destroy only queues these units for the end of the frame, so Units is also cleared and
        // both Monsters arrays replaced, leaving nothing that still points at them.
        foreach (GameObject g in SimpleGameScene.Units) Object.Destroy(g);
        SimpleGameScene.Units.Clear();
        SimpleGameScene.Monsters.PlayerMonsters = players;
        SimpleGameScene.Monsters.AIMonsters = enemies;
    }

    /// <summary>An arena with an AI_2 player knight at the origin and an AI_1 enemy 3 to its right.</summary>
    static (GameObject knight, GameObject enemy) KnightAndEnemy()
    {
        Arena(new GameObject[0], new GameObject[0]);
        GameObject enemy = SimpleGameScene.Fighter<AI_1>("Enemy", false, new Vector3(3, 0));
        SimpleGameScene.Monsters.AIMonsters = new[] { enemy };
        return (SimpleGameScene.Fighter<AI_2>("Knight", true, Vector3.zero), enemy);
    }

    [Fact]
    public void UnitsFightUntilOneSideIsGoneThenThePopupReturns()
    {
        SceneManager.LoadScene("SimpleGameScene");
        Until(() => SimpleGameScene.Popup.Panel.activeSelf);
        Assert.Equal("战斗胜利", PopupText);
        Assert.All(SimpleGameScene.Monsters.AIMonsters, g => Assert.True(g == null));
        Assert.Contains(SimpleGameScene.Monsters.PlayerMonsters, g => g != null && g.GetComponent<Animator>().state == "Injury");
        // The return to MainScene falls between 3.9 and 4.1 seconds after the popup shows: nothing
        // new has loaded at 3.9, and MainScene has loaded 0.2 seconds later.
        Run(3.9f);
        Assert.Equal(new[] { "SimpleGameScene" }, loaded);
        Run(0.2f);
        Assert.Equal("MainScene", loaded.Last());
    }

    [Fact]
    public void MyInitSetsUpAUnitThatTheEnemiesFight()
    {
        (GameObject knight, GameObject enemy) = KnightAndEnemy();
        MainController main = knight.GetComponent<MainController>();
        main.MyInit(80, 12, 2.5f, 1.5f, 3, new Sprite(), new RuntimeAnimatorController());
        Assert.Equal(new[] { knight }, SimpleGameScene.Monsters.PlayerMonsters);
        Attribute stats = knight.GetComponent<Attribute>();
        // The tuple order matches MyInit's arguments: HP 80, attack power 12, attack distance 2.5,
        // attack speed 1.5, move speed 3.
        Assert.Equal((80f, 12f, 2.5f, 1.5f, 3f), (stats.getHP(), stats.getAttackPower(), stats.getAttackDistance(), stats.getAttackSpeed(), stats.getMoveSpeed()));
        Assert.True(main.UseAnimation);
        Assert.Equal(main.CharacterSprite, knight.GetComponentInChildren<SpriteRenderer>().sprite);
        Assert.Equal(new Vector3(-90, 180, 0), knight.transform.Find("Sprite").localEulerAngles);
        Run(2);
        Assert.True(stats.getHP() < 80);
        Assert.True(enemy.GetComponent<Attribute>().getHP() < 100);
        // Passing a null sprite and controller must switch UseAnimation back off.
        main.MyInit(80, 12, 2.5f, 1.5f, 3, null, null);
        Assert.False(main.UseAnimation);
    }

    [Fact]
    public void AStoppedAttackerChasesATargetThatLeavesItsRange()
    {
        (GameObject knight, GameObject enemy) = KnightAndEnemy();
        Run(1);
        Assert.True(knight.GetComponent<NavMeshAgent>().isStopped);
        enemy.transform.position = new Vector3(10, 0);
        Run(3);
        // The knight starts at the origin, so x > 7 holds only if it left its stopped spot and
        // walked toward the enemy's new position at x = 10.
        Assert.True(knight.transform.position.x > 7);
    }

    [Fact]
    public void HealingStopsAtMaxHPAndDeathComesAtExactlyZero()
    {
        Arena(new GameObject[0], new GameObject[0]);
        GameObject unit = SimpleGameScene.Fighter<AI_1>("Unit", true, Vector3.zero);
        Host.Step(Program.Frame);
        Attribute stats = unit.GetComponent<Attribute>();
        // From a full 100, -5 then +10 would reach 105, so the 100 asserted below shows healing
        // stops at max HP.
        stats.InfluenceHP(-5);
        stats.InfluenceHP(10);
        Assert.Equal(100, stats.getHP());
        // This leaves 0.5 HP. The unit must survive the frame, and the -0.5 after it brings HP to
        // exactly 0, which must kill it. Each check runs a frame first because destruction only
        // takes effect at the end of a frame.
        stats.InfluenceHP(-99.5f);
        Host.Step(Program.Frame);
        Assert.True(unit != null);
        stats.InfluenceHP(-0.5f);
        Host.Step(Program.Frame);
        Assert.True(unit == null);
    }

    [Fact]
    public void NearestTargetSkipsDestroyedUnits()
    {
        Arena(new GameObject[0], new GameObject[0]);
        GameObject near = SimpleGameScene.Fighter<AI_2>("Near", false, new Vector3(1, 0));
        GameObject far = SimpleGameScene.Fighter<AI_2>("Far", false, new Vector3(5, 0));
        SimpleGameScene.Monsters.AIMonsters = new[] { near, far };
        GameObject unit = SimpleGameScene.Fighter<AI_1>("Unit", true, Vector3.zero);
        Host.Step(Program.Frame);
        Assert.Equal(near, unit.GetComponent<AI_1>().GetNearestTarget());
        // The frame step after Destroy is needed: until the frame ends the near unit still counts
        // as alive.
        Object.Destroy(near);
        Host.Step(Program.Frame);
        Assert.Equal(far, unit.GetComponent<AI_1>().GetNearestTarget());
    }

    [Fact]
    public void EnemySideWinningShowsTheLossText()
    {
        Arena(new GameObject[0], new GameObject[0]);
        GameObject player = SimpleGameScene.Fighter<AI_2>("Player", true, Vector3.zero);
        // Set before any frame runs, so the player is the one that falls and the loss text is
        // shown.
        player.GetComponent<MainController>().MaxHP = 10;
        GameObject enemy = SimpleGameScene.Fighter<AI_1>("Enemy", false, new Vector3(4, 0));
        SimpleGameScene.Monsters.PlayerMonsters = new[] { player };
        SimpleGameScene.Monsters.AIMonsters = new[] { enemy };
        Until(() => SimpleGameScene.Popup.Panel.activeSelf);
        Assert.True(player == null);
        Assert.Equal("战斗失败", PopupText);
    }
}
