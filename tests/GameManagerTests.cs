// One test a job of JOBS.md, through GameManager as the scene builder joins it, then the rules they rest on.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time, as set by the assembly attribute, because the object list, the clock,
/// PlayerPrefs and every singleton are static and shared between tests.
/// </summary>
public class GameManagerTests
{
    // Starts the scene from a save that holds only the given values.
    static GameManager Begin(params (string key, int value)[] saved)
    {
        Scene.Build();
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved)
        {
            EncryptedPlayerPrefs.SetInt(key, value);
        }
        Scene.Build();
        return GameManager.instance;
    }

    static int Saved(string key)
    {
        return EncryptedPlayerPrefs.GetInt(key);
    }

    [Fact]
    public void StartNewSave()
    {
        GameManager gm = Begin();
        Assert.False(gm.screenPanel.activeSelf || gm.screenPanelAdView.activeSelf || gm.screenPanelReView.activeSelf);
        // A fresh save is expected to turn the free camera on while storing CamFreeMode as 0.
        Assert.True(gm.freecam && EncryptedPlayerPrefs.HasKey("CamFreeMode") && Saved("CamFreeMode") == 0);
        Assert.Equal((1, 1, 1), (Saved("Stage"), Saved("BestStage"), Saved("Lv")));
        Assert.Equal((1, 1, 0, 1), (gm.currentStage, gm.currentRound, gm.currentKillCount, gm.currentlevel));
        Assert.Equal("0/50", gm.currentEXPLabel.text);
        Assert.Equal(750, gm.CoinSend);

        // Times count from the build, since the clock is never reset: at 1.4 s the fade is full
        // and round 1 is shown, by 1.6 s the fade is 0, and at 3.1 s the label reads Time 3.
        Scene.Wait(1.4f);
        Assert.Equal(1f, gm.m_Fade.alpha);
        Assert.Equal("Round 1", gm.currentRoundLabel.text);
        Assert.NotNull(gm.uPlayer);
        Scene.Wait(0.2f);
        Assert.Equal(0f, gm.m_Fade.alpha);
        Scene.Wait(1.5f);
        Assert.Equal("Time 3", gm.timeLabel.text);

        // Awake is invoked by hand because AddComponent does not run it here. The second manager
        // is expected to destroy itself, which makes it compare equal to null, and to leave the
        // first one as instance.
        GameManager second = new GameObject("GameManager").AddComponent<GameManager>();
        typeof(GameManager).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(second, null);
        Assert.True(second == null);
        Assert.Same(gm, GameManager.instance);
    }

    [Fact]
    public void StartLoadsSavedProgress()
    {
        GameManager gm = Begin(("CamFreeMode", 1), ("Stage", 4), ("CurStage", 4), ("CurKill", 2), ("CurRound", 2),
            ("Lv", 3), ("EXP", 100), ("TotalDie", 2), ("TotalKill", 30), ("BestStage", 4));
        Assert.False(gm.freecam);
        Assert.Equal((4, 4, 2, 2, 3), (gm.StageCount, gm.currentStage, gm.currentKillCount, gm.currentRound, gm.currentlevel));
        Assert.Equal((2, 30, 4), (gm.currentDie, gm.totalKillCount, gm.BestStage));
        // At level 3 the need is 450, so EXP 100 shows as 100/450 and fills the bar to 100/450.
        Assert.Equal("100/450", gm.currentEXPLabel.text);
        Assert.Equal(100f / 450f, gm.EXPBar.value);
        Assert.Equal(1500, gm.CoinSend);
        Assert.False(gm.completed);
    }

    [Fact]
    public void StartCompletesALevelWhoseLoadedKillsReachTheMission()
    {
        // CurStage 0 is expected to become stage 1. The loaded 5 kills already meet the mission's
        // 5 set in Scene.Build, so round 2 moves to 3, the mission's last round, and the level is
        // complete.
        GameManager gm = Begin(("CurStage", 0), ("CurKill", 5), ("CurRound", 2));
        Assert.Equal(1, gm.currentStage);
        Assert.Equal(3, gm.currentRound);
        Assert.True(gm.completed);
    }

    [Fact]
    public void LabelsShowPlainAndCommaNumbers()
    {
        GameManager gm = Begin(("Gold", 12345), ("SoulGem", 1000), ("TotalKill", 2500), ("PlusElement1", 4));
        gm.checkLabels();
        Assert.Equal("12345", gm.goldLabel.text);
        Assert.Equal("Lv. [39b4ff][B]1", gm.currentLvLabel.text);
        Assert.Equal("Kill 0 / 5", gm.currentkillCountLabel.text);
        Assert.Contains("Total Kills [48f248]2500", gm.totalkillCountLabel.text);
        Assert.StartsWith("[f6a855][b]Type[/b]", gm.currentType.text);
        Assert.Contains("Fire [48f248]4", gm.currentElement.text);

        gm.checkLabelsInfo();
        Assert.Equal(("12,345", "1,000", "0"), (gm.goldLabel.text, gm.soulgemLabel.text, gm.syngemLabel.text));
    }

    [Fact]
    public void LocalizationGivesTheKeyItselfWhereTheTableLacksIt()
    {
        Begin();
        Assert.Equal("Level Up!", LocalizationManager.instance.G("t17"));
        Assert.Equal("no such key", LocalizationManager.instance.G("no such key"));
    }

    [Fact]
    public void PlayerHudReloadsTheSavedStats()
    {
        GameManager gm = Begin(("Stat0Lv", 2), ("Stat0LvM", 1), ("Stat1Lv", 5), ("Stat1LvM", 5));
        // Attack is 10 + 2 + 1 = 13 and health is 100 + 5 + 5 = 110, summed as in
        // CharacterAttribute.getStats.
        Assert.Equal(("13", "110/110"), (gm.pAttLabel.text, gm.ptHpLabel.text));
        Scene.Wait(1f);
        // With Stat0Lv raised to 7, attack becomes 10 + 7 + 1 = 18.
        EncryptedPlayerPrefs.SetInt("Stat0Lv", 7);
        gm.ReLoadPlayerStat();
        Assert.Equal("18", gm.pAttLabel.text);
        // A negative health value is expected to show as 0, not -5.
        gm.checkHp(-5);
        Assert.Equal("0/110", gm.ptHpLabel.text);
    }

    [Fact]
    public void ExpPastTheNeedRaisesTheLevel()
    {
        GameManager gm = Begin();
        Scene.Wait(1f);
        // Reaching exactly level 1's need of 50 does not level up. Ten more gives 60, so level 2
        // starts with 10 left over against a need of 200, which is 10/200 = 0.05 on the bar.
        gm.UpdateEXP(50);
        Assert.Equal((1, "50/50"), (gm.currentlevel, gm.currentEXPLabel.text));

        gm.UpdateEXP(10);
        Assert.Equal((2, 10, "10/200", 0.05f), (gm.currentlevel, gm.EXP, gm.currentEXPLabel.text, gm.EXPBar.value));
        Assert.Equal((2, 10), (Saved("Lv"), Saved("EXP")));
        // Pool index 6, LevelUpEffect, is expected active at the player's position, with exactly
        // one floating text under messagePos.
        GameObject effect = Pool.instance.objects[6];
        Assert.True(effect.activeSelf);
        Assert.Equal(gm.uPlayer.transform.position, effect.transform.position);
        UILabel text = Object.FindObjectsOfType<UILabel>().Single(l => l.transform.parent == UIManager.Instance.messagePos.transform);
        Assert.Equal(("[A3F400]Level Up!", 50), (text.text, text.fontSize));
    }

    [Fact]
    public void CurrenciesAddToTheSavedAmount()
    {
        GameManager gm = Begin(("Gold", 500), ("EquipSlot1", 42));
        // Gold 500 + 1500 = 2000 is saved and shown with a comma, and both the sprite's scale
        // tween and the label's color tween play forward.
        gm.SavePlusNums("Gold", 1500);
        Assert.Equal((2000, "2,000"), (Saved("Gold"), gm.goldLabel.text));
        Assert.True(gm.uigoldSprite.GetComponent<TweenScale>().playedForward && gm.goldLabel.GetComponent<TweenColor>().playedForward);

        gm.SavePlusNums("SoulGem", 3);
        Assert.Equal("3", gm.soulgemLabel.text);

        // Slot 0 is dirtied by hand to show that a SynGem gain reloads the equip slots: slot 0 is
        // cleared, and slot 1 shows its saved 42.
        InfoController.instance.equipSlots[0].text = "old";
        gm.SavePlusNums("SynGem", 1500);
        Assert.Equal("1,500", gm.syngemLabel.text);
        Assert.Equal(("", "42"), (InfoController.instance.equipSlots[0].text, InfoController.instance.equipSlots[1].text));
    }

    [Fact]
    public void KillsAdvanceTheRoundAndCompleteTheLevel()
    {
        GameManager gm = Begin();
        // The mission is 5 kills over 3 rounds. Four kills stay in round 1, the fifth clears the
        // count and moves to round 2 with TotalKill 5, and five more complete the level.
        for (int i = 0; i < 4; i++)
        {
            gm.SavePlusNums("CurKill", 1);
        }
        Assert.Equal((1, 4), (gm.currentRound, Saved("CurKill")));

        gm.SavePlusNums("CurKill", 1);
        Assert.Equal((2, 0, 0, 5), (gm.currentRound, gm.currentKillCount, Saved("CurKill"), Saved("TotalKill")));
        Assert.Equal(2, Saved("CurRound"));
        Assert.Equal("Round 2", gm.currentRoundLabel.text);
        Assert.False(gm.completed);

        for (int i = 0; i < 5; i++)
        {
            gm.SavePlusNums("CurKill", 1);
        }
        Assert.True(gm.completed);
    }

    [Fact]
    public void CompletedLevelFadesOutAndLoadsTheNextStage()
    {
        // From stage 2, round 3, the fade is full 2.6 s after CompleteLevel while the old scene
        // still stands. Within one more second AutoMove is rebuilt, gm is destroyed, stages 3 are
        // saved and the round goes back to 1.
        GameManager gm = Begin(("Stage", 2), ("CurStage", 2), ("BestStage", 2), ("CurRound", 3));
        gm.CompleteLevel();
        Scene.Wait(2.6f);
        Assert.Equal(1f, gm.m_Fade.alpha);
        Assert.Same(gm, GameManager.instance);

        Scene.Wait(1f);
        Assert.True(gm == null);
        Assert.Equal((3, 3, 3, 1), (Saved("Stage"), Saved("BestStage"), Saved("CurStage"), Saved("CurRound")));
        Assert.Equal((3, 1), (GameManager.instance.currentStage, GameManager.instance.currentRound));
    }

    [Fact]
    public void DeadPlayerGoesBackAStage()
    {
        // Dying on stage 3 is expected to save CurStage 2, count a second death, clear the kills
        // and keep Stage and BestStage at 3. The requested load stays pending because nothing here
        // calls Scene.Load.
        GameManager gm = Begin(("Stage", 3), ("CurStage", 3), ("BestStage", 3), ("CurKill", 2), ("TotalDie", 1));
        gm.playerDead = true;
        gm.goContinue();
        Assert.Equal("AutoMove", SceneManager.requested);
        Assert.Equal((2, 2, 0, 3, 3), (Saved("CurStage"), Saved("TotalDie"), Saved("CurKill"), Saved("Stage"), Saved("BestStage")));
    }

    [Fact]
    public void PanelsShowAndHide()
    {
        GameManager gm = Begin(("Lv", 4));
        gm.ShowScreen(true);
        gm.ShowScreenAdView(true);
        gm.ShowScreenAdCoinView(false);
        gm.ShowScreenReView(true);
        Assert.True(gm.screenPanel.activeSelf && gm.screenPanelAdView.activeSelf && gm.screenPanelReView.activeSelf);
        Assert.False(gm.screenPanelAdCoinView.activeSelf);
        // With Lv 4, the rebirth panel shows 12 soul gems.
        Assert.Equal("X 12", gm.soulgemLabelRebirth.text);
    }

    [Fact]
    public void RebirthKeepsMarksAndRecordsAndErasesTheRest()
    {
        // Rebirth keeps the marks (LvM) and the record counts. SoulGem 10 gains the 12 that Lv 4
        // shows on the rebirth panel, giving 22. Gold goes to 0, and plain stat levels, CurStage
        // and Lv are erased.
        GameManager gm = Begin(("Stat0LvM", 2), ("Stat2LvM", 5), ("Stat0Lv", 9), ("SoulGem", 10), ("Lv", 4), ("Gold", 300),
            ("TotalKill", 40), ("SellNum", 1), ("SynNum", 2), ("LabNum", 3), ("GeneticNum", 4), ("TotalDie", 5), ("BestStage", 6), ("CurStage", 6));
        gm.SaveDataM();
        Assert.Equal((2, 0, 5), (Saved("Stat0LvM"), Saved("Stat1LvM"), Saved("Stat2LvM")));
        Assert.Equal((22, 0), (Saved("SoulGem"), Saved("Gold")));
        Assert.Equal((40, 1, 2, 3, 4, 5, 6), (Saved("TotalKill"), Saved("SellNum"), Saved("SynNum"), Saved("LabNum"), Saved("GeneticNum"), Saved("TotalDie"), Saved("BestStage")));
        Assert.False(EncryptedPlayerPrefs.HasKey("Stat0Lv") || EncryptedPlayerPrefs.HasKey("CurStage") || EncryptedPlayerPrefs.HasKey("Lv"));
        Assert.Equal("AutoMove", SceneManager.requested);
    }

    [Fact]
    public void StatPanelShowsLevelsAndMarks()
    {
        GameManager gm = Begin(("Stat1Lv", 3), ("Stat1LvM", 2));
        // HP is item 1 of Attack, HP and Speed, so its line is label 1.
        gm.reRoadStatPannel();
        Assert.Equal("HP Lv 3 (+2)", gm.pannel_StatUp.statLabels[1].text);
    }

    [Fact]
    public void MainMenuIsNotPartOfThisProject()
    {
        // goMain_manu asks for build index 0, stored as "0". That is not AutoMove, so Load returns
        // false after emptying the scene.
        Begin().goMain_manu();
        Assert.Equal("0", SceneManager.requested);
        Assert.False(Scene.Load());
    }

    [Fact]
    public void EraseTheSave()
    {
        Begin().PPdeleteAll();
        Assert.False(EncryptedPlayerPrefs.HasKey("Lv"));
    }

    [Fact]
    public void SmallPublicCalls()
    {
        // Each check copies the saved amount into its count, and CurStage 3 is expected to give
        // CoinSend 1250.
        GameManager gm = Begin(("CurStage", 3), ("Gold", 77), ("SoulGem", 8), ("SynGem", 9));
        Assert.Equal("1,234", gm.GetThousandCommaText(1234));
        gm.checkGold();
        gm.checkSoulGem();
        gm.checkSynGem();
        gm.checkAdCoinNum();
        Assert.Equal((77, 8, 9, 1250), (gm.GoldCount, gm.SoulGemCount, gm.SynGemCount, gm.CoinSend));
    }
}
