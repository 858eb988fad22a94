/*
 * Drives the level HUD, UIInputControl, through its button methods and Host frames, then checks
 * panels, time scale, game status, sounds, labels and what PlayerData pays. Each test builds its
 * level with Play.Start or Play.Enter, and some carry on across a restart or quit with
 * Play.Reopened, which waits out the loading scene. Waits are counted in frames at about 60 a
 * second, since 60 frames take the level clock from 01:30 to 01:29. Play.Until bounds each wait,
 * so a test fails instead of hanging. Money checks rest on a starting balance of 1000, which the
 * pay labels and balances below add up to.
 */
using UnityEngine;
using Xunit;

public class HudTests
{
    static GameControl.enGameStatus Status { get { return GameControl.getInstance.GameStatus; } }

    static bool Over() { return Status == GameControl.enGameStatus.gameover; }

    /// <summary>
    /// Kills the player and waits up to 300 frames for the game-over panel, and the calling test
    /// fails if it never opens.
    /// </summary>
    static void Lose(UIInputControl ui)
    {
        ui.Dead();
        Assert.True(Play.Until(() => ui.m_GameOverPanel.activeSelf, 300));
    }

    [Fact]
    public void PauseKeepsThePanelsAndTimeScaleAndResumeRestoresThem()
    {
        UIInputControl ui = Play.Start();
        ui.openAim_Item();
        ui.slow_Item();
        ui.pause_Item();
        // Pause sets the time scale to 0 even with slow time on, and it hides the play panels
        // behind the resume panel.
        Assert.Equal(GameControl.enGameStatus.pause, Status);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(ui.m_ResumePanel.activeSelf);
        Assert.False(ui.m_PlayerPanel.activeSelf || ui.m_AimPanel.activeSelf || ui.m_guide.activeSelf);

        // Bombs added while paused must show once play resumes, so the label is checked against
        // the count after the add.
        PlayerData.Instance.addBombNum(2);
        ui.resume_Item();
        // Resume brings back the slowed 0.3, not 1, along with the aim and guide panels that were
        // open.
        Assert.Equal(0.3f, Time.timeScale);
        Assert.True(ui.m_AimPanel.activeSelf && ui.m_PlayerPanel.activeSelf && ui.m_guide.activeSelf);
        Assert.False(ui.m_ResumePanel.activeSelf || ui.m_AimAlsoPanel.activeSelf);
        Assert.Equal("3", Play.P.m_BombNumLabel.text);
    }

    [Fact]
    public void AKillMapWinShowsTheKillPanelAndPaysTheLevel()
    {
        UIInputControl ui = Play.Start(MapType.KillMap);
        // Each of the four shots is a press, a release and one frame, and the win must then come
        // within 600 frames.
        for (int i = 0; i < 4; i++) Play.Shoot(ui);
        Assert.True(Play.Until(Over, 600));
        KillTaskGameOverControl panel = ui.m_KillGameOverPanel.GetComponent<KillTaskGameOverControl>();
        Assert.True(ui.m_KillGameOverPanel.activeSelf && panel.m_winObj.activeSelf);
        Assert.False(ui.m_GameOverPanel.activeSelf || panel.m_loseObj.activeSelf);
        // The balance is the 1000 start plus the 100 shown on the panel.
        Assert.Equal("100", panel.m_moneyLabel.text);
        Assert.Equal(1100UL, PlayerData.Instance.Money);
        Assert.Equal(3, PlayerData.Instance.getKillTaskTotal());
        Assert.True(TSingleton<CollectData>.Instance.m_collect.m_isOver && TSingleton<CollectData>.Instance.m_collect.m_isWin);
        // A win stops the level music.
        Assert.False(ui.m_Music_Source.isPlaying);
    }

    // A loss with sound on (audioMusic 0) plays a fail clip and shows the panel 1.5 s later; with sound off at once.
    [Fact]
    public void ALossWithSoundOnShowsThePanelOneAndAHalfSecondsAfterTheFailClip()
    {
        UIInputControl ui = Play.Start();
        GameOverControl panel = ui.m_GameOverPanel.GetComponent<GameOverControl>();
        ui.Dead();
        // The fail clip has sounded within 61 frames of the death.
        Play.Frames(61);
        Assert.Contains(Host.Played, c => c.StartsWith("fail_"));
        // The panel is still closed 146 frames after the death and open by frame 156, which
        // brackets the 1.5 s wait after the clip.
        Play.Frames(85);
        Assert.False(ui.m_GameOverPanel.activeSelf);
        Play.Frames(10);
        Assert.True(ui.m_GameOverPanel.activeSelf && panel.m_loseObj.activeSelf);
        Assert.False(panel.m_winObj.activeSelf);
        // This loss pays 20, so the balance goes from 1000 to 1020.
        Assert.Equal("20", panel.m_moneyLabel.text);
        Assert.Equal(1020UL, PlayerData.Instance.Money);

        // The before action runs ahead of Scenes.Register, so the level starts with sound off; the
        // panel then opens within 61 frames and no fail clip plays.
        ui = Play.Start(before: () => PlayerPrefs.SetInt("audioMusic", 1));
        ui.Dead();
        Play.Frames(61);
        Assert.True(ui.m_GameOverPanel.activeSelf);
        Assert.DoesNotContain(Host.Played, c => c.StartsWith("fail_"));
    }

