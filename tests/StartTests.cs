/*
 * Xunit tests that drive the game through the Play harness: Start boots a scene, optionally over
 * an existing saves folder; Get finds a component on a named object; Do runs text commands and
 * returns what they printed.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartSeedsTheSaveAndTheNextStartLoadsIt()
    {
        string saves = Play.Start();
        Assert.Contains("currentExpLevel\t0", File.ReadAllText(Path.Combine(saves, "PlayerPrefs.txt")));
        Play.Get<ExperienceManager>("Manager").saveExp(12);

        // Starting again on the same folder must reload the 12 XP saved above as level 1 with 2
        // points left, raising hare speed to 2.05.
        Play.Start(saves);
        Assert.Equal(1, ExperienceManager.currentExpLevel);
        Assert.Equal(2f, ExperienceManager.currentExpPoints);
        Assert.Equal(2.05f, Constants.updatedHareSpeed);
        Assert.Equal("Level: 1", Play.Get<UnityEngine.UI.Text>("lbl_Level").text);
    }

    [Fact]
    public void ShowPrintsTheQuestPanelAndTheJoystickMovesThePlayer()
    {
        Play.Start();
        string before = Play.Do("show");
        Assert.Contains("lbl_questNumber: Quest: 1 / 20", before);
        Assert.Contains("lbl_reward: Reward:  10 XP  | Coins:  25 coins", before);
        Assert.Contains("lbl_Level: Level: 0", before);
        Assert.Contains("Player at (0.00, -1.23, 0.00)", before);

        // Dragging the touch 100 pixels up and holding it for 2 seconds should move the player
        // along z to about 3.
        string after = Play.Do("touch began 400 300", "touch moved 400 400", "wait 2", "touch ended 400 400", "show");
        Assert.Contains("Player at (0.00, -1.23, 3.0", after);
        Assert.Contains("Radar: radar", after);
    }

    [Fact]
    public void AMistypedCommandOrUnknownObjectPrintsOneLineAndTheLoopGoesOn()
    {
        Play.Start();
        string output = Play.Do("jump", "send Nobody playerAttack", "send Player noSuchMethod", "wait x");
        // Each of the four bad commands should print exactly one line.
        Assert.Equal(4, output.Trim().Split('\n').Length);
        Assert.Contains("Quest: 1 / 20", Play.Do("show"));
    }
}
