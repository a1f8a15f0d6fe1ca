/*
 * Assembles the main battle scene from code when it is loaded. It creates a camera, an event
 * system and a sound manager, and an archer that stands still and is set as the battle manager's
 * ProtectedTarget. It also builds six melee monster templates, a boss, spawn points, an allied
 * squad with a flag, and the UI items that start the battle and spend money. Templates sit under
 * the inactive Prefabs object, so the templates themselves neither start, update nor take part in
 * trigger physics. Private fields that the engine's serializer would fill are set through
 * Host.SetField, which throws MissingFieldException on a wrong name. Build depends on order:
 * Prefabs and Sound must exist before any helper that reads them.
 */
using System.Collections.Generic;
using Cinemachine;
using Pathfinding;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>Builds "MainScene" in code, as the engine's scene file would hold it.</summary>
public static class MainScene
{
    /// <summary>
    /// Filled by Build so that Program and tests can reach the scene's objects; Program clicks
    /// StartItem and watches Battle, so these stay null until MainScene has loaded.
    /// </summary>
    public static GameObject Camera, StartItem, Archer, BattleUI, Guide1, Guide2, EndPanel, BossAttack;
    public static GameObject PlaceItem, SpendItem, AllyItem, ClearItem, AllyMarker, Cursor, ArcherLabel;
    public static CinemachineVirtualCamera Lens;
    public static BattleManagement Battle;
    public static SoundManager Sound;
    public static AudioSource Music;
    public static Team Team;
    /// <summary>
    /// Inactive parent of every object made by Prefab; Host only starts and updates scripts whose
    /// object is active in the hierarchy, and Physics2D only collects such colliders.
    /// </summary>
    public static GameObject Prefabs;

