/*
 * Keeps the player's level and experience across sessions in static fields, which other code can
 * read directly. Start fills a 20-entry threshold table, then either seeds and flushes a fresh
 * save or restores the saved values. Start must run before saveExp, which needs the table,
 * eventHandler and player. saveExp scales an award, promotes through as many levels as it covers,
 * shows a level-up menu or queues it on the quest description, and writes each change to
 * PreviewLabs.PlayerPrefs. saveQuest and loadQuest store and reload only currentQuest.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExperienceManager : MonoBehaviour {
    private EventHandler eventHandler;
    private AnimalUnlockManger unlockManager;
    private GameObject player;
    private GameObject mate;
    private GameObject levelUpEffect;
    private Text levelNumber;

    /// <summary>
    /// Entry n is the number of points needed to go from level n to level n+1. currentExpPoints
    /// holds progress within the current level, not a lifetime total.
    /// </summary>
    private int[] expLookupTable;
    private int totalExpLevels;
    public static int currentExpLevel = 0;
    public static float currentExpPoints;
    public static float remainingExpPoints;
    public static float expNeeded;
    /// <summary>
    /// totalExpEarned is the lifetime sum. It only grows and is never reset on level up.
    /// </summary>
    public static float totalExpEarned;
    public static bool gameStarted;

    // experience.... current level, current exp earned, exp for next level

    public static int currentQuest;

    void Start() {
        eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
        unlockManager = GameObject.FindWithTag("Manager").GetComponent<AnimalUnlockManger>();
        levelUpEffect = (GameObject)Resources.Load("Effects/LevelUpEffect");

        player = GameObject.FindWithTag("Player");
        
        totalExpLevels = 20;
        expLookupTable = new int[totalExpLevels];
        expLookupTable[0] = 10;
        expLookupTable[1] = 32;
        expLookupTable[2] = 64;
        expLookupTable[3] = 105;
        expLookupTable[4] = 154;
        expLookupTable[5] = 210;
        expLookupTable[6] = 273;
        expLookupTable[7] = 342;
        expLookupTable[8] = 418;
        expLookupTable[9] = 501;
        expLookupTable[10] = 589;
        expLookupTable[11] = 683;
        expLookupTable[12] = 783;
        expLookupTable[13] = 888;
        expLookupTable[14] = 998;
        expLookupTable[15] = 1114;
        expLookupTable[16] = 1235;
        expLookupTable[17] = 1361;
        expLookupTable[18] = 1492;
        expLookupTable[19] = 1628;

        // A false gameStarted marks a first run. The defaults are written and flushed here, so the
        // next launch takes the else branch.
        if (!PreviewLabs.PlayerPrefs.GetBool("gameStarted"))
        {
            gameStarted = true;
            currentExpLevel = 0;
            currentExpPoints = 0;
            remainingExpPoints = 0;
            expNeeded = expLookupTable[0];
            totalExpEarned = 0;
            // expNeeded is 10 here, so the progress passed to expGain is 0/10 = 0.
            eventHandler.expGain((currentExpPoints / expNeeded), currentExpLevel);
            PreviewLabs.PlayerPrefs.SetBool("gameStarted", gameStarted);
            PreviewLabs.PlayerPrefs.SetInt("currentExpLevel", currentExpLevel);
            PreviewLabs.PlayerPrefs.SetFloat("currentExpPoints", currentExpPoints);
            PreviewLabs.PlayerPrefs.SetFloat("remainingExpPoints", remainingExpPoints);
            PreviewLabs.PlayerPrefs.SetFloat("expNeeded", expNeeded);
            PreviewLabs.PlayerPrefs.SetFloat("totalExpEarned", totalExpEarned);
            PreviewLabs.PlayerPrefs.SetInt("currentQuest", currentQuest);
            PreviewLabs.PlayerPrefs.Flush();
        }
        else
        {
            currentExpLevel = PreviewLabs.PlayerPrefs.GetInt("currentExpLevel");
            currentExpPoints = PreviewLabs.PlayerPrefs.GetFloat("currentExpPoints");
            remainingExpPoints = PreviewLabs.PlayerPrefs.GetFloat("remainingExpPoints");
            expNeeded = PreviewLabs.PlayerPrefs.GetFloat("expNeeded");
            totalExpEarned = PreviewLabs.PlayerPrefs.GetFloat("totalExpEarned");
            // The current static value is used as the fallback when no quest is stored.
            currentQuest = PreviewLabs.PlayerPrefs.GetInt("currentQuest", currentQuest);
            eventHandler.expGain((currentExpPoints / expNeeded), currentExpLevel);
            // Each prey speed rises by 0.05 per level. At level 10 the hare gets 2 + 10/20 = 2.5.
            // The 20f divisor keeps the fraction, where an int divisor would truncate it to 0.
            Constants.updatedHareSpeed = 2f + currentExpLevel / 20f;
            Constants.updatedRatSpeed = 1.5f + currentExpLevel / 20f;
            Constants.updatedSheepSpeed = 1.5f + currentExpLevel / 20f;
        }

        mate = GameObject.FindGameObjectWithTag("Mate");
    }

    /// <summary>
    /// When the quest description is alive, this records menu 2 on its InstantiatePendingMenu
    /// instead of spawning anything. Otherwise it spawns the animal-unlock menu at once.
    /// </summary>
    void showUnlockSprite()
    {
        if (GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>().IsQuestDescriptionAlive)
        {
            
            GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
            GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Menu_Num = 2;
            return;
        }
        Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));

    }

    public void saveExp(int expPoints)
    {
        // Once currentExpLevel reaches 20, awards are ignored entirely.
        if (currentExpLevel < totalExpLevels)
        {
            // The award is multiplied by questIterations + 1, so 10 points with questIterations at
            // 2 add 30.
            currentExpPoints += expPoints * (UserPrefs.questIterations + 1);
            totalExpEarned += expPoints * (UserPrefs.questIterations + 1);

            // Loops so a large award can cross several levels; it stops once the points left fall
            // below expNeeded or the last level is reached.
            while (true)
            {
                // Worked example: level 0 with 8 points, expNeeded 10 and an award of 30 gives 38.
                // Since 38 ≥ 10, the player reaches level 1 with 28 left and expNeeded becomes 32.
                // Since 28 < 32, the next pass takes the else branch and exits.
                if ((currentExpPoints - expNeeded) >= 0 && currentExpLevel < totalExpLevels)
                {
                    currentExpLevel++;

                    SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelNumber:: " + currentExpLevel);
                    Constants.updatedRatSpeed = 1.5f + currentExpLevel / 20f;
                    Constants.updatedHareSpeed = 2f + currentExpLevel / 20f;
                    Constants.updatedSheepSpeed = 1.5f + currentExpLevel / 20f;

                    // An open quest description takes priority. The level-complete menu is
                    // recorded as menu 3, which InstantiatePendingMenu maps to the same
                    // LevelComplete prefab.
                    if (GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>().IsQuestDescriptionAlive)
                    {
                        GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
                        GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Menu_Num = 3;
                    }
                    else
                    {
                        Instantiate(Resources.Load("uGUIMenus/LevelComplete"));
                    }
                   
                    Instantiate(levelUpEffect, player.transform.position, Quaternion.identity);
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELUPSOUND);
                    // The excess carries into the new level instead of being lost. In the example,
                    // 38 − 10 leaves 28 as the new progress.
                    remainingExpPoints = currentExpPoints - expNeeded;
                    currentExpPoints = 0;
                    currentExpPoints += remainingExpPoints;

                    // Indexing the 20-entry table at 20 would throw. At the top level both values
                    // become 1 instead, so the bar reads 1/1, full, and the outer check blocks
                    // later awards.
                    if (currentExpLevel < totalExpLevels)
                    {
                        expNeeded = expLookupTable[currentExpLevel];
                    }

                    else
                    {
                        currentExpPoints = 1;
                        expNeeded = 1;
                    }

                    // Each promotion is saved and flushed at once, before the loop tests for
                    // another level.
                    PreviewLabs.PlayerPrefs.SetInt("currentExpLevel", currentExpLevel);
                    PreviewLabs.PlayerPrefs.SetFloat("currentExpPoints", currentExpPoints);
                    PreviewLabs.PlayerPrefs.SetFloat("remainingExpPoints", remainingExpPoints);
                    PreviewLabs.PlayerPrefs.SetFloat("expNeeded", expNeeded);
                    PreviewLabs.PlayerPrefs.SetFloat("totalExpEarned", totalExpEarned);
                    PreviewLabs.PlayerPrefs.Flush();
                    eventHandler.setFullStatsOnLevelUp();

                }
                else
                {
                    // Progress reaches expGain as a fraction from 0 to 1: 28 of 32 passes 0.875,
                    // and the top level passes 1/1.
                    eventHandler.expGain((currentExpPoints / expNeeded), currentExpLevel);

                    PreviewLabs.PlayerPrefs.SetInt("currentExpLevel", currentExpLevel);
                    PreviewLabs.PlayerPrefs.SetFloat("currentExpPoints", currentExpPoints);
                    PreviewLabs.PlayerPrefs.SetFloat("remainingExpPoints", remainingExpPoints);
                    PreviewLabs.PlayerPrefs.SetFloat("expNeeded", expNeeded);
                    PreviewLabs.PlayerPrefs.SetFloat("totalExpEarned", totalExpEarned);
                    PreviewLabs.PlayerPrefs.Flush();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// This writes only currentQuest. The experience values are saved by Start and saveExp.
    /// </summary>
    public void saveQuest()
    {
        PreviewLabs.PlayerPrefs.SetInt("currentQuest", currentQuest);
        PreviewLabs.PlayerPrefs.Flush();
    }

    public void loadQuest()
    {
        // The value already held is kept when nothing is stored.
        currentQuest = PreviewLabs.PlayerPrefs.GetInt("currentQuest", currentQuest);
    }
}
