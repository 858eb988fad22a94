/*
 * Opens the loading scene with a target name and checks its background, tip text, progress bar,
 * dots and the PlayerPrefs it keeps, stepping it with Host frames of 0.1 s. Open sets
 * g_LoadName._LoadName before the load, lets one frame bring the scene in and a second run its
 * first update.
 */
using UnityEngine;
using Xunit;

public class LoadingTests
{
    static Loading Open(string next)
    {
        g_LoadName._LoadName = next;
        Application.LoadLevel("LoadingScene");
        Host.Frame(0.1f);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Host.Frame(0.1f);
        return Play.Find<Loading>();
    }

    [Fact]
    public void LoadingShowsBackgroundTipBarAndDotsThenOpensTheNamedScene()
    {
        TestSupport.NewPlayer();
        Scenes.Register();
        Assert.True(Scenes.Enter(MapType.MainMap, 1, 1));
        // _unit picks the background, so 2 gives loading_bg_2.
        PlayerPrefs.SetInt("_unit", 2);
        Loading loading = Open("Scene_Main");

        Assert.Equal("loading_bg_2", loading.m_BackGround.mainTexture.name);
        Assert.Equal(loading.m_LoadingLabel[0], loading.m_firstLoadWrite.text);
        Assert.Equal(1, PlayerPrefs.GetInt("_isFirst"));
        // The bar grows 0.008 for each 0.1 s frame, and the dots grow by one each frame.
        Assert.Equal(0.008f, loading.m_loading.localScale.x, 4);
        Assert.Equal(".", loading.m_dot.text);
        Host.Frame(0.1f);
        Assert.Equal(0.016f, loading.m_loading.localScale.x, 4);
        Assert.Equal("..", loading.m_dot.text);
        // The load lasts about two seconds of real time.
        Assert.False(Play.Until(() => Application.loadedLevelName == "Scene_Main", 100));
        Assert.True(Play.Until(() => Application.loadedLevelName == "Scene_Main", 20));
    }

    // After the first two loads the tips cycle from 1 on; the background index is clamped.
    [Fact]
    public void LaterLoadsCycleTheTipsFromOneAndClampTheBackground()
    {
        TestSupport.NewPlayer();
        Scenes.Register();
        // _unit 9 is past the last background and is clamped to 3, and with _isFirst at 2 the tip
        // comes from _LoadingAtt, here 3.
        PlayerPrefs.SetInt("_unit", 9);
        PlayerPrefs.SetInt("_isFirst", 2);
        PlayerPrefs.SetInt("_LoadingAtt", 3);
        Loading loading = Open("SwitchUIScene");
        Assert.Equal("loading_bg_3", loading.m_BackGround.mainTexture.name);
        Assert.Equal(loading.m_LoadingLabel[3], loading.m_firstLoadWrite.text);

        Play.Until(() => Application.loadedLevelName == "SwitchUIScene", 130);
        // The next load shows tip 1 and stores 2, so the index wraps to 1 after tip 3 and the
        // stored value names the tip to come.
        loading = Open("SwitchUIScene");
        Assert.Equal(loading.m_LoadingLabel[1], loading.m_firstLoadWrite.text);
        Assert.Equal(2, PlayerPrefs.GetInt("_LoadingAtt"));
    }
}
