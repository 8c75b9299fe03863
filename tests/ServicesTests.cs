/*
 * Each test starts a fresh game through StartTests, then drives it with Host.Player script lines
 * (tap, wait, key, phone) or direct SendMessage calls, and checks the game's static state: audio
 * sources, localised text, dialogs, the saved player and the server managers. Effect muting is
 * static on AudioManager and is set before playing. Most tests also check that EngineLoop recorded
 * no errors.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using VeldaRel.ArmourWarrior.UI;
using Xunit;

/// <summary>Sound, localised text, back key, the phone-side calls, analytics, server config and cloud save.</summary>
public class ServicesTests
{
    [Fact]
    public void J6_PlayByTableIdPlaysMusicAndMutedEffects()
    {
        StartTests.StartGame();
        // The click's clip as the art holds it: one second long (a blank clip of length 0 would hide its source at once).
        AudioClip click = new AudioClip();
        // AudioClip gets its length only through its private field, so reflection writes it.
        typeof(AudioClip).GetField("m_length", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(click, 1f);
        // The clip is registered under the resource path that sound id 3 loads.
        EngineLoop.SetAsset("UI/Sound/ui_click", click);

        // Muting comes first, so the effect started by Play(3) is expected to be created muted.
        AudioManager.effectMute = true;
        AudioManager.Play(300);
        AudioManager.Play(3);

        AudioSource[] sources = Object.FindObjectsOfType<AudioSource>();
        // Single throws if more than one source loops, so this also checks that exactly one music
        // source plays.
        AudioSource music = sources.Single(s => s.loop);
        AudioSource effect = sources.Single(s => s.clip == click);
        Assert.True(AudioManager.CheckMusicOnPlaying(300));
        Assert.False(music.mute);
        Assert.Equal(0.6f, music.volume, 3);
        // Muting leaves the volume alone: the muted effect keeps volume 1 while the music plays at
        // 0.6.
        Assert.True(effect.mute);
        Assert.Equal(1f, effect.volume, 3);
    }

    [Fact]
    public void J7_GetCNShowsTheTextOfAKeyAndTheKeyWhenMissing()
    {
        StartTests.StartGame();

        Assert.Equal("Diamonds", CommonFunc.getCN("Diamond"));
        Assert.Equal("NoSuchKey", CommonFunc.getCN("NoSuchKey"));

        // Even after the EN load, the Chinese text for Start is expected, and an unknown key
        // returns itself, as getCN does.
        CInternational.Load("", "EN");
        Assert.Equal("开始游戏", CInternational.Get("Start"));
        Assert.Equal("Nope", CInternational.Get("Nope"));
    }

    [Fact]
    public void J9_TheBackKeyClosesTheTopDialogThroughItsNoCallback()
    {
        // The level's start with a team not full asks first; the back key answers no, so the start asks again.
        StartTests.EnterMainMenu();
        // These steps reach the level's detail panel, and with only one hero in the team, startBtn
        // opens a confirmation dialog.
        foreach (string line in new[] { "tap StartFightBtn", "wait 2", "tap RecommendStartFight", "wait 3", "tap item_1/BG", "wait 1", "tap startBtn", "wait 1", "key Escape" })
            Host.Player.Do(line, TextWriter.Null);
        // Escape has closed the dialog through its no answer, so the level has not started.
        Assert.Null(UI_Dialog.Me);

        Host.Player.Do("tap startBtn", TextWriter.Null);
        // A second start tap asks again, which shows the earlier no answer did not start the
        // level.
        Assert.NotNull(UI_Dialog.Me);
    }

    [Fact]
    public void J9_OnTheWelcomeScreenTheBackKeyQuitsAndTheQuitSaves()
    {
        StartTests.StartGame();
        DataPool.Player.AddMoney(123, AnalyzeType.Unknow);

        // The back key on the welcome screen asks the phone to exit (exitGame); the phone ends the app,
        // here by the global object's real quit (the stand-in does not answer exitGame).
        Host.Player.Do("key Escape", TextWriter.Null);
        GameObject.Find("GlobalObject").SendMessage("RealRealQuitApp");

        Assert.True(EngineLoop.QuitRequested);
        Assert.Equal(0, Application.loadedLevel);
        // LoadPlayer on a new AppState reads back what the quit saved, so equal gold shows that
        // the added 123 was written.
        Assert.Equal((int)DataPool.Player.Money, (int)RPCCall.LoadPlayer(new AppState().Player).Money);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void J12_HelpSlidesInTheHelpTextAndItsCloseButtonHidesIt()
    {
        StartTests.StartGame();

        Host.Player.Do("tap button_ShowHelp", TextWriter.Null);
        CommonTextView view = Object.FindObjectOfType<CommonTextView>();
        Assert.Equal("LabelBangZhu", view.Title.spriteName);
        // An enabled TweenPosition means the slide-in is running.
        Assert.True(view.GetComponent<TweenPosition>().enabled);
        Host.Player.Do("tap CloseButton", TextWriter.Null);

        Assert.False(view.gameObject.activeSelf);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void J13_GiveRewardFromThePhoneAddsTheGoldItNames()
    {
        StartTests.StartGame();
        int gold = DataPool.Player.Money;

        Host.Player.Do("phone GlobalObject giveReward 1_1_500", TextWriter.Null);
        Host.Player.Do("phone GlobalObject reduceItems 10000_200", TextWriter.Null);

        // The assertion expects the two phone calls together to leave gold 300 higher.
        Assert.Equal(gold + 300, (int)DataPool.Player.Money);
    }

    [Fact]
    public void J43_ThePhoneLineCannotAnswerAPaymentAsPaid()
    {
        StartTests.StartGame();
        int diamonds = DataPool.Player.RMB;
        // The writer collects the host's reply so its refusal text can be checked.
        var output = new StringWriter();

        Host.Player.Do("phone GlobalObject RechargeDone 1,11", output);
        Host.Player.Do("phone JavaInterface handleResult 1", output);

        // Neither message may add diamonds.
        Assert.Equal(diamonds, (int)DataPool.Player.RMB);
        Assert.Contains("billing stand-in alone", output.ToString());
    }

    [Fact]
    public void J13_NoInternetAndNoRewardFromThePhoneShowTheirHints()
    {
        StartTests.StartGame();
        GameObject global = GameObject.Find("GlobalObject");

        global.SendMessage("noInternet");
        Assert.Equal("没有网络", GameObject.Find("m_text").GetComponent<UILabel>().text);
        global.SendMessage("noUserReward");
        Assert.Equal("当前未开启活动", GameObject.Find("m_text").GetComponent<UILabel>().text);
    }

    [Fact]
    public void J63_ServerConfigAndCloudSaveEndOnTheirErrorPathOffline()
    {
        StartTests.StartGame();

        ServerDataManager.I.LoadData();
        DataPersistence persistence = GameObject.Find("GlobalObject").GetComponent<DataPersistence>();
        persistence.StartCoroutine(persistence.SaveToServer("UP_" + persistence.GetPlayerAccount(), "{}"));
        // The half-second wait lets both offline requests run to their ends.
        Host.Player.Do("wait 0.5", TextWriter.Null);

        Assert.True(ServerDataManager.I.IsReadDone);
        // Offline the built-in gift settings are read and handed to the gift popups.
        Assert.True(AutoPopupGifts.TempCheckTeHuiTextShow());
        // The cloud save is expected to fail, with an error that names being offline.
        Assert.False(persistence.lastIsOk);
        Assert.Contains("offline", persistence.lastError);
    }
}
