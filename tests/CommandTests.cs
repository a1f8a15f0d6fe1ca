/*
 * Tests of commanding and of the battle UI, run in the scene the example builds: dragging the
 * flag, item buttons, the costs of spend items, camera movement, cursor helpers, sounds, the guide
 * and the walk animation. Pointer input is fed through Input.mousePosition, Input.SetMouseButton
 * and the Pointer helpers, and simulated time advances through Host.Step. Most tests start from
 * LoadAtTarget, so placements land on Target and can be counted there. In these scenes one world
 * unit is 54 screen pixels.
 */
using System.Collections.Generic;
using System.Linq;
using Pathfinding;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Commanding and the battle's UI, in the scene the example builds.</summary>
public class CommandTests : World
{
    const float F = Program.Frame;
    static readonly Vector3 Target = new Vector3(3, 4, 0);
    /// <summary>
    /// The shared sound source. Its current clip name shows which sound was played last.
    /// </summary>
    static AudioSource Sound => MainScene.Sound.GetComponent<AudioSource>();

    /// <summary>MainScene loaded and started, with the cursor over Target.</summary>
    static void LoadAtTarget(bool start)
    {
        Load(start);
        // A frame runs before the cursor position is set, and the position is worked out with
        // Camera.main.
        Host.Step(F);
        Input.mousePosition = Camera.main.WorldToScreenPoint(Target);
    }

    /// <summary>
    /// Counts units standing exactly on Target, which is where item placements put them.
    /// </summary>
    static int PlacedAtTarget() => Object.FindObjectsOfType<BattleUnit>().Count(u => u.transform.position == Target);

    [Fact]
    public void FlagDragsWithItsGrabOffsetAndPlaysSelect()
    {
        LoadAtTarget(false);
        GameObject flag = MainScene.Team.transform.Find("AllyFlag(Clone)").gameObject;
        Vector3 start = flag.transform.position;
        // The cursor starts 20 px to the right of the flag, so the flag should keep that offset
        // while it is dragged.
        Input.mousePosition = Camera.main.WorldToScreenPoint(start) + new Vector3(20, 0);
        Host.Step(F);
        flag.SendMessage("OnMouseEnter");
        Assert.True(flag.GetComponent<Animator>().GetBool("Slash"));
        flag.SendMessage("OnMouseDown");
        Assert.Equal("selectaudio", Sound.clip.name);
        // 540 px at 54 px a unit is a 10-unit move.
        Input.mousePosition += new Vector3(540, 0);
        Host.Step(F);
        flag.SendMessage("OnMouseDrag");
        Assert.Equal(start + new Vector3(10, 0), flag.transform.position, new Near());
        Assert.Equal(flag.transform.position, flag.transform.Find("AllyPoint").position);
        // Clearing the clip proves that releasing the flag plays the select sound again.
        Sound.clip = null;
        flag.SendMessage("OnMouseUp");
        Assert.Equal("selectaudio", Sound.clip.name);
        flag.SendMessage("OnMouseExit");
        Assert.False(flag.GetComponent<Animator>().GetBool("Slash"));
    }

    [Fact]
    public void PlacingCountsDownRefusesAtZeroAndClearingRefills()
    {
        LoadAtTarget(true);
        ItemUIFunction_Placed placed = MainScene.PlaceItem.GetComponent<ItemUIFunction_Placed>();
        Assert.Equal("3", placed.number_text.text);
        // Four uses with three charges place only three units.
        for (int i = 0; i < 4; i++) placed.usefunction();
        Assert.Equal(3, PlacedAtTarget());
        Assert.Equal("0", placed.number_text.text);
        // The clear item removes the placed units and restores the charge count.
        Pointer.Click(MainScene.ClearItem);
        Host.Step(F);
        Assert.Equal(0, PlacedAtTarget());
        Assert.Equal("3", placed.number_text.text);
        // In spend mode, placing is no longer limited by charges, and the count is not changed.
        placed.if_Spend_mode = true;
        for (int i = 0; i < 4; i++) placed.usefunction();
        Assert.Equal(4, PlacedAtTarget());
        Assert.Equal("3", placed.number_text.text);
    }

