/*
 * Checks the hunting loop of the scene: plain and charged attacks, input locks, respawns,
 * companions, eating, drinking, the attack hitbox and animation events. Each test starts with
 * Play.Start, which gives a fresh save folder and resets static state. It then drives the scene
 * with Play.Do commands ("send", "touch", "wait") and reads components back by object name. The
 * Attack helper stands the player two units short of a target, facing +z, then strikes and waits;
 * Count tallies spawned clones by name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HuntingTests
{
    /// <summary>
    /// Looks the animal up by object name through Play.Get. If no object of that name is found,
    /// GetComponent is called on null and throws.
    /// </summary>
    static NPCAnimalController Animal(string name)
    {
        return Play.Get<NPCAnimalController>(name);
    }

    /// <summary>
    /// Compares each Transform's own name literally, so clones must be given with their "(Clone)"
    /// suffix and any slashes as they appear in the name.
    /// </summary>
    static int Count(string name)
    {
        return Array.FindAll(GameObject.FindObjectsOfType<Transform>(), t => t.name == name).Length;
    }

    static void Attack(string attack, float x, float z)
    {
        // Play.PlaceAt puts the player at (x, z - 2) with identity rotation, so the target lies
        // straight ahead. The enableCollider message and the 1.4 s wait follow so that the hit
        // lands and settles before the caller asserts.
        Play.PlaceAt(x, z - 2);
        Play.Do("send Player " + attack, "send Player enableCollider", "wait 1.4");
    }

    [Fact]
    public void APlainAttackHitsTheAnimalOfEachTypeOnceAndChargesTheBar()
    {
        Play.Start();
        Attack("playerAttack", 20, 20);
        // One plain hit leaves the Lion at 75 health, a quarter of the attack bar is filled, and
        // the Claw collider is off again after the wait.
        Assert.Equal(75, Animal("Lion").health);
        Assert.Equal(1, Count("BloodSplat(Clone)"));
        Assert.Equal(0.25f, Play.Get<Image>("AttackBar").fillAmount);
        Assert.False(Play.Get<SphereCollider>("Claw").enabled);
        // This second attack has no enableCollider step, and the Lion's health stays at 75.
        Play.Do("send Player playerAttack", "wait 1.1");
        Assert.Equal(75, Animal("Lion").health);

        Attack("playerAttack", -6, 12);
        Assert.Equal(25, Animal("Wolf").health);

        Attack("playerAttack", 0, 2);
        // One plain hit kills the Rat, logs the tutorial event and moves the quest from 0 to 1. A
        // further getHit on the dead Rat does not move the quest again.
        Assert.True(Animal("Rat").getDeathStatus());
        Assert.Contains("design Tutorial::Quest1::AttackRatFirstTime", GA.events);
        Assert.Equal(1, ExperienceManager.currentQuest);
        Play.Do("send Rat getHit 0 0");
        Assert.Equal(1, ExperienceManager.currentQuest);
        // Three plain hits at a quarter each give 3 × 0.25 = 0.75.
        Assert.Equal(0.75f, Play.Get<Image>("AttackBar").fillAmount);
    }

    [Fact]
    public void AChargedAttackKillsOutrightWithoutChargingTheBar()
    {
        Play.Start();
        Play.PlaceAt(20, 18);
        Play.Do("send Player playerChargeAttack");
        // The flag is already set before the collider step; the kill happens within 0.1 s, and the
        // flag clears once 1.4 s have passed in all.
        Assert.True(Play.Get<EventHandler>("Manager").IsChargeAttackInProgress);
        Play.Do("send Player enableCollider", "wait 0.1");
        Assert.True(Animal("Lion").getDeathStatus());
        // A charged kill adds nothing to the attack bar, which stays at zero.
        Assert.Equal(0f, Play.Get<Image>("AttackBar").fillAmount);
        Play.Do("wait 1.3");
        Assert.False(Play.Get<EventHandler>("Manager").IsChargeAttackInProgress);
    }

    [Fact]
    public void ActionsLockTheInputForTheirTimeAndDeathStopsEverything()
    {
        Play.Start();
        Play.Do("touch began 400 300", "touch moved 400 400");
        foreach (string action in new string[] { "playerAttack 0.9 0.2", "playerChargeAttack 1.2 0.2", "getHit 0.6 0.2" })
        {
            // Each entry is "action lockTime extraTime": during lockTime a full-forward joystick
            // must not move the player, and extraTime later it must have moved. For playerAttack,
            // z is unchanged at 0.9 s and has grown by 1.1 s.
            string[] words = action.Split(' ');
            float z = Play.Player.position.z;
            Play.Do("send Player " + words[0], "wait " + words[1]);
            Assert.Equal(z, Play.Player.position.z);
            Play.Do("wait " + words[2]);
            Assert.True(Play.Player.position.z > z, words[0]);
        }
        Play.Do("send Player getHit");
        Assert.True(Play.Anim("IsHit"));

        // After setDeathStatus true, neither the joystick nor an attack moves the player or sets
        // IsAttack2.
        Play.Do("wait 1", "send Player setDeathStatus true");
        float stoppedAt = Play.Player.position.z;
        Play.Do("send Player playerAttack", "wait 1");
        Assert.Equal(stoppedAt, Play.Player.position.z);
        Assert.False(Play.Anim("IsAttack2"));
    }

    [Fact]
    public void AKilledAnimalComesBackAtItsPlaceAMinuteLater()
    {
        Play.Start();
        // Kills the Deer at (6, 10) and the Rhino at (-20, -20) with charged attacks, then waits
        // out the 60 s respawn.
        Attack("playerChargeAttack", 6, 10);
        Attack("playerChargeAttack", -20, -20);
        Play.Do("wait 60");
        foreach (string name in new string[] { "Deer", "Rhino" })
        {
            // Dead bodies may share the name, so only the living instance is picked, and it must
            // sit under AnimalSetup.
            GameObject back = Array.Find(GameObject.FindObjectsOfType<NPCAnimalController>(), a => a.name == name && !a.getDeathStatus()).gameObject;
            Assert.Equal("AnimalSetup", back.transform.parent.name);
        }
        Assert.Equal(new Vector3(6, Scene.ground, 10), Array.Find(GameObject.FindObjectsOfType<NPCAnimalController>(), a => a.name == "Deer" && !a.getDeathStatus()).transform.position);
        // The burrow spawn call is only required to run without throwing.
        Play.Get<SpawnManager>("Manager").spawnHareOrRatonClosestBurrow(Play.Find("Burrow1").transform);
    }

    [Fact]
    public void CompanionsFollowRunWithThePlayerAndGoForItsTarget()
    {
        // The setup delegate turns both companions on before the scene is built.
        Play.Start(null, delegate { UserPrefs.supportAnimal1 = true; UserPrefs.supportAnimal2 = true; });
        Transform wolf = Play.Find("SupportWolf").transform;
        Play.Do("touch began 400 300", "touch moved 400 400", "wait 3");
        // After 3 s of walking, the wolf keeps about 2 units away. Running lets the gap stretch to
        // between 2 and 4 units.
        Assert.InRange(Vector3.Distance(wolf.position, Play.Player.position), 1.9f, 2.1f);
        Play.Do("send Player playerSpeed 0 1 0.1", "wait 1");
        Assert.InRange(Vector3.Distance(wolf.position, Play.Player.position), 2f, 4f);
        Play.Do("touch ended 400 400");

        Attack("playerAttack", 20, 20);
        Assert.Equal(75, Animal("Lion").health);
        // With no further player input, the Lion drops from 75 to 25 within 10 s, through the
        // companions' hits.
        Play.Do("wait 10");
        Assert.Equal(25, Animal("Lion").health);
    }

    [Fact]
    public void EatingRemovesDeadBodiesAndCarrionButNoLivingAnimal()
    {
        // Quest 7 is set before the scene is built.
        Play.Start(null, delegate { ExperienceManager.currentQuest = 7; });
        Play.PlaceAt(0, 0);
        Play.Do("send Player playerEat", "wait 3", "touch began 400 300", "touch moved 400 400", "wait 1", "touch ended 400 400");
        // Eating next to the living Rat at the origin leaves it alive and in place, and the player
        // can move again once the eat has run.
        Assert.False(Animal("Rat").getDeathStatus());
        Assert.NotNull(Play.Find("Rat"));
        Assert.True(Play.Player.position.z > 0);

        foreach (string name in new string[] { "Lion", "Cat", "Rat" })
        {
            Transform animal = Play.Find(name).transform;
            Attack("playerChargeAttack", animal.position.x, animal.position.z);
            Play.Do("send Player playerEat", "wait 1");
            Assert.True(Play.Anim("IsEat"));
            // setFree ends the eat, and the eaten body must be gone by name.
            Play.Do("wait 2", "send Player setFree");
            Assert.Null(Play.Find(name));
        }

        // Three DeadAnimal bodies remain in the scene apart from the eaten kills. Eating at (2,
        // -10) clears all three and moves quest 7 to 8.
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("DeadAnimal").Length);
        Play.PlaceAt(2, -10);
        Play.Do("send Player playerEat", "wait 3", "send Player setFree");
        Assert.Empty(GameObject.FindGameObjectsWithTag("DeadAnimal"));
        Assert.Equal(8, ExperienceManager.currentQuest);

        Play.PlaceAt(-2, -4);
        Play.Do("send Player playerEat");
        Assert.True(Play.Anim("IsEat"));
    }

    [Fact]
    public void DrinkingLocksUntilSetFreeWhichShowsOrQueuesTheCongratulations()
    {
        Play.Start();
        Play.Do("send Player playerDrink", "touch began 400 300", "touch moved 400 400", "wait 2");
        // While drinking, the forward joystick keeps z at 0 for 2 s; only setFree frees movement.
        Assert.Equal(0f, Play.Player.position.z);
        Play.Do("send Player setFree", "wait 0.1");
        Assert.True(Play.Player.position.z > 0);
        // The congratulations menu is queued as Menu_Num 4 rather than shown while the quest
        // description is open. It appears about 2 s after the description is hidden.
        Assert.Equal(4, Play.Get<InstantiatePendingMenu>("QuestDescription").Menu_Num);
        Assert.Null(Play.Find("uGUIMenus/CongratulationsMenu(Clone)"));

        Play.Do("send QuestPanel HideDescriptionPanel", "wait 2.1");
        Assert.NotNull(Play.Find("uGUIMenus/CongratulationsMenu(Clone)"));
        // The menu is present right after the second drink's setFree, and it is gone 5.1 s later.
        Play.Do("wait 5", "send Player playerDrink", "send Player setFree");
        Assert.NotNull(Play.Find("uGUIMenus/CongratulationsMenu(Clone)"));
        Play.Do("wait 5.1");
        Assert.Null(Play.Find("uGUIMenus/CongratulationsMenu(Clone)"));
    }

    [Fact]
    public void TheAttackOpensTheCageHitboxWhichSparksOnACageAndClosesOnLeaving()
    {
        Play.Start();
        BoxCollider hitbox = Play.Get<BoxCollider>("AttackHitbox");
        // The player is placed at (6, -9.5), where the hitbox stays off while no attack runs.
        Play.PlaceAt(6, -9.5f);
        Play.Do("wait 0.1");
        Assert.False(hitbox.enabled);
        Play.Do("send Player playerAttack", "wait 0.1");
        Assert.True(hitbox.enabled);
        // The attack enables the hitbox there and spawns exactly one spark. Moving back to the
        // origin disables the hitbox.
        Assert.Equal(1, Count("Effects/AttackSpark(Clone)"));
        Play.PlaceAt(0, 0);
        Play.Do("wait 0.1");
        Assert.False(hitbox.enabled);
    }

    [Fact]
    public void TheModelsAnimationEventsPlayTheirSoundsAndEffects()
    {
        Play.Start();
        Play.Do("send MainWolf deliverAttack", "send MainCheetah deliverAttack", "send MainWolf menuAnimationSound", "send Player PlayHitSound", "send Player chargeAttackEffect");
        // Five calls are expected to yield these four clip names in this order, with the
        // ChargeAttack particle system playing afterwards.
        Assert.Equal(new string[] { "prey22", "menuPlayer", "menuPlayer", "hit" }, Play.Played().ToArray());
        Assert.True(Play.Get<ParticleSystem>("ChargeAttack").isPlaying);

        Play.Do("send Player setSlowMotion");
        // Slow motion sets the time scale to 0.3, and resetting it returns the scale to 1.
        Assert.Equal(0.3f, Time.timeScale);
        Play.Do("send Player resetSlowMotion");
        Assert.Equal(1f, Time.timeScale);
    }
}