    public static void Build()
    {
        // Created first, because Prefab parents each template under Prefabs.transform and would
        // fail while Prefabs is null.
        Prefabs = new GameObject("Prefabs");
        Prefabs.SetActive(false);

        // The MainCamera tag is what Camera.main looks up. With size 10 and the 1080-pixel screen
        // height, one screen pixel spans 20 / 1080 ≈ 0.0185 world units.
        Camera = new GameObject("Main Camera") { tag = "MainCamera" };
        Camera.AddComponent<Camera>().orthographicSize = 10;
        Camera.transform.position = new Vector3(0, 0, -10);
        new GameObject("EventSystem").AddComponent<EventSystem>();

        // Built before the archer, the monsters and the boss, whose private soundManager fields
        // receive this reference; built after them they would get null.
        Sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        Host.SetField(Sound, "audioSource", Sound.gameObject.AddComponent<AudioSource>());
        // Each name must match a field of SoundManager or SetField throws MissingFieldException;
        // the clips carry nothing but their name.
        foreach (string clip in new[] { "selectaudio", "erroraudio", "hittedaudio", "shotaudio", "slashaudio", "warningaudio", "clickaudio", "bigslashaudio" })
            Host.SetField(Sound, clip, new AudioClip { name = clip });
        Music = new GameObject("BattleMusic").AddComponent<AudioSource>();
        Music.clip = new AudioClip { name = "battle" };

        // Speed 0 gives the archer's AIPath a maxSpeed of 0, so unlike the other walkers it does
        // not move from the origin.
        Archer = Walker(new GameObject("Archer"), 0);
        BattleUnit_Archor archer = Archer.AddComponent<BattleUnit_Archor>();
        archer.health = 400;
        archer.attack = 4;
        archer.attack_radius = 6;
        archer.if_attackall = true;
        // Team 1 is shared with the allied squad and its member template, while the monster
        // templates use team 4.
        archer.teamnumber = 1;
        archer.aiPath = Archer.GetComponent<AIPath>();
        archer.unitAnimation = Archer.GetComponent<UnitAnimation>();
        // A template under Prefabs with a 0.2-radius collider; the archer holds only this
        // template.
        archer.Shot = Prefab("Shot");
        archer.Shot.AddComponent<Shot>();
        archer.Shot.AddComponent<CircleCollider2D>().radius = 0.2f;
        Host.SetField(archer, "soundManager", Sound);

        GameObject canvas = new GameObject("Canvas");
        Battle = new GameObject("BattleManagement").AddComponent<BattleManagement>();
        Battle.ProtectedTarget = Archer;
        // The three texts are children of the canvas; Program prints them once a simulated second
        // as the run's status, with newlines in the battle text turned into spaces.
        Battle.text_Battle_last = Text(canvas, "BattleText");
        Battle.text_money = Text(canvas, "Money");
        Battle.text_protectionhealth = Text(canvas, "ProtectedHealth");
        Battle.money = 0;
        Battle.monsterList = new List<GameObject>();
        // Monster i gets team 4, attack 1, speed 1.2 and health 8 + 4i, so the six templates have
        // 8, 12, 16, 20, 24 and 28 health.
        for (int i = 0; i < 6; i++) Battle.monsterList.Add(Melee("Monster" + i, 4, 8 + 4 * i, 1, 1.2f));
        Battle.monsterboss = Boss();
        Battle.monsterbirthplace = new List<GameObject>();
        // One spawn point near each corner at x = ±14, y = ±8; the boss gets its own point at (0,
        // 9) above the centre.
        foreach (Vector3 p in new[] { new Vector3(-14, 8), new Vector3(14, 8), new Vector3(-14, -8), new Vector3(14, -8) })
            Battle.monsterbirthplace.Add(Place("MonsterBirthplace", p));
        Battle.monsterbossbirthplace = Place("BossBirthplace", new Vector3(0, 9));
        // The chained assignment stores the same object both in the battle manager and in
        // BossAttack.
        BossAttack = Battle.bossattackanimation = new GameObject("BossAttackAnimation");
        BossAttack.AddComponent<Animator>();
        EndPanel = Battle.endpanel = new GameObject("EndPanel");
        // The same AudioSource also goes to the start item's battlemusic field, so both components
        // share one source.
        Host.SetField(Battle, "battlemusic", Music);
        Host.SetField(Battle, "victorymusic", new AudioClip { name = "victory" });
        Host.SetField(Battle, "soundManager", Sound);

        // The squad stands at (1, -3), below and right of the archer; its member template is a
        // team-1 melee unit with 30 health, attack 4 and speed 2.
        Team = Place("Team", new Vector3(1, -3)).AddComponent<Team>();
        Team.unitnum = 3;
        Team.radius = 1.5f;
        Team.teamnumber = 1;
        Team.unit = Melee("Ally", 1, 30, 4, 2);
        // The flag template gets an Animator that AllyFlag references, a 0.5-radius collider and
        // an empty AllyPoint child.
        Team.allyFlag = Prefab("AllyFlag");
        AllyFlag flag = Team.allyFlag.AddComponent<AllyFlag>();
        flag.flag_animator = Team.allyFlag.AddComponent<Animator>();
        Host.SetField(Team.allyFlag.AddComponent<Flagvideo>(), "soundManager", Sound);
        Team.allyFlag.AddComponent<CircleCollider2D>().radius = 0.5f;
        new GameObject("AllyPoint").transform.parent = Team.allyFlag.transform;

        // Neither beforeUI nor BattleUI is placed under the canvas; the start item receives both,
        // together with the two guides.
        GameObject beforeUI = new GameObject("BattleBeforeUI");
        BattleUI = new GameObject("BattleUI");
        Guide1 = Guide("Guide1", "Drag the flag to lead your squad\nClick the sword to start the battle");
        Guide2 = Guide("Guide2", "Hold out until the boss comes\nDefeat the boss to end the waves");
        StartItem = UIItem("StartItem", beforeUI);
        // Program calls Pointer.Click on this object right after loading MainScene, which invokes
        // every IPointerClickHandler among these components, so the battle starts without user
        // input.
        StartItem.AddComponent<ItemUIChick>();
        ItemUIFunction_StartGame start = StartItem.AddComponent<ItemUIFunction_StartGame>();
        start.BattleBeforeUIItem = beforeUI;
        start.BattleStartUItem = BattleUI;
        start.Guide1 = Guide1;
        start.Guide2 = Guide2;
        Host.SetField(start, "battlemusic", Music);

        PlaceItem = UIItem("PlaceItem", BattleUI);
        PlaceItem.AddComponent<ItemUI>();
        Host.SetField(PlaceItem.AddComponent<DragVideo>(), "soundManager", Sound);
        ItemUIFunction_Placed placed = PlaceItem.AddComponent<ItemUIFunction_Placed>();
        placed.PlacedGameObject = Team.unit;
        // The total of 3 equals the squad's unitnum, and the item places the same member template
        // the squad uses.
        placed.number_of_total = 3;
        // Here the item itself is the parent, so each count or cost text sits under its own UI
        // item.
        placed.number_text = Text(PlaceItem, "Count");
        SpendItem = UIItem("SpendItem", BattleUI);
        ItemUISpend_Drag spend = SpendItem.AddComponent<ItemUISpend_Drag>();
        spend.text_spend = Text(SpendItem, "Spend");
        // These two sprites are shared with the ally item below.
        spend.Lock_Icon = new Sprite { name = "lock" };
        spend.Really_Icon = new Sprite { name = "ready" };
        SpendItem.AddComponent<ItemUIFunction_Placed2>().PlacedGameObject = Team.unit;
        AllyMarker = new GameObject("AllyMarker");
        AllyItem = UIItem("AllyItem", BattleUI);
        ItemUISpend_Click click = AllyItem.AddComponent<ItemUISpend_Click>();
        click.text_spend = Text(AllyItem, "Spend");
        click.Lock_Icon = spend.Lock_Icon;
        click.Really_Icon = spend.Really_Icon;
        // AllyMarker is an empty object at the origin, handed to the ally-control item.
        AllyItem.AddComponent<ItemUIFunction_AllyControl>().ally = AllyMarker;
        ClearItem = UIItem("ClearItem", BattleUI);
        ClearItem.AddComponent<ItemUIChick>();
        Host.SetField(ClearItem.AddComponent<UIvideo>(), "soundManager", Sound);
        // Only PlaceItem is listed for the clear item to reset.
        ClearItem.AddComponent<ItemUIFunction_Clear>().resetlist = new List<GameObject> { PlaceItem };

        // Size 10 equals the main camera's orthographicSize set above.
        Lens = new GameObject("CM vcam").AddComponent<CinemachineVirtualCamera>();
        Lens.m_Lens.OrthographicSize = 10;
        CameraScrollWheel scroll = Camera.AddComponent<CameraScrollWheel>();
        scroll.archor = Archer;
        Host.SetField(scroll, "cinemachine", Lens);
        Cursor = new GameObject("Cursor");
        Cursor.AddComponent<MouseDebug>();
        ArcherLabel = UIItem("ArcherLabel", canvas);
        // The label is a UI item under the canvas whose SetLocation targets the archer's
        // transform.
        ArcherLabel.AddComponent<SetLocation>().Target = Archer.transform;
    }

