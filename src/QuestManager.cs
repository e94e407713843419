/*
 * Tracks kill quests. Each quest index maps to a list of prey IDs to kill. The current list drives
 * the kill counter, the HUD counters and the compass hint arrow. Finishing a quest pays experience
 * and coins, advances the quest index, spawns bosses or carrion, and wraps back to the first quest
 * after the last. Start must run before updateQuest, because it builds the lists and points
 * selectedQuest at the current one. selectedQuest and questInfo[current] are the same list object,
 * so each kill also removes its ID from the stored quest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestManager : MonoBehaviour
{
    private List<int> selectedQuest;
    /// <summary>
    /// Indexed by ExperienceManager.currentQuest; entries 0 to 19 are filled in Start and again when
    /// each is finished, and a list holds one ID per required kill.
    /// </summary>
    public List<int>[] questInfo = new List<int>[Constants.totalQuests];

    public GameObject originalWolfCage;
    public GameObject bigWolfCage;
    public GameObject roboticWolfCage;
    private GameObject carrionSpawnLocations;
    private GameObject mate;
    private Transform bossSpawnPosition;
    private ArrowController arrow;

    void Start()
    {
        arrow = GameObject.FindGameObjectWithTag ("CompassArrow").GetComponent<ArrowController>();

        // Each slot gets a fresh list before loadQuest runs, because loadQuest appends and a new
        // array of lists starts with null entries.
        for (int i = 0; i < Constants.totalQuests; i++)
        {
            questInfo[i] = new List<int>();
            loadQuest(i);
        }

        // Must follow the loop, since it reads the current quest's list to set the counter and
        // selectedQuest.
        setQuestCount();

        mate = GameObject.FindGameObjectWithTag ("Mate");
        bossSpawnPosition = GameObject.Find ("BossSpawnPosition").transform;
        carrionSpawnLocations = GameObject.Find("CarrionSpawnLocations");

        // Recreates carrion when play starts on quest 7 or 11, the same quests that get it on
        // completion in updateQuest.
        if(ExperienceManager.currentQuest == 7 || ExperienceManager.currentQuest == 11) {
            spawnCarrion();
        }

        // Also spawns the boss if play starts on quest 9 or 14.
        spawnBossIfQuest ();
        // The arrow is pointed at the current prey IDs 0.1 s later through setHintArrow rather
        // than here.
        Invoke ("setHintArrow", 0.1f);
    }

    /// <summary>
    /// Appends the prey IDs for one quest index. A quest needing two kills has two entries, so
    /// quest 6 needs prey 15 and prey 11 and its count starts at 2. Indexes past 19 add nothing.
    /// </summary>
    void loadQuest(int questNumber)
    {
        switch (questNumber)
        {
            case 0:
                questInfo[0].Add(0);
                break;
            case 1:
                questInfo[1].Add(1);
                break;
            case 2:
                questInfo[2].Add(2);
                break;
            case 3:
                questInfo[3].Add(4);
                break;
            case 4:
                questInfo[4].Add(8);
                break;
            case 5:
                questInfo[5].Add(14);
                break;
            case 6:
                questInfo[6].Add(15);
                questInfo[6].Add(11);
                break;
            case 7:
                questInfo[7].Add(18);
                break;
            case 8:
                questInfo[8].Add(17);
                break;
            case 9:
                questInfo[9].Add(20);
                break;
            case 10:
                questInfo[10].Add(8);
                break;
            case 11:
                questInfo[11].Add(9);
                break;
            case 12:
                questInfo[12].Add(4);
                questInfo[12].Add(12);
                break;
            case 13:
                questInfo[13].Add(13);
                break;
            case 14:
                questInfo[14].Add(21);
                break;
            case 15:
                questInfo[15].Add(8);
                questInfo[15].Add(14);
                break;
            case 16:
                questInfo[16].Add(7);
                break;
            case 17:
                questInfo[17].Add(11);
                questInfo[17].Add(17);
                break;
            case 18:
                questInfo[18].Add(6);
                questInfo[18].Add(12);
                break;
            case 19:
                questInfo[19].Add(9);
                questInfo[19].Add(13);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called with the ID of a killed prey. A matching ID lowers the shared counter, bumps the HUD
    /// counter and removes one occurrence. For quest 17 (IDs 11 and 17), killing a 17 leaves [11]
    /// and a count of 1. The completion check below runs on every call, whether or not the ID
    /// matched.
    /// </summary>
    public void updateQuest(int preyID)
    {
        QuestUIListener questUIListener = GameObject.FindWithTag ("QuestPanel").GetComponent<QuestUIListener>();

        if(selectedQuest.Contains(preyID)) {
            Constants.currentQuestCount--;
            setQuestUI(preyID);

            // Only the first matching entry is removed. The break is required because changing the
            // list during foreach would make the enumerator throw on its next step.
            foreach (int item in selectedQuest)
            {
                if(item.Equals(preyID)) {
                    selectedQuest.Remove (item);

                    // While kills remain, the arrow is re-aimed at the remaining IDs.
                    if(Constants.currentQuestCount > 0) {
                       arrow.EnableHintArrow(questInfo[ExperienceManager.currentQuest]);
                    }

                    break;
                }
            }
        }

        if (Constants.currentQuestCount <= 0)
        {
            if (ExperienceManager.currentQuest == 0) {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::Quest1::KillMouse");
            }

            // During a charge attack, the description panel waits 4 s and is then shown by
            // showQuestUIPanel.
            if (!GameObject.FindGameObjectWithTag("Manager").GetComponent<EventHandler>().IsChargeAttackInProgress) {
                questUIListener.ShowDescriptionPanel();
            }
            else {
                Invoke("showQuestUIPanel", 4);
            }

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.QUESTCOMPLETIONSOUND);

            //bonus
            int questExp = 20 * (ExperienceManager.currentQuest + 1);
            // The bonus grows with the quest index: completing index 4 gives 20 * 5 = 100
            // experience.
            GetComponent<ExperienceManager>().saveExp(questExp);

            //update the quest
            // The kills have emptied this quest's list; it is filled again for the next round.
            loadQuest(ExperienceManager.currentQuest);
            // From here on currentQuest is the next quest, so the boss, mate, analytics and
            // carrion checks below test the new index.
            ExperienceManager.currentQuest++;

            spawnBossIfQuest();

            // HACK: Logic to spawn Mate in the game for Quest3.
            if(ExperienceManager.currentQuest >= 2 && !UserPrefs.isMatingDone && mate != null)
            {
                // The mate is shown from index 2 on until mating is done, and hidden otherwise.
                // The radar search flag is raised so its blip gets picked up.
                mate.gameObject.SetActive(true);
				GameObject.FindGameObjectWithTag ("Manager").GetComponent<MateManager> ().setLockIconFalse ();
				GameObject.FindWithTag("radar").GetComponent<RadarNew>().setSearchFlag();
            }
            else if(mate != null) {
                mate.gameObject.SetActive(false);
            }

            questUIListener.SendMessage("BlinkQuestPanel");

            if(ExperienceManager.currentQuest > 0) {
                // The event name uses the advanced index, so finishing index 0 logs Quest1.
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::Quest" + ExperienceManager.currentQuest + "::Complete");
            }

            UserPrefs.totalCoins += 10;
            UserPrefs.Save();

            // Wrap-around must happen before questInfo is indexed below, since an index equal to
            // totalQuests would be out of range.
            if (ExperienceManager.currentQuest >= Constants.totalQuests)
            {
                resetGameQuests();
            }

            // Carrion exists only during quests 7 and 11; any other quest clears what is left.
            if(ExperienceManager.currentQuest == 7 || ExperienceManager.currentQuest == 11) {
                spawnCarrion();
            }
            else {
                destroyCarrions();
            }

            arrow.EnableHintArrow(questInfo[ExperienceManager.currentQuest]);

            // Saves and reloads the quest through ExperienceManager. setQuestCount then rebinds
            // selectedQuest and the counter to the new quest's list before the HUD is reset.
            GetComponent<ExperienceManager>().saveQuest();
            GetComponent<ExperienceManager>().loadQuest();
            setQuestCount();

            questUIListener.setCountsToDefaults();
            questUIListener.setUIComponents();
        }
    }

    /// <summary>
    /// Clears old carrion first, then places one Carrion resource at each of the first three
    /// children of CarrionSpawnLocations, which therefore needs at least three children.
    /// </summary>
    void spawnCarrion()
    {
        destroyCarrions ();

        for (int i = 0; i < 3; i++)
        {
            Transform child = carrionSpawnLocations.transform.GetChild(i);
            Instantiate(Resources.Load("Carrion"), child.transform.position, Quaternion.identity);
        }
    }
		
    /// <summary>
    /// Reads ExperienceManager.currentQuest, so it must run after that index changes. It shares the
    /// list rather than copying it.
    /// </summary>
    public void setQuestCount()
    {
        List<int> questCount = questInfo[ExperienceManager.currentQuest];
        Constants.currentQuestCount = questCount.Count;
        selectedQuest = questCount;
    }

    /// <summary>
    /// Restarts at quest 0 and counts a finished cycle in UserPrefs.questIterations, then saves.
    /// updateQuest repeats the save, load and HUD refresh afterwards.
    /// </summary>
    private void resetGameQuests() {

        ExperienceManager.currentQuest = 0;
        UserPrefs.questIterations++;
        QuestUIListener questUIListener = GameObject.FindWithTag ("QuestPanel").GetComponent<QuestUIListener>();

        GetComponent<ExperienceManager>().saveQuest();
        GetComponent<ExperienceManager>().loadQuest();
        setQuestCount();

        questUIListener.setCountsToDefaults();
        questUIListener.setUIComponents();

        UserPrefs.Save();
    }

    /// <summary>
    /// Quest 9 spawns the MightyBear and quest 14 the MightyVelociraptor at BossSpawnPosition.
    /// Because this runs in Start and after each advance, the boss appears as its quest begins.
    /// </summary>
    private void spawnBossIfQuest() {
        if(ExperienceManager.currentQuest == 9) {
            Instantiate(Resources.Load("Boss/MightyBear"), bossSpawnPosition.transform.position, Quaternion.identity);
        }

        if(ExperienceManager.currentQuest == 14) {
            Instantiate(Resources.Load("Boss/MightyVelociraptor"), bossSpawnPosition.transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Removes every object tagged DeadAnimal, the same tag the radar uses for carrion blips.
    /// </summary>
    private void destroyCarrions() {
        var carrions = GameObject.FindGameObjectsWithTag("DeadAnimal");

        if(carrions.Length > 0) {
            foreach (var carrion in carrions)
            {
                Destroy(carrion.transform.gameObject);
            }
        }
    }

    /// <summary>
    /// Raises the HUD counter for the animal matching the killed prey ID, then redraws the HUD.
    /// </summary>
    private void setQuestUI(int killedPrey) {
        QuestUIListener questUIListener = GameObject.FindWithTag ("QuestPanel").GetComponent<QuestUIListener>();

        if(killedPrey.Equals(5)) { questUIListener.bearCount++; }
        else if(killedPrey.Equals(7)) {questUIListener.rhinoCount++; }
        else if(killedPrey.Equals(8)) { questUIListener.wolfCount++; }
        else if(killedPrey.Equals(9)) { questUIListener.lionCount++; }
        else if(killedPrey.Equals(10)) { questUIListener.lionessCount++; }
        else if(killedPrey.Equals(11)) { questUIListener.buffaloCount++; }
        else if(killedPrey.Equals(4)) { questUIListener.deerCount++; }
        else if(killedPrey.Equals(12)) { questUIListener.stagCount++; }
        else if(killedPrey.Equals(15)) { questUIListener.hareCount++; }
        else if(killedPrey.Equals(14)) { questUIListener.sheepCount++; }
        else if(killedPrey.Equals(16)) { questUIListener.zebraCount++; }
        else if(killedPrey.Equals(6)) { questUIListener.foxCount++; }
        else if(killedPrey.Equals("Stegosaurus")) { questUIListener.stegosaurusCount++; }
        else if(killedPrey.Equals(19)) { questUIListener.sabertoothCount++; }
        else if(killedPrey.Equals(17)) { questUIListener.goatCount++; }
        else if(killedPrey.Equals("Compsognathus")) { questUIListener.compsognathusCount++; }
        else if(killedPrey.Equals("Parasaurolophus")) { questUIListener.parasaurolophusCount++; }
        else if(killedPrey.Equals("Velociraptor")) { questUIListener.velociraptorCount++; }
        else if(killedPrey.Equals("Diplodocus")) { questUIListener.diplodocusCount++; }
        else if(killedPrey.Equals(13)) { questUIListener.elephantCount++; }

        questUIListener.setUIComponents();
    }

    /// <summary>
    /// Target of the delayed Invoke in updateQuest.
    /// </summary>
    private void showQuestUIPanel() {
        QuestUIListener questUIListener = GameObject.FindWithTag("QuestPanel").GetComponent<QuestUIListener>();
        questUIListener.ShowDescriptionPanel();
    }

    /// <summary>
    /// Target of the delayed Invoke in Start.
    /// </summary>
    private void setHintArrow() {
        arrow.EnableHintArrow(questInfo[ExperienceManager.currentQuest]);
    }
}
