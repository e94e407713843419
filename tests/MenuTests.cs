/*
 * Drives the store, challenge, Twitter and settings menus through button messages. It checks
 * coins, flags, labels, played clips, printed output and logged analytics events. Tests that pass
 * the save folder back into Play.Start check that PlayerPrefs.txt keeps a change across a fresh
 * scene. Billing.SetPaid(true) wraps only the single click it is meant to pay for.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Returns the text of the Text component on the named object.
    /// </summary>
    static string Label(string name)
    {
        return Play.Get<Text>(name).text;
    }

    [Fact]
    public void AStorePurchaseChangesNothingUnpaidAndPaidAddsItsCoinsAndRemovesTheAds()
    {
        string saves = Play.Start();
        // An unpaid purchase leaves coins, ads and the coin label unchanged, but still plays the
        // click sound.
        Play.Do("send btn_Package1 BtnOnClick");
        Assert.Equal(0, UserPrefs.totalCoins);
        Assert.False(UserPrefs.isIgnoreAds);
        Assert.Equal("0", Label("lbl_CoinsStoreMenu"));
        Assert.Contains("buttonClick", Play.Played());

        Billing.SetPaid(true);
        Play.Do("send btn_Package2 BtnOnClick");
        Billing.SetPaid(false);
        // The paid Package2 adds 8000 coins, shows them on the store label, and turns ads off. It
        // also removes the remove-ads sprite and writes "totalCoins<TAB>8000" to the save file.
        Assert.Equal(8000, UserPrefs.totalCoins);
        Assert.Equal("8000", Label("lbl_CoinsStoreMenu"));
        Assert.True(UserPrefs.isIgnoreAds);
        Assert.Null(GameObject.FindWithTag("sprite_PurchaseAddRemove"));
        Assert.Contains("totalCoins\t8000", File.ReadAllText(Path.Combine(saves, "PlayerPrefs.txt")));

        // Restarting on the same save keeps ads off: lbl_Ad is absent and the loading ad text is
        // empty.
        Play.Start(saves);
        Assert.True(UserPrefs.isIgnoreAds);
        Assert.Null(Play.Find("lbl_Ad"));
        Assert.Equal("", Play.Get<LoadingMenuAdLabel>("AdLabel").AdText.text);

        Play.Start();
        Billing.SetPaid(true);
        // On a fresh save, the remove-ads purchase turns ads off without adding coins.
        Play.Do("send removAds BtnOnClick");
        Billing.SetPaid(false);
        Assert.True(UserPrefs.isIgnoreAds);
        Assert.Equal(0, UserPrefs.totalCoins);
    }

    [Fact]
    public void TheAdLabelAsksForAPurchaseWhileAdsAreOn()
    {
        Play.Start();
        Assert.Equal("Any Purchase will remove ads", Label("lbl_Ad"));
    }

    [Fact]
    public void BackClosesTheStoreAndShowsTheStartMenuUnlessTheLevelHadEnded()
    {
        Play.Start();
        // Back from the store closes it and opens the start menu.
        Play.Do("send btn_Back BtnOnClick");
        Assert.Null(GameObject.FindWithTag("StoreMenu"));
        Assert.NotNull(Play.Find("uGUIMenus/StartMenu(Clone)"));

        Play.Start();
        // The default level lasts 90 s, so "Time over" is printed by 90.1 s. After that, Back
        // closes the store without opening the start menu, and the previous game state reads
        // GAMEPLAY.
        Assert.Contains("Time over", Play.Do("wait 90.1", "send CloseBtn OnClick"));
        Play.Do("send btn_Back BtnOnClick");
        Assert.Null(GameObject.FindWithTag("StoreMenu"));
        Assert.Null(Play.Find("uGUIMenus/StartMenu(Clone)"));
        Assert.Equal(GameManager.GameState.GAMEPLAY, GameManager.Instance.GetPreviousGameState());
    }

    [Fact]
    public void TwitterLogsInThenOpensOnePopupThatPostsOrCancels()
    {
        Play.Start();
        SoundManager sound = Play.Get<SoundManager>("SoundManager");
        // The first press only logs in and opens no popup.
        Play.Do("send btn_Twitter BtnOnClick");
        Assert.Null(GameObject.FindWithTag("TweetPopup"));

        // The sound is muted on purpose so the test can check that opening the popup unmutes it.
        // Two more presses still leave exactly one popup.
        sound.soundSource.mute = true;
        Play.Do("send btn_Twitter BtnOnClick", "send btn_Twitter BtnOnClick");
        Assert.Single(GameObject.FindGameObjectsWithTag("TweetPopup"));
        Assert.False(sound.soundSource.mute);
        // Posting prints the tweet text from Constants and closes the popup; cancelling closes it
        // without printing "posted".
        Assert.Contains("Twitter: posted \"" + Constants.tweetText + "\"", Play.Do("send btnPostTweet BtnOnClick"));
        Assert.Null(GameObject.FindWithTag("TweetPopup"));

        Play.Do("send btn_Twitter BtnOnClick");
        Assert.DoesNotContain("posted", Play.Do("send btnCancelTweet BtnOnClick"));
        Assert.Null(GameObject.FindWithTag("TweetPopup"));
    }

    [Fact]
    public void AcceptingTheChallengeTakesTwentySecondsOffTheLevel()
    {
        Play.Start();
        // The label text is compared exactly as shown.
        Assert.Equal("Complete this levele in 70 seconds without any fault to earn bonus points.", Label("lbl_Challenge"));
        Play.Do("send AcceptBtn OnClick");
        Assert.True(Constants.ChallengeState);
        Assert.Null(GameObject.FindWithTag("Tutorial"));
        Assert.Contains("buttonClick", Play.Played());
        // Accepting cuts the 90 s level to 70 s: nothing is printed at 69.9 s, and "Time over" is
        // printed by 70.1 s.
        Assert.DoesNotContain("Time over", Play.Do("wait 69.9"));
        Assert.Contains("Time over", Play.Do("wait 0.2"));
    }

    [Fact]
    public void ClosingOrRejectingTheChallengeClearsItAndReturnsToGameplay()
    {
        foreach (string button in new string[] { "CloseBtn", "RejectBtn" })
        {
            Play.Start();
            // The state is set true beforehand so that each button is seen to clear it. The level
            // then keeps its full 90 s.
            Constants.ChallengeState = true;
            Play.Do("send " + button + " OnClick");
            Assert.False(Constants.ChallengeState);
            Assert.Null(GameObject.FindWithTag("Tutorial"));
            Assert.Contains("buttonClick", Play.Played());
            Assert.Contains("Time over", Play.Do("wait 90.1"));
        }
    }

    [Fact]
    public void TheLevelTimerCountsDownTheLevelsTimeThenTheTimeIsOver()
    {
        Play.Start(null, delegate { UserPrefs.currentLevel = 2; });
        // Level 2 lasts 120 s. "Time over" is printed once, and not again in the following 10 s.
        Assert.DoesNotContain("Time over", Play.Do("wait 119.9"));
        Assert.Contains("Time over", Play.Do("wait 0.2"));
        Assert.DoesNotContain("Time over", Play.Do("wait 10"));
    }

    [Fact]
    public void TheSoundAndMusicButtonsTurnTheirSettingOffAndOnAndSaveIt()
    {
        string saves = Play.Start();
        SoundManager sound = Play.Get<SoundManager>("SoundManager");
        AudioSource music = Play.Get<AudioSource>("SoundManager");
        // Each button is sent its own name as the argument, turning sound and music off. Both
        // sources are muted and "isSound<TAB>0" is saved.
        Play.Do("send btn_Sound OnClick btn_Sound", "send btn_Music OnClick btn_Music");
        Assert.False(UserPrefs.isSound);
        Assert.False(UserPrefs.isMusic);
        Assert.True(sound.soundSource.mute);
        Assert.True(music.mute);
        Assert.Contains("isSound\t0", File.ReadAllText(Path.Combine(saves, "PlayerPrefs.txt")));

        Play.Start(saves);
        // The mute is restored from the save. A second press turns sound and music back on and
        // unmutes both sources.
        Assert.True(Play.Get<SoundManager>("SoundManager").soundSource.mute);
        Play.Do("send btn_Sound OnClick btn_Sound", "send btn_Music OnClick btn_Music");
        Assert.True(UserPrefs.isSound);
        Assert.False(Play.Get<SoundManager>("SoundManager").soundSource.mute);
        Assert.False(Play.Get<AudioSource>("SoundManager").mute);
    }

    [Fact]
    public void EachSoundStatePlaysItsClipAndPreySoundsPlayByIndex()
    {
        Play.Start();
        GameManager.Instance.ChangeState(GameManager.SoundState.LEVELUPSOUND);
        // With CRASHED passed, the previous game state still reads GAMEPLAY, and no "Time over" is
        // printed within 100 s, longer than the 90 s level.
        GameManager.Instance.ChangeState(GameManager.SoundState.WATERSPLASHSOUND, GameManager.GameState.CRASHED);
        GameManager.Instance.ChangeState(GameManager.SoundState.QUESTCOMPLETIONSOUND);
        // Index 5 plays the clip named "prey5".
        SoundManager.Instance.PlayPreySound(5);
        Assert.Equal(new string[] { "levelUp", "waterSplash", "questCompletion", "prey5" }, Play.Played().ToArray());
        Assert.Equal(GameManager.GameState.GAMEPLAY, GameManager.Instance.GetPreviousGameState());
        Assert.DoesNotContain("Time over", Play.Do("wait 100"));
    }

    [Fact]
    public void AnalyticsEventsReachTheServiceExceptOnAnAmazonBuild()
    {
        Play.Start();
        GAManager.Instance.LogDesignEvent("Design");
        GAManager.Instance.LogBusinessEvent("Coins", "USD", 99);
        GAManager.Instance.LogErrorEvent(GA_Error.SeverityType.warning, "Oops");
        // The start itself logs the first event. The three loggers add "design", "business" and
        // "error" lines in the formats shown.
        Assert.Equal(new string[] { "design Tutorial::LevelStartFirstTime", "design Design", "business Coins 99 USD", "error warning Oops" }, GA.events.ToArray());

        UserPrefs.isAmazonBuild = true;
        GAManager.Instance.LogDesignEvent("Design");
        GAManager.Instance.LogBusinessEvent("Coins", "USD", 99);
        GAManager.Instance.LogErrorEvent(GA_Error.SeverityType.warning, "Oops");
        // With isAmazonBuild set, none of the three calls adds an event, so the count stays at 4.
        Assert.Equal(4, GA.events.Count);
    }
}