    /// <summary>
    /// The new object keeps activeSelf true and is inactive only through its parent, so a copy
    /// placed outside Prefabs is active.
    /// </summary>
    static GameObject Prefab(string name)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = Prefabs.transform;
        return g;
    }

    static GameObject Place(string name, Vector3 position)
    {
        GameObject g = new GameObject(name);
        g.transform.position = position;
        return g;
    }

    /// <summary>
    /// Public, unlike the other helpers: gives an 80 × 80 RectTransform and an Image, parented
    /// under the given object.
    /// </summary>
    public static GameObject UIItem(string name, GameObject parent)
    {
        GameObject g = new GameObject(name);
        g.AddComponent<RectTransform>().sizeDelta = new Vector2(80, 80);
        g.AddComponent<Image>();
        g.transform.parent = parent.transform;
        return g;
    }

    /// <summary>
    /// The parameter accepts any parent: the battle texts go under the canvas, the counts and costs
    /// under their UI items.
    /// </summary>
    static TextMeshProUGUI Text(GameObject canvas, string name)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = canvas.transform;
        return g.AddComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// The guide is not parented to the canvas; GuideText receives its lines as a TextAsset built
    /// from the string, newline included.
    /// </summary>
    static GameObject Guide(string name, string lines)
    {
        GameObject g = new GameObject(name);
        g.AddComponent<TextMeshProUGUI>();
        g.AddComponent<GuideText>().textfile = new TextAsset(lines);
        return g;
    }

    /// <summary>Walks to its AIDestinationSetter's target, with a collider and a hit animation.</summary>
    static GameObject Walker(GameObject g, float speed)
    {
        g.AddComponent<AIPath>().maxSpeed = speed;
        g.AddComponent<AIDestinationSetter>();
        // Every walker gets a 0.5-radius collider, so in the host's physics two walkers on
        // different objects touch when their centres are within 1 unit.
        g.AddComponent<CircleCollider2D>().radius = 0.5f;
        g.AddComponent<Animator>();
        g.AddComponent<UnitAnimation>();
        return g;
    }

    static SlashControl Slash(GameObject g)
    {
        // A child named Slash with its own Animator; the caller stores the returned SlashControl.
        GameObject slash = new GameObject("Slash");
        slash.AddComponent<Animator>();
        slash.transform.parent = g.transform;
        return slash.AddComponent<SlashControl>();
    }

    static GameObject Melee(string name, int team, float health, float attack, float speed)
    {
        // Melee units are templates under Prefabs that all share attack_radius 1.2 and the scene's
        // soundManager, so Sound must be built first.
        GameObject g = Walker(Prefab(name), speed);
        BattleUnit unit = g.AddComponent<BattleUnit>();
        unit.teamnumber = team;
        unit.health = health;
        unit.attack = attack;
        unit.attack_radius = 1.2f;
        unit.aiPath = g.GetComponent<AIPath>();
        unit.unitAnimation = g.GetComponent<UnitAnimation>();
        unit.slash = Slash(g);
        Host.SetField(unit, "soundManager", Sound);
        return g;
    }

    static GameObject Boss()
    {
        // The boss template walks at 1.2 with 120 health, attack 3 and attack radius 4; no team
        // number is assigned here.
        GameObject g = Walker(Prefab("Boss"), 1.2f);
        BattleUnitBoss boss = g.AddComponent<BattleUnitBoss>();
        boss.health = 120;
        boss.attack = 3;
        boss.attack_radius = 4;
        boss.aiPath = g.GetComponent<AIPath>();
        boss.unitAnimation = g.GetComponent<UnitAnimation>();
        boss.slash = Slash(g);
        Host.SetField(boss, "soundManager", Sound);
        // BigSlash is a separate template under Prefabs, its 3-radius collider far wider than a
        // walker's 0.5.
        boss.BigSlash = Prefab("BigSlash");
        boss.BigSlash.AddComponent<Animator>();
        boss.BigSlash.AddComponent<CircleCollider2D>().radius = 3;
        Host.SetField(boss.BigSlash.AddComponent<BigSlash>(), "soundManager", Sound);
        return g;
    }
}