    [Fact]
    public void ItemButtonsGrowOnHoverAndUseTheirFunctionAtDragEnd()
    {
        LoadAtTarget(true);
        GameObject item = MainScene.PlaceItem;
        RectTransform rect = item.GetComponent<RectTransform>();
        Vector3 home = rect.position;
        Pointer.Enter(item);
        // Hovering grows the button from 80 to 112 pixels.
        Assert.Equal(new Vector2(112, 112), rect.sizeDelta);
        Assert.Equal(item.GetComponent<ItemUI>().Color_OnMouseEnter, item.GetComponent<Image>().color);
        Pointer.Exit(item);
        Assert.Equal(new Vector2(80, 80), rect.sizeDelta);
        Assert.Equal(Color.white, item.GetComponent<Image>().color);
        item.GetComponent<ItemUI>().OnBeginDrag(null);
        item.GetComponent<ItemUI>().OnDrag(new PointerEventData(null) { position = new Vector2(500, 300) });
        Assert.Equal(new Vector3(500, 300), rect.position);
        // Ending the drag returns the button to its home position and uses its function at the
        // cursor.
        item.GetComponent<ItemUI>().OnEndDrag(null);
        Assert.Equal(home, rect.position);
        Assert.Equal(1, PlacedAtTarget());
        Pointer.Enter(MainScene.ClearItem);
        Assert.Equal(new Vector2(112, 112), MainScene.ClearItem.GetComponent<RectTransform>().sizeDelta);
    }

    [Fact]
    public void SpendItemsStayLockedUntilTheirTimeThenSpendExactly()
    {
        LoadAtTarget(true);
        GameObject drag = MainScene.SpendItem;
        // Both spend items start with the lock sprite. While they are locked, neither spends money
        // nor does anything.
        Assert.Equal("lock", drag.GetComponent<Image>().sprite.name);
        Assert.Equal("lock", MainScene.AllyItem.GetComponent<Image>().sprite.name);
        Assert.Equal("100", drag.GetComponent<ItemUISpend_Drag>().text_spend.text);
        MainScene.Battle.money = 500;
        Pointer.Drag(drag, Input.mousePosition);
        Pointer.Click(MainScene.AllyItem);
        Assert.Equal(500, MainScene.Battle.money);
        Assert.Equal(0, PlacedAtTarget());
        Assert.Equal(Vector3.zero, MainScene.AllyMarker.transform.position);
        // A battle clock of 10.5 is enough to unlock both items on the next frame.
        MainScene.Battle.Battle_last = 10.5f;
        Host.Step(F);
        Assert.Equal("ready", drag.GetComponent<Image>().sprite.name);
        Assert.Equal("ready", MainScene.AllyItem.GetComponent<Image>().sprite.name);
        MainScene.Battle.money = 99;
        // 99 is one short of the cost of 100, so the drag is refused.
        Pointer.Drag(drag, Input.mousePosition);
        Assert.Equal(99, MainScene.Battle.money);
        Assert.Equal(0, PlacedAtTarget());
        MainScene.Battle.money = 100;
        // Exactly 100 is accepted and spent down to 0.
        Pointer.Drag(drag, Input.mousePosition);
        Assert.Equal(0, MainScene.Battle.money);
        Assert.Equal(1, PlacedAtTarget());
        Pointer.Click(MainScene.AllyItem);
        Assert.Equal(Target, MainScene.AllyMarker.transform.position);
    }

    [Fact]
    public void TeamControlSetsItsUnitsTeamAndMovesItsAlly()
    {
        LoadAtTarget(false);
        // The control is added to a new object, outside the scene's team.
        TeamControl control = Make<TeamControl>();
        control.units = MainScene.Team.teamsunits;
        control.Ally = new GameObject("ally");
        control.SetTeam(7);
        control.SetAlly(Target);
        Assert.All(control.units, g => Assert.Equal(7, g.GetComponent<Unit>().GetTeam()));
        Assert.Equal(Target, control.Ally.transform.position);
    }

    [Fact]
    public void CameraPansInsideTheWalkAreaAndZoomsWithinBounds()
    {
        LoadAtTarget(false);
        Transform camera = MainScene.Camera.transform;
        // With a pan speed of 15 units a second, one second moves the camera to x = 15.
        Input.SetAxis("Horizontal", 1);
        Run(1);
        Assert.Equal(new Vector3(15, 0, -10), camera.position, new Near());
        // Four more seconds would take it to x = 75, but it stops at the edge, x = 50.
        Run(4);
        Assert.Equal(new Vector3(50, 0, -10), camera.position, new Near());
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", -1);
        Run(4);
        Assert.Equal(new Vector3(50, -50, -10), camera.position, new Near());
        // Each scroll starts from the size left by the one before: +1 gives 12, +20 is held at the
        // upper bound of 20, and -30 at the lower bound of 1.
        foreach ((float wheel, float size) in new[] { (1f, 12f), (20f, 20f), (-30f, 1f) })
        {
            Input.mouseScrollDelta = new Vector2(0, wheel);
            Host.Step(F);
            Assert.Equal(size, MainScene.Lens.m_Lens.OrthographicSize);
        }
    }