    [Fact]
    public void RestartPaysTheEntryAgainAndReloadsAndQuitGoesToTheMenu()
    {
        UIInputControl ui = Play.Start();
        // Entering left 8 energy, and restart_Item takes another entry's cost of 2 at once, before
        // the loading screen.
        Assert.Equal(8, PlayerData.Instance.EnergyNum);
        ui.restart_Item();
        Assert.Equal(6, PlayerData.Instance.EnergyNum);
        ui = Play.Reopened();
        ui.Start_Item();
        ui.slow_Item();                                    // its real-time 5 s run out during the pause
        ui.pause_Item();
        // The pause lasts 400 frames, well past 5 s, and quit_Item must still put the time scale
        // back to 1.
        Play.Frames(400);
        ui.quit_Item();
        Assert.Equal(1f, Time.timeScale);
        Play.Reopened("SwitchUIScene");
        // Quitting neither takes energy nor gives any back.
        Assert.Equal(6, PlayerData.Instance.EnergyNum);
    }

    [Fact]
    public void ARestartWithoutEnergyShowsThePromptAndLoadsNothing()
    {
        UIInputControl ui = Play.Start();
        PlayerData.Instance.EnergyNum = 1;
        // With only 1 energy the restart is refused: the energy prompt is instantiated under the
        // UI root, the scene stays Scene_Main and the energy is left as it was.
        ui.restart_Item();
        Play.Frames(10);
        Assert.True(Scenes.UIRoot.transform.Find("EnergyTishi(Clone)").gameObject.activeSelf);
        Assert.Equal("Scene_Main", Application.loadedLevelName);
        Assert.Equal(1, PlayerData.Instance.EnergyNum);
    }

    [Fact]
    public void AfterTwoLostLevelsFromRegion2TheGoodsAlertComesFirstAndItsCloseRestarts()
    {
        // The before action puts the player in region 2 ahead of the entry, so a region-2 snip
        // level can be entered.
        UIInputControl ui = Play.Start(MapType.SnipMap, 2, 1, () => PlayerData.Instance.MapRegion = 2);
        Lose(ui);
        ui.restart_Item();
        ui = Play.Reopened();
        ui.Start_Item();
        Lose(ui);

        // This is the restart after two losses in a row: it shows alert entry 1 of the goods
        // alert, not entry 0, instead of loading, and it closes the game-over panel.
        ui.restart_Item();
        Assert.Equal(1, PlayerData.Instance.EnergyNum);
        Assert.False(ui.m_GameOverPanel.activeSelf);
        HaiqingTishi alert = Play.Find<HaiqingTishi>();
        Assert.True(alert.m_alerts[1].activeSelf);
        Assert.False(alert.m_alerts[0].activeSelf);
        // Nothing has loaded five frames later, so the alert holds back the restart.
        Play.Frames(5);
        Assert.Equal("Scene_Main", Application.loadedLevelName);

        // Closing the alert starts the pending load, and one frame later the loading scene runs
        // with Scene_Main as its target.
        alert.continue_Item();
        Host.Frame();
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal("Scene_Main", g_LoadName._LoadName);
    }

    // Money map 1 is timed from the enemies' alert (type 2); they fire back until the time is out.
    [Fact]
    public void WhenATimedLevelRunsOutTheDeadPanelFadesIntoTheLossAndItsPay()
    {
        UIInputControl ui = Play.Start(MapType.MoneyMap);
        GameOverControl panel = ui.m_GameOverPanel.GetComponent<GameOverControl>();
        // No shot has alerted the enemies yet, so the clock still shows the full 01:00 after 150
        // frames.
        Play.Frames(150);
        Assert.Equal("01:00", ui.m_TimePanel.m_timeLabel.text);
        Assert.Equal(0, ui.UICamera.transform.childCount);
        // The shot alerts the enemies, and up to 3700 frames, just over the minute, are allowed
        // for the dead panel to appear.
        Play.Shoot(ui);
        Assert.True(Play.Until(() => ui.m_DeadPanelObj.activeSelf, 3700));
        // The UI camera, which had no children before the shot, must now hold between 1 and 60.
        Assert.InRange(ui.UICamera.transform.childCount, 1, 60);
        Assert.False(ui.m_PlayerPanel.activeSelf || ui.m_AimAlsoPanel.activeSelf);
        Assert.Contains("music_dead", Host.Played);
        // The dead texture's alpha is sampled over 70 frames and must peak at 0.65 or more while
        // staying under 0.7.
        float max = 0;
        for (int i = 0; i < 70; i++)
        {
            Host.Frame();
            max = Mathf.Max(max, ui.m_DeadTexturePanel.alpha);
        }
        Assert.InRange(max, 0.65f, 0.6999f);
        Assert.True(Over());
        Assert.True(Play.Until(() => ui.m_GameOverPanel.activeSelf, 100));
        Assert.True(panel.m_loseObj.activeSelf);
        // This map's loss pays 60 on top of the 1000 start.
        Assert.Equal(1060UL, PlayerData.Instance.Money);
    }

