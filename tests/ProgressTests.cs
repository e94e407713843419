/*
 * Covers experience and levels, the quest chain and its bosses, the attack-buff and stealth
 * pickups, the radar, and sleep. Many tests set ExperienceManager.currentQuest or UserPrefs fields
 * in the setup delegate of Play.Start. That delegate runs after the settings load and before the
 * scene is built, so the scene opens on that state. The Kill helper charge-attacks a named animal
 * from two units south. Restarts on the returned save folder check what progress persists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests
{
    /// <summary>
    /// Counts Transforms whose own name matches exactly, clone suffix included.
    /// </summary>
    static int Count(string name)
    {
        return Array.FindAll(GameObject.FindObjectsOfType<Transform>(), t => t.name == name).Length;
    }

    static string Label(string name)
    {
        return Play.Get<Text>(name).text;
    }

    /// <summary>
    /// Finds the animal by name, stands two units south of it facing +z, and lands a charged
    /// attack. The 1.4 s wait lets the kill and any quest update finish.
    /// </summary>
    static void Kill(string name)
    {
        Transform animal = Play.Find(name).transform;
        Play.PlaceAt(animal.position.x, animal.position.z - 2);
        Play.Do("send Player playerChargeAttack", "send Player enableCollider", "wait 1.4");
    }

    [Fact]
    public void AnAwardIsMultipliedCrossesLevelsCarriesTheSurplusAndStopsAtLevelTwenty()
    {
        Play.Start(null, delegate { UserPrefs.questIterations = 1; });
        ExperienceManager experience = Play.Get<ExperienceManager>("Manager");
        // With questIterations at 1, an award of 6 lands on level 1 with 2 points over, and the
        // bar reads 2 / 32.
        experience.saveExp(6);
        Assert.Equal(1, ExperienceManager.currentExpLevel);
        Assert.Equal(2f, ExperienceManager.currentExpPoints);
        Assert.Equal(2f / 32, Play.Get<Image>("ExpBar").fillAmount);

        experience.saveExp(200);
        // An award of 200 crosses several levels in one call, ending on level 5 with 47 points
        // carried. It logs the level event for 4 on the way.
        Assert.Equal(5, ExperienceManager.currentExpLevel);
        Assert.Equal(47f, ExperienceManager.currentExpPoints);
        Assert.Contains("design LevelNumber:: 4", GA.events);

        experience.saveExp(100000);
        Assert.Equal(20, ExperienceManager.currentExpLevel);
        float earned = ExperienceManager.totalExpEarned;
        // At level 20 a further award leaves totalExpEarned unchanged, and the label reads "Level:
        // 20".
        experience.saveExp(10);
        Assert.Equal(earned, ExperienceManager.totalExpEarned);
        Assert.Equal("Level: 20", Label("lbl_Level"));
    }

    [Fact]
    public void ALevelUpRaisesPreySpeedsShowsOrQueuesTheLevelCompleteAndFillsTheStats()
    {
        Play.Start();
        // The energy bar is halved first, so the refill to 1 on level-up can be seen.
        Play.Get<Image>("EnergyBar").fillAmount = 0.5f;
        Play.Get<ExperienceManager>("Manager").saveExp(10);
        // While the quest description is open, the level-up queues Menu_Num 3 instead of showing
        // it. The level-up also raises the hare and rat speeds to 2.05 and 1.55 and plays the
        // levelUp clip.
        Assert.Equal(3, Play.Get<InstantiatePendingMenu>("QuestDescription").Menu_Num);
        Assert.Equal(2.05f, Constants.updatedHareSpeed);
        Assert.Equal(1.55f, Constants.updatedRatSpeed);
        Assert.Contains("levelUp", Play.Played());
        Assert.Equal(1f, Play.Get<Image>("EnergyBar").fillAmount);

        Play.Do("send QuestPanel HideDescriptionPanel", "wait 2.1");
        // With the description hidden, the next level-up shows LevelComplete at once. It fades in
        // (alpha 0.08 to 0.2 after 0.1 s, full by 1.2 s) and is gone 2 s later.
        Play.Get<ExperienceManager>("Manager").saveExp(32);
        Play.Do("wait 0.1");
        CanvasGroup fade = Play.Find("LevelComplete(Clone)").GetComponent<CanvasGroup>();
        Assert.InRange(fade.alpha, 0.08f, 0.2f);
        Play.Do("wait 1.1");
        Assert.True(fade.alpha >= 1);
        Play.Do("wait 2");
        Assert.Null(GameObject.FindWithTag("LevelComplete"));
    }

    [Fact]
    public void AQuestCountsEachListedKillThenPaysAndMovesOn()
    {
        string saves = Play.Start(null, delegate { ExperienceManager.currentQuest = 6; });
        Play.Do("send QuestPanel HideDescriptionPanel");
        Assert.False(Play.Find("Mate") == null);
        // Quest 6 lists a Hare and a Buffalo. The Hare alone fills its "1 / 1" line but keeps the
        // quest at 6.
        Kill("Hare");
        Assert.Equal("1 / 1", Label("lbl_1"));
        Assert.Equal(6, ExperienceManager.currentQuest);

        Kill("Buffalo");
        // The Buffalo completes the quest: the quest becomes 7, 10 coins are added, and
        // totalExpEarned reaches 140.
        Assert.Equal(7, ExperienceManager.currentQuest);
        Assert.Equal(10, UserPrefs.totalCoins);
        Assert.Equal(140f, ExperienceManager.totalExpEarned);
        Play.Do("wait 3");
        Assert.True(Play.Get<QuestUIListener>("QuestPanel").IsQuestDescriptionAlive);
        Assert.Contains("questCompletion", Play.Played());
        // Starting quest 7 places three dead bodies, shows and unlocks the Mate, and hides the
        // compass arrow. The label is one-based, so quest 7 reads "Quest: 8 / 20".
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("DeadAnimal").Length);
        Assert.NotNull(GameObject.FindWithTag("Mate"));
        Assert.Null(Play.Find("MateLockIcon"));
        Assert.Null(GameObject.FindWithTag("CompassArrow"));
        Assert.Equal("Quest: 8 / 20", Label("lbl_questNumber"));

        // Restarting on the save keeps quest 7, its description and the three bodies.
        Play.Start(saves);
        Assert.Equal(7, ExperienceManager.currentQuest);
        Assert.Equal("Find and Eat Dead Deer", Label("qdlbl_1"));
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("DeadAnimal").Length);
    }

    [Fact]
    public void QuestsNineAndFourteenBringAKillableBoss()
    {
        foreach (string[] quest in new string[][] { new string[] { "8", "Goat", "MightyBear" }, new string[] { "13", "Elephant", "MightyVelociraptor" } })
        {
            Play.Start(null, delegate { ExperienceManager.currentQuest = int.Parse(quest[0]); });
            Kill(quest[1]);
            GameObject boss = Play.Find(quest[2]);
            // Killing the listed prey on quest 8 or 13 brings the boss to (0, ground, 40). Killing
            // the boss then leaves the quest two steps higher, so 8 goes to 10 and 13 to 15.
            Assert.Equal(new Vector3(0, Scene.ground, 40), boss.transform.position);
            Kill(quest[2]);
            Assert.Equal(int.Parse(quest[0]) + 2, ExperienceManager.currentQuest);
        }
    }

    [Fact]
    public void AQuestCompletedByAChargedAttackShowsItsDescriptionFourSecondsLater()
    {
        Play.Start(null, delegate { ExperienceManager.currentQuest = 3; });
        Play.Do("send QuestPanel HideDescriptionPanel");
        Kill("Deer");
        QuestUIListener panel = Play.Get<QuestUIListener>("QuestPanel");
        // The description is not open right after the charged kill's 1.4 s wait, and it is open 3
        // s after that.
        Assert.False(panel.IsQuestDescriptionAlive);
        Play.Do("wait 3");
        Assert.True(panel.IsQuestDescriptionAlive);
    }

    [Fact]
    public void AfterTheLastQuestTheQuestsStartAgainAndPayMore()
    {
        Play.Start(null, delegate { ExperienceManager.currentQuest = 19; });
        Kill("Lion");
        Kill("Elephant");
        // Finishing quest 19 wraps to quest 0, raises questIterations to 1, and the label reads
        // "Quest: 1 / 20".
        Assert.Equal(0, ExperienceManager.currentQuest);
        Assert.Equal(1, UserPrefs.questIterations);
        Assert.Equal("Quest: 1 / 20", Label("lbl_questNumber"));
        Play.Get<ExperienceManager>("Manager").saveExp(5);
        // The 5-point award on the new round brings totalExpEarned to 410.
        Assert.Equal(410f, ExperienceManager.totalExpEarned);
    }

    [Fact]
    public void AQuestFinishedEarlierInTheSessionNeedsItsPreyAgainInTheNextRound()
    {
        Play.Start();
        // The Rat kill finishes quest 0 in the first round. The jump to quest 19 is followed by
        // setQuestCount so the count matches the new quest.
        Kill("Rat");
        ExperienceManager.currentQuest = 19;
        Play.Do("send Manager setQuestCount");
        Kill("Lion");
        Kill("Elephant");
        Kill("Sheep");
        Assert.Equal(0, ExperienceManager.currentQuest);
        // After the wrap, quest 0 is open again with a count of 1, so the earlier finish does not
        // carry over.
        Assert.Equal(1, Constants.currentQuestCount);
    }

    [Fact]
    public void TheHintArrowPointsAtTheNextQuestsNearestLivingPrey()
    {
        Play.Start();
        Kill("Rat");
        Play.PlaceAt(0, 0);
        Play.Do("wait 0.1");
        Transform arrow = GameObject.FindWithTag("CompassArrow").transform;
        // The expected yaw toward a point 3 along x and 6 along z is Atan2(3, 6) in degrees, about
        // 26.57, checked to within 0.1 degree.
        float toCat = Mathf.Atan2(3, 6) * Mathf.Rad2Deg;
        Assert.InRange(arrow.eulerAngles.y, toCat - 0.1f, toCat + 0.1f);
    }

    [Fact]
    public void ThePanelShowsTheSecondGoalAndBlinksForFiveSeconds()
    {
        Play.Start(null, delegate { ExperienceManager.currentQuest = 6; });
        QuestUIListener panel = Play.Get<QuestUIListener>("QuestPanel");
        // For quest 6 the panel shows the rabbit and buffalo sprites, the second goal at full
        // alpha, its reward text, and the description not yet hiding.
        Assert.Equal("rabbit", panel.image_1.sprite.name);
        Assert.Equal("buffalo", panel.image_2.sprite.name);
        Assert.Equal(1f, Play.Get<CanvasGroup>("image_2").alpha);
        Assert.Equal("Kill a Buffalo", Label("qdlbl_2"));
        Assert.Equal("Reward:  70 XP \nCoins:  175 coins", Label("lbl_reward"));
        Assert.False(Play.Get<Animator>("QuestDescription").GetBool("goHide"));

        Play.Do("send QuestPanel HideDescriptionPanel", "send QuestPanel BlinkQuestPanel", "wait 0.1");
        Assert.True(Play.Get<Animator>("QuestDescription").GetBool("goHide"));
        // Blinking drops the panel alpha to 0.5 after 0.1 s and brings it back to 1 by 0.6 s.
        Assert.Equal(0.5f, Play.Get<CanvasGroup>("QuestPanel").alpha);
        Play.Do("wait 0.5");
        Assert.Equal(1f, Play.Get<CanvasGroup>("QuestPanel").alpha);
        Play.Do("wait 5");
        // Sixty samples, 0.02 s apart, taken from about 5.6 s after the blink start never read
        // 0.5, so the blinking has stopped.
        List<float> alphas = new List<float>();
        for (int i = 0; i < 60; i++)
        {
            Play.Do("wait 0.02");
            alphas.Add(Play.Get<CanvasGroup>("QuestPanel").alpha);
        }
        Assert.DoesNotContain(0.5f, alphas);
    }

    [Fact]
    public void APopupQueuedOnTheOpenDescriptionAppearsTwoSecondsAfterItIsHidden()
    {
        // Menu_Num values 0 to 4 map to these popups by index; the first three are all
        // LevelAnimalUnlock.
        string[] shown = { "LevelAnimalUnlock(Clone)", "LevelAnimalUnlock(Clone)", "LevelAnimalUnlock(Clone)", "LevelComplete(Clone)", "uGUIMenus/CongratulationsMenu(Clone)" };
        for (int menu = 0; menu < 5; menu++)
        {
            Play.Start();
            Play.Get<InstantiatePendingMenu>("QuestDescription").Menu_Num = menu;
            // Each queued popup is absent 1.9 s after the description is hidden and present at 2.1
            // s.
            Play.Do("send QuestPanel HideDescriptionPanel", "wait 1.9");
            Assert.Null(Play.Find(shown[menu]));
            Play.Do("wait 0.2");
            Assert.NotNull(Play.Find(shown[menu]));
        }
        Play.Start();
        Play.Get<InstantiatePendingMenu>("QuestDescription").Menu_Num = 1;
        Play.Do("send QuestPanel HideDescriptionPanel", "wait 2.1");
        // Menu 1 is the stealth unlock notice, shown with this exact text.
        Assert.Equal("Stealth Power +1.\n Use stealth to silently kill preys.", Label("lbl_Desc"));
    }

    [Fact]
    public void TheAttackBuffDoublesDamageForItsTimeAndASecondPickupRestartsIt()
    {
        Play.Start();
        Play.PlaceAt(3, 0);
        // Walking onto the item at (3, 0) turns the buff on, removes the item, and opens its
        // notice. The OK button closes the notice.
        Play.Do("wait 0.1");
        Assert.True(Variables.isAttackBuff);
        Assert.Null(GameObject.FindWithTag("AttackBuffItem"));
        Assert.Equal("Attack Power activated.\n Attack damage enhanced.", Label("lbl_Desc"));
        Play.Do("send btn_UnlockOk BtnOnClick");
        Assert.Null(GameObject.FindWithTag("LevelAnimalUnlock"));

        Play.PlaceAt(20, 18);
        Play.Do("send Player playerAttack", "send Player enableCollider", "wait 15");
        // A plain hit leaves the Lion at 75 without the buff, so 50 here is double damage.
        Assert.Equal(50, Play.Get<NPCAnimalController>("Lion").health);

        UnityEngine.Object.Instantiate(Play.Get<SpawnManager>("Manager").attackBuffItem, new Vector3(3, Scene.ground, 0), Quaternion.identity);
        Play.PlaceAt(3, 0);
        Play.Do("wait 10");
        // A second pickup keeps a single AttackBuff. The buff is still active 10 s later and off
        // 11 s after that.
        Assert.Single(GameObject.FindGameObjectsWithTag("AttackBuff"));
        Assert.True(Variables.isAttackBuff);
        Play.Do("wait 11");
        Assert.False(Variables.isAttackBuff);
        Assert.Null(GameObject.FindWithTag("AttackBuff"));

        Play.PlaceAt(0, 0);
        Play.Do("wait 40");
        // Forty seconds later two buff items are back in the scene.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("AttackBuffItem").Length);
    }

    [Fact]
    public void AStealthItemAddsAChargeUpToFiveWithOneNoticeAtATime()
    {
        // Four stealth charges are set, so one pickup reaches the cap of 5.
        Play.Start(null, delegate { UserPrefs.stealthCounter = 4; });
        Play.PlaceAt(3, 0);
        Play.Do("wait 0.1");
        Play.PlaceAt(-3, 0);
        Play.Do("wait 0.1");
        Assert.Equal(5, UserPrefs.stealthCounter);
        Assert.Equal("Stealth: 5", Label("lbl_StealthCount"));
        // After both positions are visited, the counter is 5, only one notice is open, and one
        // stealth effect has spawned.
        Assert.Single(GameObject.FindGameObjectsWithTag("LevelAnimalUnlock"));
        Assert.Equal(1, Count("Effects/StealthEffect3(Clone)"));

        UnityEngine.Object.Instantiate(Play.Get<SpawnManager>("Manager").stealthItem, new Vector3(0, Scene.ground, 0), Quaternion.identity);
        Play.PlaceAt(0, 0);
        Play.Do("wait 0.1");
        // At the cap a new stealth item is still consumed, and the counter stays at 5.
        Assert.Equal(5, UserPrefs.stealthCounter);
        Assert.Empty(GameObject.FindGameObjectsWithTag("StealthModeItem"));
        Play.PlaceAt(0, -30);
        Play.Do("wait 60");
        // Sixty seconds away from the origin, two stealth items are back.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("StealthModeItem").Length);
    }

    static Rect Blip(string texture)
    {
        // Returns the rect of the first draw with this texture name. If there is none, List.Find
        // yields a default pair, whose key is an empty Rect.
        return GUI.drawn.Find(draw => draw.Value.name == texture).Key;
    }

    [Fact]
    public void TheRadarTurnsWithThePlayerShowsNothingFarAndRescansOnRequest()
    {
        Play.Start();
        Play.Do("wait 0.1");
        Assert.Single(GUI.drawn.FindAll(draw => draw.Value.name.Contains("Player")));
        Rect deer = Blip("deer");
        // The deer blip is 1024 / 35, about 29.26 pixels wide. Turning the player 90 degrees moves
        // it sideways, so the radar turns with the player.
        Assert.Equal(1024f / 35, deer.width);
        Play.Player.rotation = Quaternion.Euler(0, 90, 0);
        Play.Do("wait 0.1");
        Assert.NotEqual(deer.x, Blip("deer").x);
        Assert.True(GUI.drawn.Exists(draw => draw.Value.name == "sleep"));

        Kill("Deer");
        Play.Do("send Player playerEat", "wait 3");
        // Once the Deer is killed and eaten, no deer blip is drawn.
        Assert.False(GUI.drawn.Exists(draw => draw.Value.name == "deer"));

        Play.PlaceAt(100, 100);
        Play.Do("wait 0.1");
        // At (100, 100) the lion is out of range and not drawn.
        Assert.False(GUI.drawn.Exists(draw => draw.Value.name == "lion"));

        Play.Do("send Radar pause", "wait 0.1");
        // While paused, the first drawn rect sits at x -1220. After resume it sits at 1024 - 1024
        // / 0.95, about -53.9.
        Assert.Equal(-1220f, GUI.drawn[0].Key.x);
        Play.Do("send Radar resume", "wait 0.1");
        Assert.Equal(1024 - 1024 / 0.95f, GUI.drawn[0].Key.x);
    }

    [Fact]
    public void SleepFillsTheEnergyAndTurnsDayToNightAndNightToDay()
    {
        Play.Start();
        Play.Get<Image>("EnergyBar").fillAmount = 0.2f;
        // The energy bar is set to 0.2 before sleeping, so the refill to 1 can be seen.
        Play.Do("wait 3", "send Player SleepEffect");
        Assert.Equal(1f, Play.Get<Image>("EnergyBar").fillAmount);
        // Sleep stamps the current time, turns day to night, and places its effect 0.5 above the
        // ground.
        Assert.Equal(Time.time, SleepController.timeStamp);
        Assert.Equal(DayNightController.DayPhase.Night, Play.Get<DayNightController>("DayNightManager").currentPhase);
        Assert.Equal(Scene.ground + 0.5f, Play.Find("Effects/SleepEffect(Clone)").transform.position.y);
        Play.Do("wait 4.9");
        // The congratulations menu is up 4.9 s after the sleep.
        Assert.NotNull(Play.Find("uGUIMenus/CongratulationsMenu(Clone)"));
        Play.Do("wait 0.2", "send Player SleepEffect");
        // A second sleep turns night back to day and still leaves exactly one congratulations
        // menu.
        Assert.Equal(DayNightController.DayPhase.Day, Play.Get<DayNightController>("DayNightManager").currentPhase);
        Assert.Single(GameObject.FindObjectsOfType<Transform>(), t => t.name == "uGUIMenus/CongratulationsMenu(Clone)");
    }
}