    [Fact]
    public void PointerHelpersFollowTheCursorTheClickAndTheirObject()
    {
        LoadAtTarget(false);
        MousePointTargrt pointer = Make<MousePointTargrt>();
        pointer.target = new GameObject("target");
        Host.Step(F);
        Assert.Equal(Target, MainScene.Cursor.transform.position, new Near());
        Input.SetMouseButton(0, true);
        Host.Step(F);
        // Holding the button moves the helper's target to the cursor.
        Assert.Equal(Target, pointer.target.transform.position, new Near());
        Input.mousePosition = Vector3.zero;
        Host.Step(F);
        // With the button still held, moving the cursor leaves the target where it is.
        Assert.Equal(Target, pointer.target.transform.position, new Near());
        // With the archer at the origin, its label sits at the centre of the 1920×1080 screen.
        Assert.Equal(new Vector3(960, 540, 10), MainScene.ArcherLabel.transform.position);
        MainScene.Archer.transform.position = new Vector3(5, 0);
        Host.Step(F);
        // A 5-unit move of the archer moves the label 270 px (5 × 54).
        Assert.Equal(new Vector3(960 + 270, 540, 10), MainScene.ArcherLabel.transform.position, new Near());
    }

    [Fact]
    public void DebugSpawnerSpawnsOneFormationAPress()
    {
        LoadAtTarget(false);
        TeamControl2 spawner = Make<TeamControl2>();
        spawner.unit = MainScene.Team.unit;
        spawner.unitnum = 3;
        Input.SetMouseButton(0, true);
        Host.Step(F);
        // With if_debug off, a press spawns nothing.
        Assert.Empty(spawner.teamsunits);
        spawner.if_debug = true;
        Input.SetMouseButton(0, false);
        // Releasing and pressing before the next frame counts as a new press.
        Input.SetMouseButton(0, true);
        // Several frames pass with the button held, but only one formation of three is spawned.
        Run(0.1f);
        Assert.Equal(3, spawner.teamsunits.Count);
        Input.SetMouseButton(0, false);
        Host.Step(F);
        Input.SetMouseButton(0, true);
        Host.Step(F);
        // A fresh press after a release spawns a second formation.
        Assert.Equal(6, spawner.teamsunits.Count);
    }

    [Fact]
    public void ButtonsPlayClickAndHoverSounds()
    {
        LoadAtTarget(true);
        Pointer.Enter(MainScene.ClearItem);
        Assert.Equal("selectaudio", Sound.clip.name);
        Pointer.Click(MainScene.ClearItem);
        Assert.Equal("clickaudio", Sound.clip.name);
        Assert.True(Sound.isPlaying);
        // Each clip is cleared before the next step, so the assertion after it shows that step's
        // own sound.
        Sound.clip = null;
        Pointer.Enter(MainScene.PlaceItem);
        Assert.Equal("selectaudio", Sound.clip.name);
        Sound.clip = null;
        Pointer.Drag(MainScene.PlaceItem, Input.mousePosition);
        Assert.Equal("selectaudio", Sound.clip.name);
    }

    [Fact]
    public void GuideShowsEachLineThenHides()
    {
        LoadAtTarget(false);
        TextMeshProUGUI text = MainScene.Guide1.GetComponent<TextMeshProUGUI>();
        Assert.Equal("Drag the flag to lead your squad", text.text);
        Pointer.Click(MainScene.Guide1);
        Assert.Equal("Click the sword to start the battle", text.text);
        Pointer.Click(MainScene.Guide1);
        Assert.False(MainScene.Guide1.activeSelf);
    }

    [Fact]
    public void WalkAnimationFollowsTheStrongerAxisOrIdles()
    {
        GameObject walker = new GameObject("walker");
        AIPath path = walker.AddComponent<AIPath>();
        Animator animator = walker.AddComponent<Animator>();
        walker.AddComponent<TestUnitAnimation>().aiPath = path;
        var cases = new List<(Vector3 way, float rightLeft, float upDown, bool idle, float scale)>
        {
            (new Vector3(1, 0), 1, 0, false, -1), (new Vector3(-1, 0), -1, 0, false, 1),
            (new Vector3(0, 1), 0, 1, false, 1), (new Vector3(0, -1), 0, -1, false, 1),
            (new Vector3(1, 0.95f), 0, 0, true, 1),
        };
        foreach (var c in cases)
        {
            path.destination = walker.transform.position + c.way * 10;
            Host.Step(F);
            // Only a clear right, left, up or down heading sets a direction; the near-diagonal (1,
            // 0.95) gives zeros and sets Return.
            Assert.Equal((c.rightLeft, c.upDown, c.idle), (animator.GetFloat("RightLeft"), animator.GetFloat("UpDown"), animator.GetBool("Return")));
            // Only walking to the right flips the scale x to -1.
            Assert.Equal(c.scale, walker.transform.localScale.x);
        }
    }
}
