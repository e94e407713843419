/// <summary>
/// Game-wide values and the first-time flags of the session.
/// </summary>
public class Constants
{
    public static bool AttackFirstTime;
    public static bool PlayFirstTime;
    public static bool MoveFirstTime;
    public static bool ChallengeState;
    public static bool isDiggingDone;

    // Prey speeds; ExperienceManager raises them with the player's level.
    public static float updatedHareSpeed = 2f;
    public static float updatedRatSpeed = 1.5f;
    public static float updatedSheepSpeed = 1.5f;

    public static string tweetText = "I am hunting in the wild as a wolf. Come and join the hunt!";

    public static int currentQuestCount;
    public static int totalQuests = 20;

    /// <summary>
    /// Seconds allowed for each level, indexed [episode - 1, level - 1].
    /// </summary>
    public static float[,] timePerLevel = { { 90f, 120f, 150f }, { 120f, 150f, 180f } };
}
