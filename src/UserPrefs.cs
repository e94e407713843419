/*
 * Holds saved settings and progress in static fields backed by the PreviewLabs PlayerPrefs. The
 * static constructor runs Load the first time any member is touched. Callers change fields and
 * then call Save, which writes every field except isAmazonBuild and flushes. Load and Save must
 * use the same key for each field, or a value saved under one key is read back as its default.
 */
using PreviewLabs;

/// <summary>
/// The player's saved settings and progress, loaded once before first use; Save writes them back.
/// </summary>
public class UserPrefs
{
    public static bool supportAnimal1;
    public static bool supportAnimal2;
    // A build setting, not a saved one.
    public static bool isAmazonBuild;
    public static bool isIgnoreAds;
    public static bool isSound;
    public static bool isMusic;
    public static bool tutorialDone;
    public static bool isMatingDone;

    public static int questIterations;
    // 2 is the on-screen joystick.
    public static int accelerometerFactor;
    public static int tutorialLevel;
    public static int tutorialLevelCheck;
    public static int totalCoins;
    public static int currentEpisode;
    public static int currentLevel;
    public static int stealthCounter;

    static UserPrefs()
    {
        // Runs once per program run, before any field is first read, so callers never need to call
        // Load.
        Load();
    }

    private static void Load()
    {
        // A bool never saved reads as false, so support animals, ads, tutorial and mating all
        // start off.
        supportAnimal1 = PlayerPrefs.GetBool("supportAnimal1");
        supportAnimal2 = PlayerPrefs.GetBool("supportAnimal2");
        isIgnoreAds = PlayerPrefs.GetBool("isIgnoreAds");
        // Sound and music are on until the player turns them off.
        isSound = PlayerPrefs.GetInt("isSound", 1) == 1;
        isMusic = PlayerPrefs.GetInt("isMusic", 1) == 1;
        tutorialDone = PlayerPrefs.GetBool("tutorialDone");
        isMatingDone = PlayerPrefs.GetBool("isMatingDone");
        questIterations = PlayerPrefs.GetInt("questIterations");
        // A first run with no saved value starts on the on-screen joystick.
        accelerometerFactor = PlayerPrefs.GetInt("accelerometerFactor", 2);
        tutorialLevel = PlayerPrefs.GetInt("tutorialLevel");
        tutorialLevelCheck = PlayerPrefs.GetInt("tutorialLevelCheck");
        totalCoins = PlayerPrefs.GetInt("totalCoins");
        // Episode and level count from 1 on a first run, while coins, stealth charges and tutorial
        // progress start at 0.
        currentEpisode = PlayerPrefs.GetInt("currentEpisode", 1);
        currentLevel = PlayerPrefs.GetInt("currentLevel", 1);
        stealthCounter = PlayerPrefs.GetInt("stealthCounter");
    }

    public static void Save()
    {
        PlayerPrefs.SetBool("supportAnimal1", supportAnimal1);
        PlayerPrefs.SetBool("supportAnimal2", supportAnimal2);
        PlayerPrefs.SetBool("isIgnoreAds", isIgnoreAds);
        // Sound and music are stored as ints, not bools, so that Load's GetInt default of 1 can
        // turn them on for a first run.
        PlayerPrefs.SetInt("isSound", isSound ? 1 : 0);
        PlayerPrefs.SetInt("isMusic", isMusic ? 1 : 0);
        PlayerPrefs.SetBool("tutorialDone", tutorialDone);
        PlayerPrefs.SetBool("isMatingDone", isMatingDone);
        PlayerPrefs.SetInt("questIterations", questIterations);
        PlayerPrefs.SetInt("accelerometerFactor", accelerometerFactor);
        PlayerPrefs.SetInt("tutorialLevel", tutorialLevel);
        PlayerPrefs.SetInt("tutorialLevelCheck", tutorialLevelCheck);
        PlayerPrefs.SetInt("totalCoins", totalCoins);
        PlayerPrefs.SetInt("currentEpisode", currentEpisode);
        PlayerPrefs.SetInt("currentLevel", currentLevel);
        PlayerPrefs.SetInt("stealthCounter", stealthCounter);
        PlayerPrefs.Flush();
    }
}
