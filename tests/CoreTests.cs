/*
 * Tests of the timed removal done by AppearAnimation and of the battle's money timer, on objects
 * made in code without any scene.
 */
using UnityEngine;
using Xunit;

public class CoreTests : World
{
    [Fact]
    public void AppearAnimationRemovesItsObjectAtTimeExit()
    {
        AppearAnimation effect = Make<AppearAnimation>("appear");
        effect.time_exit = 1f;
        GameObject g = effect.gameObject;
        Run(0.9f);
        Assert.True(g != null);
        Run(0.2f);
        Assert.True(g == null);
        Assert.Throws<MissingReferenceException>(() => g.transform);
    }

    [Fact]
    public void MoneyRisesEveryTwoSecondsOnScaledTimeUntilCoroutinesStop()
    {
        BattleManagement battle = Make<BattleManagement>("battle");
        // Disabling the component leaves the money coroutine as the only thing running; 4.1 s
        // gives two raises of 100.
        battle.enabled = false;
        battle.Start_Func_AddMoney();
        Run(4.1f);
        Assert.Equal(200, battle.money);
        // A time scale of 0 freezes the coroutine, and StopAllCoroutines ends it.
        Time.timeScale = 0;
        Run(3f);
        Assert.Equal(200, battle.money);
        Time.timeScale = 1;
        battle.StopAllCoroutines();
        Run(3f);
        Assert.Equal(200, battle.money);
    }
}
