/*
 * Tests of the defence battle, run against the scene that the example builds. Most tests call
 * Load(), or Load(false) to keep the battle from starting, and then advance simulated time with
 * Run or Host.Step. They then read state through MainScene and the battle manager. Positions such
 * as (30, 30) are far from the archer at the origin, so units placed there fight only each other.
 * Unit health values come from the prefabs: 30 for Ally, 8 for Monster0, 20 for Monster3 and 28
 * for Monster5.
 */
using System.Linq;
using Pathfinding;
using UnityEngine;
using Xunit;

/// <summary>The defence battle, in the scene the example builds.</summary>
public class BattleTests : World
{
    /// <summary>
    /// The battle manager of the loaded scene, which tracks money, waves, the battle clock and the
    /// on-screen texts.
    /// </summary>
    static BattleManagement Battle => MainScene.Battle;

    /// <summary>
    /// Clones a prefab that is kept under MainScene.Prefabs, so the clone's name ends in "(Clone)",
    /// which Count relies on.
    /// </summary>
    static GameObject Spawn(string prefab, Vector3 at) =>
        Object.Instantiate(MainScene.Prefabs.transform.Find(prefab).gameObject, at, Quaternion.identity);

    /// <summary>
    /// Counts live clones of a prefab by their "(Clone)" name, so the prefab object itself is never
    /// counted.
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name + "(Clone)");

    [Fact]
    public void StartItemBeginsTheBattle()
    {
        // Load starts the battle by default, so the start item has already been used by this
        // point.
        Load();
        Assert.True(Battle.Battle_start);
        Assert.False(MainScene.StartItem.activeInHierarchy);
        Assert.True(MainScene.BattleUI.activeSelf);
        Assert.False(MainScene.Guide1.activeSelf);
        Assert.True(MainScene.Guide2.activeSelf);
        Assert.True(MainScene.Music.isPlaying);
        // After 2.1 s the money has risen once by 100, and the first wave at 3 s is 0.9 s away.
        Run(2.1f);
        Assert.Equal(100, Battle.money);
        Assert.StartsWith("next wave:\n0.9", Battle.text_Battle_last.text);
        Assert.Equal("100", Battle.text_money.text);
        Assert.Equal("400", Battle.text_protectionhealth.text);
    }

    [Fact]
    public void TheExampleRunsToVictory()
    {
        // Runs the whole example with the argument "100" and expects exit code 0 and the victory
        // text at the end.
        Assert.Equal(0, Program.Main(new[] { "100" }));
        Assert.Equal("Boss Death,The Monster Wave End", Battle.text_Battle_last.text);
    }

    [Fact]
    public void WavesComeAtThreeSecondsThenEverySixAndWalkToTheArcher()
    {
        Load();
        while (Count("Monster0") == 0) Host.Step(Program.Frame);
        Assert.InRange(Time.time, 3, 3.05f);
        // Monsters are on team 4. Exactly one monster exists at this point.
        BattleUnit monster = Object.FindObjectsOfType<BattleUnit>().Single(u => u.teamnumber == 4);
        Assert.Equal(Battle.gameObject, monster.DeathReportTarget);
        Assert.Equal(MainScene.Archer.transform, monster.GetComponent<AIDestinationSetter>().target);
        // The monster was spawned exactly on one of the birthplaces.
        Assert.Contains(Battle.monsterbirthplace, p => p.transform.position == monster.transform.position);
        float distance = monster.transform.position.magnitude;
        Run(1);
        // Within one second the monster has moved more than one unit closer to the origin, where
        // the archer stands.
        Assert.True(monster.transform.position.magnitude < distance - 1);
        while (Count("Monster0") == 1) Host.Step(Program.Frame);
        // The second wave arrives 6 s after the first, at 9 s.
        Assert.InRange(Time.time, 9, 9.05f);
    }

    [Fact]
    public void EachTierSpawnsOnlyPastItsTime()
    {
        Load(false);
        // Setting maxSpeed to 0 on the prefabs keeps every spawned monster still, so none of them
        // dies before it is counted.
        foreach (GameObject prefab in Battle.monsterList) prefab.GetComponent<AIPath>().maxSpeed = 0;
        Battle.Start_Func_MonsterCome();
        // The battle clock is held below 5, so only tier 0 can spawn at first.
        Battle.Battle_last = 4.9f;
        // 34 s in half-second steps covers the waves at 3, 9, 15, 21, 27 and 33 s, which makes six
        // waves.
        Run(3 + 6 * 5 + 1, 0.5f);
        Assert.Equal(6, Count("Monster0"));
        Assert.Equal(6, Object.FindObjectsOfType<BattleUnit>().Count(u => u.teamnumber == 4));
        // Moving the clock past the later tiers' times lets Monster1 to Monster5 join the waves.
        Battle.Battle_last = 45;
        Run(6 * 40, 0.5f);
        Assert.All(Enumerable.Range(1, 5), i => Assert.True(Count("Monster" + i) > 0));
        // Each of the 40 later waves still adds exactly one Monster0.
        Assert.Equal(6 + 40, Count("Monster0"));
    }

    [Fact]
    public void BossComesOnceAfterSixtySeconds()
    {
        Load();
        // A clock past 60 turns the next wave, at 3 s, into the boss wave.
        Battle.Battle_last = 61;
        Run(3.1f);
        Assert.Equal("Boss Health:120", Battle.text_Battle_last.text);
        Assert.True(MainScene.BossAttack.activeSelf);
        AudioSource sound = MainScene.Sound.GetComponent<AudioSource>();
        Assert.Equal("warningaudio", sound.clip.name);
        Assert.True(sound.isPlaying);
        BattleUnitBoss boss = Object.FindObjectOfType<BattleUnitBoss>();
        // The ally is placed 3.5 units to the right of the boss, inside the range of the boss's
        // melee attack.
        BattleUnit ally = Spawn("Ally", boss.transform.position + new Vector3(3.5f, 0)).GetComponent<BattleUnit>();
        Run(1.1f);
        // One boss hit has landed within 1.1 s.
        Assert.Equal(30 - boss.attack, ally.health);
        Assert.True(boss.slash.GetComponent<Animator>().GetBool("Play"));
        Run(5);
        // After 5 more seconds, which span another wave time, there is still only one boss, and it
        // has cast one big slash that carries its team and its attack_slash value.
        Assert.Single(Object.FindObjectsOfType<BattleUnitBoss>());
        BigSlash slash = Assert.Single(Object.FindObjectsOfType<BigSlash>());
        Assert.Equal(4, slash.teamnumber);
        Assert.Equal(boss.attack_slash, slash.attack);
    }

    [Fact]
    public void BossDeathShowsVictoryAndStopsMoneyAndWaves()
    {
        Load();
        Battle.Battle_last = 61;
        Run(3.1f);
        // 1000 damage is far more than the boss's 120 health, so the boss dies.
        Object.FindObjectOfType<BattleUnitBoss>().Hitted(1000);
        Run(0.1f);
        Assert.Equal("Boss Death,The Monster Wave End", Battle.text_Battle_last.text);
        Assert.True(MainScene.EndPanel.activeSelf);
        Assert.False(MainScene.BossAttack.activeSelf);
        Assert.Equal("victory", MainScene.Music.clip.name);
        Assert.True(MainScene.Music.isPlaying);
        int money = Battle.money;
        float wave = Battle.WaveNext_time;
        // Four seconds would normally bring two money raises and a wave, so equal values show that
        // both have stopped.
        Run(4);
        Assert.Equal(money, Battle.money);
        Assert.Equal(wave, Battle.WaveNext_time);
        Assert.Equal("Boss Death,The Monster Wave End", Battle.text_Battle_last.text);
    }

    [Fact]
    public void EveryReportedDeathAddsTenMoneyOnce()
    {
        // Load(false) keeps the money timer off, so money changes only through death reports.
        Load(false);
        // The three units are of different kinds (a monster, the boss and the archer), and all of
        // them report to the battle manager.
        Unit[] units = { Spawn("Monster0", new Vector3(30, 30)).GetComponent<Unit>(), Spawn("Boss", new Vector3(-30, 30)).GetComponent<Unit>(), MainScene.Archer.GetComponent<Unit>() };
        foreach (Unit unit in units) unit.SetDeathReportTarget(Battle.gameObject);
        // One frame runs first so the spawned units can initialise before they are hit.
        Host.Step(Program.Frame);
        foreach (Unit unit in units)
        {
            unit.Hitted(1000);
            // The second lethal hit on a unit that is already dead must not report a second time.
            unit.Hitted(1000);
        }
        // Three deaths at 10 each make 30.
        Assert.Equal(30, Battle.money);
    }

    [Fact]
    public void MeleeUnitsHitOtherTeamsInRangeFaceTheirWayAndDie()
    {
        Load(false);
        BattleUnit ally = Spawn("Ally", new Vector3(30, 30)).GetComponent<BattleUnit>();
        BattleUnit monster = Spawn("Monster0", new Vector3(31, 30)).GetComponent<BattleUnit>();
        // The friend is on the ally's team, so it must never take damage from the ally.
        BattleUnit friend = Spawn("Ally", new Vector3(29, 30)).GetComponent<BattleUnit>();
        monster.SetDeathReportTarget(Battle.gameObject);
        // The monster walks slowly to the left, towards (20, 30), and stays in melee range of the
        // ally.
        monster.aiPath.maxSpeed = 0.05f;
        monster.aiPath.destination = new Vector3(20, 30);
        Run(1.1f);
        // Monster0 starts with 8 health and is down to 4 after 1.1 s.
        Assert.Equal(4, monster.health);
        // The monster has hit the ally once, for 1.
        Assert.Equal(30 - 1, ally.health);
        Assert.True(ally.slash.GetComponent<Animator>().GetBool("Play"));
        Assert.True(monster.GetComponent<Animator>().GetBool("Hitted"));
        Assert.Equal(-1, monster.transform.localScale.x);
        // One more second of fighting kills the monster, and its death report adds 10 money.
        Run(1);
        Assert.True(monster == null);
        Assert.Equal(10, Battle.money);
        Assert.Equal(30, friend.health);
    }

    [Fact]
    public void ArcherShootsEveryEnemyInRangeOrHitsOneDirectly()
    {
        Load(false);
        BattleUnit_Archor archer = MainScene.Archer.GetComponent<BattleUnit_Archor>();
        // The near monster is 5 units from the archer at the origin and the far one is 7, so only
        // the near one is in range.
        BattleUnit near = Spawn("Monster3", new Vector3(-5, 0)).GetComponent<BattleUnit>();
        BattleUnit far = Spawn("Monster3", new Vector3(0, 7)).GetComponent<BattleUnit>();
        near.aiPath.maxSpeed = far.aiPath.maxSpeed = 0;
        // The first shot fires just after 1 s and aims at where the target was when it fired.
        Run(1.02f);
        Shot shot = Assert.Single(Object.FindObjectsOfType<Shot>());
        Assert.Equal(near.transform.position, shot.destination);
        Assert.Equal(1, shot.teamnumber);
        Run(0.5f);
        Assert.Empty(Object.FindObjectsOfType<Shot>());
        // The shot has arrived and done 4 damage.
        Assert.Equal(20 - 4, near.health);
        // With attack-all off, the archer hits its one target directly, without creating a Shot.
        archer.if_attackall = false;
        Run(1);
        Assert.Empty(Object.FindObjectsOfType<Shot>());
        Assert.Equal(20 - 8, near.health);
        // The far monster is out of range and stays untouched in both modes.
        Assert.Equal(20, far.health);
    }

    [Fact]
    public void ShotPassesItsTeamHitsTheFirstEnemyAndLivesUntilTimeExit()
    {
        Load(false);
        // A same-team unit stands between the shot and the enemy: the shot must fly past it and
        // stop at the enemy.
        BattleUnit friend = Spawn("Ally", new Vector3(32, 30)).GetComponent<BattleUnit>();
        BattleUnit enemy = Spawn("Monster0", new Vector3(34, 30)).GetComponent<BattleUnit>();
        Shot shot = Spawn("Shot", new Vector3(30, 30)).GetComponent<Shot>();
        shot.SetTeam(1);
        shot.SetAttack(3);
        shot.SetDestination(new Vector3(40, 30));
        Run(0.5f);
        // The shot is destroyed on its first enemy hit, before it reaches its destination at x =
        // 40.
        Assert.True(shot == null);
        Assert.Equal(30, friend.health);
        Assert.Equal(8 - 3, enemy.health);
        Shot lost = Spawn("Shot", new Vector3(-30, 30)).GetComponent<Shot>();
        // Without a destination or target, this shot lives only until time_exit, which is 1 s
        // here.
        lost.time_exit = 1;
        Run(0.9f);
        Assert.True(lost != null);
        Run(0.2f);
        Assert.True(lost == null);
        Shot arriving = Spawn("Shot", new Vector3(-30, 30)).GetComponent<Shot>();
        // A shot that reaches its destination 1 unit away is removed within 0.2 s.
        arriving.SetDestination(new Vector3(-29, 30));
        Run(0.2f);
        Assert.True(arriving == null);
    }

    [Fact]
    public void BigSlashWarnsThenHurtsOtherTeamsUntilItGoes()
    {
        Load(false);
        BattleUnit ally = Spawn("Ally", new Vector3(31, 30)).GetComponent<BattleUnit>();
        BattleUnit monster = Spawn("Monster5", new Vector3(29, 30)).GetComponent<BattleUnit>();
        // An attack radius of 0 stops the ally and the monster from fighting each other, so only
        // the slash can change their health.
        monster.attack_radius = ally.attack_radius = 0;
        BigSlash slash = Spawn("BigSlash", new Vector3(30, 30)).GetComponent<BigSlash>();
        slash.SetTeam(4);
        // A small attack of 0.1 lets the test tell one slash hit from several.
        slash.SetAttack(0.1f);
        Animator animator = slash.GetComponent<Animator>();
        // The warning turns red some time between 3.9 s and 5.9 s.
        Run(3.9f);
        Assert.False(animator.GetBool("Red"));
        Run(2);
        Assert.True(animator.GetBool("Red"));
        Assert.False(animator.GetBool("Slash"));
        Assert.Equal(30, ally.health);
        // The slash lands between 5.9 s and 6.9 s and deals its damage once.
        Run(1);
        Assert.True(animator.GetBool("Slash"));
        Assert.Equal(30 - 0.1f, ally.health);
        Run(1.2f);
        Assert.True(slash == null);
        // After the slash object is gone, the ally has taken exactly one hit, and the team-4
        // monster was never hurt.
        Assert.Equal(30 - 0.1f, ally.health);
        Assert.Equal(28, monster.health);
    }

    [Fact]
    public void TeamFormsOnItsFlagAndEndsWithItsLastUnit()
    {
        Load(false);
        Team team = MainScene.Team;
        // The scene's team holds three units that stand evenly on a circle of radius 1.5 around
        // the team's centre.
        Assert.Equal(3, team.teamsunits.Count);
        Vector3 centre = team.transform.position;
        Assert.Equal(centre + new Vector3(1.5f, 0), team.teamsunits[0].transform.position);
        // The second unit stands 120° round the circle: (1.5·cos120°, 1.5·sin120°) = (-0.75,
        // 1.299).
        Assert.Equal(centre + new Vector3(-0.75f, 1.299f), team.teamsunits[1].transform.position, new Near());
        // Each unit walks towards the AllyPoint inside the flag that the team creates.
        Transform point = team.transform.Find("AllyFlag(Clone)").Find("AllyPoint");
        foreach (GameObject g in team.teamsunits)
        {
            Assert.Equal(1, g.GetComponent<Unit>().GetTeam());
            Assert.Equal(team.gameObject, g.GetComponent<BattleUnit>().DeathReportTarget);
            Assert.Equal(point, g.GetComponent<AIDestinationSetter>().target);
        }
        // Moving the flag carries its AllyPoint along, and every unit should gather on that point
        // within 4 s.
        point.parent.position = centre + new Vector3(5, 0);
        Run(4);
        Assert.All(team.teamsunits, g => Assert.True((g.transform.position - point.position).magnitude < 0.3f));
        // Killing every unit must remove the team and its flag within one frame.
        foreach (GameObject g in team.teamsunits) g.GetComponent<Unit>().Hitted(100);
        Host.Step(Program.Frame);
        Assert.True(team == null);
        Assert.True(point == null);
    }

    [Theory]
    [InlineData(1, 0f, 0f)]
    [InlineData(2, -0.75f, 0.75f)]
    public void SmallTeamsStandAtTheCentreOrSideBySide(int units, float firstX, float lastX)
    {
        Load(false);
        // A new team built in code reuses the scene team's unit and flag prefabs.
        Team team = new GameObject("Team").AddComponent<Team>();
        team.transform.position = new Vector3(20, 20);
        team.unit = MainScene.Team.unit;
        team.allyFlag = MainScene.Team.allyFlag;
        team.radius = 1.5f;
        team.unitnum = units;
        Host.Step(Program.Frame);
        Assert.Equal(units, team.teamsunits.Count);
        // One unit stands at the centre, and two units stand side by side at ±radius/2, which is
        // ±0.75.
        Assert.Equal(new Vector3(20 + firstX, 20), team.teamsunits[0].transform.position);
        Assert.Equal(new Vector3(20 + lastX, 20), team.teamsunits[units - 1].transform.position);
    }
}

/// <summary>
/// Vector comparer that counts vectors within 0.01 of each other as equal, for positions that come
/// from trigonometry or movement.
/// </summary>
class Near : System.Collections.Generic.IEqualityComparer<Vector3>
{
    public bool Equals(Vector3 a, Vector3 b) => (a - b).magnitude < 0.01f;
    /// <summary>
    /// Every vector hashes to 0, so vectors that count as equal always share a hash code.
    /// </summary>
    public int GetHashCode(Vector3 v) => 0;
}
