/*
 * Checks movement driven by the virtual joystick. A touch begins at (400, 300) and its later moves
 * set the stick offset in screen pixels; 100 pixels up is used as full forward. The tests then
 * read back position, heading, animator flags, energy, played clips, effects and tutorial
 * progress. Movement speeds and timings are checked as position ranges after fixed waits.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MovingTests
{
    [Fact]
    public void TheJoystickWalksForwardAndBackTurnsAndStandsIdle()
    {
        Play.Start();
        Play.Do("touch began 400 300", "touch moved 400 350", "wait 1");
        // A 50-pixel drag up reads as 0.5 on the stick, and one second at that setting walks the
        // player 0.7 to 0.8 units.
        Assert.Equal(0.5f, Play.Get<EasyMobileJoystick>("Joystick").position.y);
        Assert.True(Play.Anim("IsLocomotion"));
        Assert.InRange(Play.Player.position.z, 0.7f, 0.8f);

        Play.Do("touch moved 400 250", "wait 1");
        // Dragging 50 pixels below the start walks backward for 1 s, from about 0.75 back to about
        // 0.2.
        Assert.InRange(Play.Player.position.z, 0.15f, 0.25f);

        Play.Do("touch moved 500 300", "wait 1");
        // Dragging 100 pixels right turns the player about 25 degrees in one second.
        Assert.InRange(Play.Player.eulerAngles.y, 24f, 26f);

        Play.Do("touch ended 500 300", "wait 0.1");
        Assert.True(Play.Anim("IsIdle"));
        // Walking does not drain energy, so the bar is still full once the player stands idle.
        Assert.Equal(1f, Play.Get<UnityEngine.UI.Image>("EnergyBar").fillAmount);
    }

    [Fact]
    public void RunningDrainsEnergyPlaysTheRunOnceAndLowersTheMusicUntilIdle()
    {
        Play.Start();
        Play.Do("send Player playerSpeed 0 1 0.1", "touch began 400 300", "touch moved 400 400", "wait 2");
        // Two seconds of running at full stick cover about 15 units and drain the energy bar to
        // about 0.9. The running clip plays exactly once, and the music volume is lowered to
        // between 0.2 and 0.4.
        Assert.InRange(Play.Player.position.z, 14.5f, 15.1f);
        Assert.InRange(Play.Get<UnityEngine.UI.Image>("EnergyBar").fillAmount, 0.89f, 0.91f);
        Assert.Single(Play.Played(), "running");
        AudioSource music = Play.Get<AudioSource>("SoundManager");
        Assert.InRange(music.volume, 0.2f, 0.4f);

        Play.Do("touch ended 400 400", "wait 1");
        // One second after release, the sound state is MUTERUNNING, the effect source is stopped,
        // and the music is back between 0.4 and 0.5.
        Assert.Equal(GameManager.SoundState.MUTERUNNING, GameManager.Instance.GetSoundState());
        Assert.False(Play.Get<SoundManager>("SoundManager").soundSource.isPlaying);
        Assert.InRange(music.volume, 0.4f, 0.5f);
    }

    [Fact]
    public void ATouchSpawnsTheJoystickAndItsEndRemovesIt()
    {
        Play.Start();
        Play.Do("touch began 200 200");
        Assert.NotNull(Play.Find("Single Joystick(Clone)"));
        Play.Do("touch ended 200 200");
        Assert.Null(Play.Find("Single Joystick(Clone)"));
    }

    [Fact]
    public void TheStealthButtonSpendsAChargeAndASecondPressEndsIt()
    {
        // One stealth charge is given before the scene is built.
        Play.Start(null, delegate { UserPrefs.stealthCounter = 1; });
        Play.Do("send Manager stealthButtonClick", "touch began 400 300", "touch moved 400 400", "wait 1");
        Assert.True(Variables.isStealth);
        Assert.Equal(0, UserPrefs.stealthCounter);
        Assert.Equal("Stealth: 0", Play.Get<UnityEngine.UI.Text>("lbl_StealthCount").text);
        Assert.True(Play.Anim("IsStealthLocomotion"));
        // One second of full-stick stealth walking covers 1.75 to 1.85 units.
        Assert.InRange(Play.Player.position.z, 1.75f, 1.85f);

        // The second press ends stealth. The third finds the counter at 0 and leaves stealth off.
        Play.Do("send Manager stealthButtonClick", "send Manager stealthButtonClick");
        Assert.False(Variables.isStealth);
        Assert.Equal(0, UserPrefs.stealthCounter);
    }

    [Fact]
    public void WaterLowersThePlayerAndSplashesUntilItLeaves()
    {
        Play.Start();
        Play.PlaceAt(0, 26);
        Play.Do("touch began 400 300", "touch moved 400 400", "wait 1");
        // In the water at z 26 the player sits at y -1.524, and 4 to 6 splash effects appear
        // within a second.
        Assert.Equal(-1.524f, Play.Player.position.y);
        Assert.InRange(Array.FindAll(GameObject.FindObjectsOfType<Transform>(), t => t.name == "Effects/WaterSplashEffect(Clone)").Length, 4, 6);

        Play.Do("touch moved 400 306", "send Player playerSpeed 0 1 0.1", "wait 2.5");
        // A small stick offset while running for 2.5 s plays the splash clip exactly twice.
        Assert.Equal(2, Play.Played().FindAll(clip => clip == "waterSplash").Count);

        Play.PlaceAt(0, 0);
        Play.Do("wait 0.1");
        // Back on land the height returns to -1.227309 within 0.1 s.
        Assert.Equal(-1.227309f, Play.Player.position.y);
    }

    [Fact]
    public void RunEffectsPlayOnlyAtDeepForwardRunningOnDryGround()
    {
        Play.Start();
        Play.Do("touch began 400 300", "touch moved 400 400", "wait 0.1", "send Player runEffectFront");
        // Full-stick walking without running does not start the front dust.
        Assert.False(Play.Get<ParticleSystem>("DustEffectFront").isPlaying);

        Play.PlaceAt(0, 26);
        Play.Do("send Player playerSpeed 0 1 0.1", "wait 0.1", "send Player runEffectBack");
        // Running in the water does not start the back dust. Running on dry ground starts both.
        Assert.False(Play.Get<ParticleSystem>("DustEffectBack").isPlaying);

        Play.PlaceAt(0, 0);
        Play.Do("wait 0.1", "send Player runEffectFront", "send Player runEffectBack");
        Assert.True(Play.Get<ParticleSystem>("DustEffectFront").isPlaying);
        Assert.True(Play.Get<ParticleSystem>("DustEffectBack").isPlaying);
    }

    [Fact]
    public void TheFirstForwardMoveRaisesTheTutorialStep()
    {
        string saves = Play.Start();
        Assert.NotNull(Play.Find("lbl_TutorialStep0"));
        Play.Do("touch began 400 300", "touch moved 400 400", "wait 0.1");
        // The first forward move logs the tutorial event, raises tutorialLevel to 1, and saves it.
        Assert.Contains("design Tutorial::MoveFoxFirstTime", GA.events);
        Assert.Equal(1, UserPrefs.tutorialLevel);
        Assert.Contains("tutorialLevel\t1", File.ReadAllText(Path.Combine(saves, "PlayerPrefs.txt")));
        Assert.Null(Play.Find("lbl_TutorialStep0"));
        Assert.NotNull(Play.Find("lbl_TutorialStep1"));

        // Restarting on the same save starts at step 1 instead of step 0.
        Play.Start(saves);
        Assert.Null(Play.Find("lbl_TutorialStep0"));
        Assert.NotNull(Play.Find("lbl_TutorialStep1"));
    }
}