    // Type 1 counts the level's own time from the start button, alerted or not.
    [Fact]
    public void AType1LevelIsLostWhenItsOwnTimeFromTheStartRunsOut()
    {
        UIInputControl ui = Play.Start(MapType.KillMap);
        Play.Frames(60);
        // A type-1 clock counts down from 01:30 as soon as play starts, with no shot fired.
        Assert.Equal("01:29", ui.m_TimePanel.m_timeLabel.text);
        // m_gameType 2 marks the time-out, which comes when Time.time is between 90 and 90.1 s,
        // matching the 01:30 clock.
        Assert.True(Play.Until(() => GameDataControl.getInstance.m_gameType == 2, 5500));
        Assert.InRange(Time.time, 90f, 90.1f);
        Assert.True(ui.m_DeadPanelObj.activeSelf);
    }

    [Fact]
    public void HoldingAMoveButtonSlidesThePlayerBetweenTheMovePoints()
    {
        UIInputControl ui = Play.Start();
        UIEventListener left = UIEventListener.Get(ui.m_Left_Btn);
        UIEventListener right = UIEventListener.Get(ui.m_Right_Btn);
        // onPress is called directly with the button object and a pressed flag, as a touch would
        // call it.
        left.onPress(ui.m_Left_Btn, true);
        Play.Frames(20);
        left.onPress(ui.m_Left_Btn, false);
        Play.Frames(10);
        // The position is read ten frames after the release, and by then it must be -1.2.
        Assert.Equal(-1.2f, Play.P.transform.position.x, 2);
        right.onPress(ui.m_Right_Btn, true);
        Play.Frames(120);
        right.onPress(ui.m_Right_Btn, false);
        // Holding right for 120 frames carries the player past the start to about x 3.
        Assert.InRange(Play.P.transform.position.x, 2.9f, 3.1f);
    }

    [Fact]
    public void HudMarksShowAndHide()
    {
        UIInputControl ui = Play.Start();
        // teachMove reads false until a drag has been made.
        Assert.False(ui.teachMove());
        ui.KillTypeShow(1);
        ui.setPropEffect(true, 2);
        ui.setLoadTime(1);
        Assert.True(ui.m_killTypeShow.m_typeObjs[1].activeSelf && ui.m_PropEffect.m_effects[2].activeSelf && ui.m_gunLoad.gameObject.activeSelf);
        Assert.False(ui.m_TimePanel.gameObject.activeSelf);

        // A 220-pixel drag to the right sets it.
        Program.Drag(new Vector2(480, 320), new Vector2(700, 320));
        Assert.True(ui.teachMove());
        // The kill-type mark and the gun-load bar hide by themselves within 80 frames, while the
        // prop effect stays until it is turned off.
        Play.Frames(80);
        Assert.False(ui.m_killTypeShow.m_typeObjs[1].activeSelf || ui.m_gunLoad.gameObject.activeSelf);
        ui.setPropEffect(false, 2);
        Assert.False(ui.m_PropEffect.m_effects[2].activeSelf);
    }

    // Every message pauses; only type 1 resumes on close.
    [Fact]
    public void AMessagePausesAndOnlyType1ResumesOnClose()
    {
        UIInputControl ui = Play.Start();
        ui.ShowMessage("测试");
        // ShowMessage pauses at once and uses button set 1 by default.
        ShowMessage msg = Play.Find<ShowMessage>();
        Assert.Equal(GameControl.enGameStatus.pause, Status);
        Assert.Equal("测试", msg.m_label.text);
        Assert.True(msg.m_buttons[1].activeSelf);
        Assert.False(msg.m_buttons[4].activeSelf);
        msg.close_Item();
        Assert.False(msg.gameObject.activeSelf);
        Assert.Equal(GameControl.enGameStatus.play, Status);

        // A type-4 message shows button set 4, and closing it leaves the game paused.
        ui.ShowMessage(StringManage.str_alert_lowDailyEnter, 4);
        Assert.True(msg.m_buttons[4].activeSelf);
        msg.close_Item();
        Assert.Equal(GameControl.enGameStatus.pause, Status);
    }
}
