/*
 * Each Play call runs the built game as a child process, feeds it commands on standard input and
 * returns everything it printed, and tests check those lines and the PlayerPrefs.txt written in
 * the test's folder. Tests that show several times split the output on a "scene" line followed by
 * the scene's first object, the pair show prints, so each piece after the first holds one show.
 * Several tests call Play more than once in one folder, so progress saved by one run carries into
 * the next.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game as a user does: it starts the player in a fresh folder (so with no
/// saved progress and fresh statics), types commands and reads what the player prints.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Start_Action opens SelectBoard, Action_Next opens Tutorial while no tutorial is saved as
    /// shown, and escape there opens SelectLevel, as BackLeadsUpTheMenus lists.
    /// </summary>
    const string ToSelectLevel = "tap Start_Action\ntap Action_Next\nkey escape\n";
    const string ToLevel1 = ToSelectLevel + "tap Level1_Action\n";

    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own empty folder.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    string Play(string commands)
    {
        // The folder is the working directory, which is where Saved expects PlayerPrefs.txt.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll"))
        {
            WorkingDirectory = folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using Process player = Process.Start(start);
        player.StandardInput.Write(commands);
        // Closing input makes the player's ReadLine return null, so its loop ends after the last
        // command.
        player.StandardInput.Close();
        // Output is read to the end before WaitForExit, so a full output pipe cannot stall the
        // player while the test waits.
        string output = player.StandardOutput.ReadToEnd();
        player.WaitForExit();
        return output;
    }

    /// <summary>The last line the player showed for the object.</summary>
    static string Shown(string output, string name)
    {
        // The trailing space keeps "Level1" from matching "Level10 on" and "Score" from matching
        // "ScoreNeed"; Last throws when nothing matches, which fails the test.
        return output.Split('\n').Last(line => line.StartsWith(name + " "));
    }

    static string LastScene(string output)
    {
        // Both scene loads and show print "scene" lines, so the last one names the current scene
        // either way.
        return output.Split('\n').Last(line => line.StartsWith("scene "));
    }

    string Saved()
    {
        return File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt"));
    }

    [Fact]
    public void SavedProgressComesBackOnLaunch()
    {
        // The second launch has no commands and only loads the Start scene, so the saved values
        // must come from the first run.
        Play("tap Start_Action\ntap Action_GetMoney\ntap Action_Right\ntap Action_Next\n");
        string output = Play("");
        Assert.Contains("score: 1000", output);
        Assert.Contains("selectedBoard: 1", output);
        Assert.Contains("accessedLevelsCount: 1", output);
    }

    [Fact]
    public void StartMenuOpensTheShopAndEscapeQuits()
    {
        Assert.Equal("scene SelectBoard", LastScene(Play("tap Start_Action\n")));
        // Escape in the Start scene ends the run, and "quit" is the last line printed.
        Assert.EndsWith("quit\n", Play("key escape\n"));
    }

    [Fact]
    public void BrowsingBoardsWrapsAndShowsPrices()
    {
        // Three Action_Right taps from board 0 go to 1, then 2, then wrap to 0; shows[1] to
        // shows[3] hold those states, and Action_Left from 0 goes to Board2.
        string output = Play("tap Start_Action\ntap Action_Right\nshow\ntap Action_Right\nshow\ntap Action_Right\nshow\n");
        string[] shows = output.Split("scene SelectBoard\nMenu");
        Assert.StartsWith("Board1 on", Shown(shows[1], "Board1"));
        Assert.Contains("\"$ 10000\"", Shown(shows[1], "Prize"));
        Assert.StartsWith("Buy on", Shown(shows[1], "Buy"));
        Assert.Contains("\"$ 25000\"", Shown(shows[2], "Prize"));
        Assert.StartsWith("Board0 on", Shown(shows[3], "Board0"));
        Assert.StartsWith("Play on", Shown(shows[3], "Play"));
        Assert.StartsWith("Board2 on", Shown(Play("tap Start_Action\ntap Action_Left\nshow\n"), "Board2"));
    }

    [Fact]
    public void BuyingABoardTakesItsPrice()
    {
        // Eleven ads give 11000 and board 1 costs 10000, leaving 1000; the prefs file is deleted
        // so the second half starts from no progress and buys board 2 with 25 ads.
        string output = Play("tap Start_Action\n" + string.Concat(Enumerable.Repeat("tap Action_GetMoney\n", 11)) +
                             "tap Action_Right\ntap Action_Buy\nshow\n");
        Assert.Contains("\"1000\"", Shown(output, "Score"));
        Assert.StartsWith("Play on", Shown(output, "Play"));
        Assert.Contains("AccessBoardCount=2", Saved());
        File.Delete(Path.Combine(folder, "PlayerPrefs.txt"));
        output = Play("tap Start_Action\n" + string.Concat(Enumerable.Repeat("tap Action_GetMoney\n", 25)) +
                      "tap Action_Left\ntap Action_Buy\nshow\n");
        Assert.StartsWith("Board2 on", Shown(output, "Board2"));
        Assert.StartsWith("Play on", Shown(output, "Play"));
        Assert.Contains("AccessBoardCount=3", Saved());
    }

    [Fact]
    public void TooLittleScoreBuysNothing()
    {
        // 1000 is less than board 1's 10000, so the score stays and AccessBoardCount is never
        // written.
        string output = Play("tap Start_Action\ntap Action_GetMoney\ntap Action_Right\ntap Action_Buy\nshow\n");
        Assert.Contains("\"1000\"", Shown(output, "Score"));
        Assert.StartsWith("Buy on", Shown(output, "Buy"));
        Assert.DoesNotContain("AccessBoardCount", Saved());
    }

    [Fact]
    public void VideoAdEarnsScore()
    {
        // The ad is watched to the end, so its 1000 is shown and saved at once.
        string output = Play("tap Start_Action\ntap Action_GetMoney\nshow\n");
        Assert.Contains("ad video", output);
        Assert.Contains("\"1000\"", Shown(output, "Score"));
        Assert.Contains("Score=1000", Saved());
    }

    [Fact]
    public void ShopGoesOnToTheTutorialFirstThenLevelSelect()
    {
        Assert.Equal("scene Tutorial", LastScene(Play("tap Start_Action\ntap Action_Right\ntap Action_Next\n")));
        Assert.Contains("SelectedBoard=1", Saved());
        // The first run never finished the tutorial, so Action_Next opens Tutorial again; after
        // TutorialStartFinish saves it as shown, escape leads back to SelectBoard and Action_Next
        // goes straight to SelectLevel.
        string output = Play("tap Start_Action\ntap Action_Next\ntap TutorialStartFinish\nkey escape\ntap Action_Next\n");
        Assert.Equal("scene SelectLevel", LastScene(output));
    }

    [Fact]
    public void ChoosingAnUnlockedLevelOpensIt()
    {
        // OpenNext_Action unlocks level 2, and Level_2_Action opens it with a target of 120.
        string output = Play(ToSelectLevel + "tap OpenNext_Action\ntap Level_2_Action\nshow\n");
        Assert.Equal("scene Game", LastScene(output));
        Assert.Contains("\"120\"", Shown(output, "ScoreNeed"));
    }

    [Fact]
    public void VideoAdUnlocksTheNextLevel()
    {
        string output = Play(ToSelectLevel + "tap OpenNext_Action\nshow\n");
        Assert.Contains("interactable=True", Shown(output, "Level2"));
        Assert.Contains("interactable=False", Shown(output, "Level3"));
        Assert.Contains("AccessLevelCount=2", Saved());
        // Each launch unlocks one more level from the saved count: 2, then 3, and the third launch
        // only shows Level3 open and Level4 closed.
        Play(ToSelectLevel + "tap OpenNext_Action\n");
        output = Play(ToSelectLevel + "show\n");
        Assert.Contains("interactable=True", Shown(output, "Level3"));
        Assert.Contains("interactable=False", Shown(output, "Level4"));
    }

    [Fact]
    public void LevelStartsWithItsTargetSpawnAndBoard()
    {
        // Board 1 is selected first, so Board1 is the one switched on in the level; rotation (0,
        // 1, 0, 0) is a half turn about y.
        string output = Play("tap Start_Action\ntap Action_Right\ntap Action_Next\nkey escape\ntap Level1_Action\nshow\n");
        Assert.Contains("ad banner", output);
        Assert.Contains("\"100\"", Shown(output, "ScoreNeed"));
        Assert.Contains("\"0\"", Shown(output, "Score"));
        Assert.Contains("position=(-45, 1.35, 180) rotation=(0, 1, 0, 0)", Shown(output, "Character"));
        Assert.StartsWith("Board1 on", Shown(output, "Board1"));
    }

    [Fact]
    public void TricksInTheAirScoreAndJumpWorksOnTheGround()
    {
        // Leaving the ground lets the spin and then the flip each score 10; a jump from the ground
        // sets IsJump and a y velocity of 5, and landing after time in the air clears the flag,
        // leaving "anim=" empty.
        string output = Play(ToLevel1 + "exit DownTrigger Road\ntap RightRotation\nwait 0.4\nshow\ntap RightRotationOff\n" +
                             "tap ForwardFlip\nwait 1.2\nshow\ntap ForwardFlipOff\nenter DownTrigger Road\ntap Jump\nshow\n" +
                             "exit DownTrigger Road\nenter DownTrigger Road\nshow\n");
        string[] shows = output.Split("scene Game\nLevel");
        Assert.Contains("\"10\"", Shown(shows[1], "Score"));
        Assert.Contains("\"20\"", Shown(shows[2], "Score"));
        Assert.Contains("anim=IsJump velocity=(0, 5, 0)", Shown(shows[3], "Character"));
        Assert.Contains("anim= ", Shown(shows[4], "Character"));
    }

    [Fact]
    public void TricksOnTheGroundDoNotScore()
    {
        // On the ground the board does not turn, so no trick reaches the threshold and the score
        // stays 0.
        string output = Play(ToLevel1 + "enter DownTrigger Road\ntap RightRotation\ntap BackFlip\nwait 2\nshow\n");
        Assert.Contains("\"0\"", Shown(output, "Score"));
    }

    [Fact]
    public void ClearingALevelSavesAndUnlocksTheNext()
    {
        // The success canvas is still off after 14 s and on 0.5 s later; clearing saves a score of
        // 150 and AccessLevelCount 2, and Resume_Menu returns to SelectBoard.
        string output = Play(ToLevel1 + "tap RightRotation\nwait 14\nshow\nwait 0.5\nshow\ntap Resume_Menu\n");
        string[] shows = output.Split("scene Game\nLevel");
        Assert.StartsWith("SuccessCanvas off", Shown(shows[1], "SuccessCanvas"));
        Assert.StartsWith("SuccessCanvas on", Shown(shows[2], "SuccessCanvas"));
        Assert.Contains("AccessLevelCount=2", Saved());
        Assert.Contains("Score=150", Saved());
        Assert.Equal("scene SelectBoard", LastScene(output));
        Play("tap Start_Action\ntap Action_GetMoney\ntap Action_Next\nkey escape\ntap Level1_Action\ntap RightRotation\nwait 15\n");
        // Saved 150, plus 1000 from the ad, plus another 150 for clearing again gives 1300.
        Assert.Contains("Score=1300", Saved());
        // Next_Action after clearing level 1 opens level 2, whose target is 120.
        Assert.Contains("\"120\"", Shown(Play(ToLevel1 + "tap RightRotation\nwait 15\ntap Next_Action\nshow\n"), "ScoreNeed"));
    }

    [Fact]
    public void OnlyClearingTheHighestUnlockedLevelUnlocksAnother()
    {
        // Level 2 is already open, so clearing level 1 leaves the count at 2.
        Play(ToSelectLevel + "tap OpenNext_Action\ntap Level1_Action\ntap RightRotation\nwait 15\n");
        Assert.Contains("AccessLevelCount=2", Saved());
    }

    [Fact]
    public void LevelsStopAtTen()
    {
        string unlockAll = string.Concat(Enumerable.Repeat("tap OpenNext_Action\n", 10));
        string output = Play(ToSelectLevel + unlockAll + "tap Level_10_Action\ntap RightRotation\nwait 56\ntap Next_Action\nshow\n");
        // Ten unlock taps still leave the count at 10, and Next_Action after level 10 stays on
        // level 10 with its target of 500 and its spawn.
        Assert.Contains("AccessLevelCount=10", Saved());
        Assert.Contains("\"500\"", Shown(output, "ScoreNeed"));
        Assert.Contains("position=(80, 59.75, 34.9)", Shown(output, "Character"));
    }

    [Fact]
    public void PauseFreezesTimeUntilResumed()
    {
        // While paused the held spin scores nothing in 1 s; after Resume_Action the same second
        // scores 10.
        string output = Play(ToLevel1 + "tap Pause_Action\ntap RightRotation\nwait 1\nshow\ntap Resume_Action\nwait 1\nshow\n");
        string[] shows = output.Split("scene Game\nLevel");
        Assert.StartsWith("PauseCanvas on", Shown(shows[1], "PauseCanvas"));
        Assert.Contains("\"0\"", Shown(shows[1], "Score"));
        Assert.StartsWith("PauseCanvas off", Shown(shows[2], "PauseCanvas"));
        Assert.Contains("\"10\"", Shown(shows[2], "Score"));
    }

    [Fact]
    public void FailingShowsLoseCanvasThenRestartsTheLevel()
    {
        // A velocity of 10 on x is above the limit of 3, so the wall hit fails the run; 1.1 s
        // later the level has restarted with a score of 0, and a hit on the head fails it again.
        string output = Play(ToLevel1 + "tap RightRotation\nwait 1\nvelocity Character 10 0 0\nenter Character Wall\nshow\n" +
                             "wait 1.1\nshow\nenter Head Pole\nshow\n");
        string[] shows = output.Split("scene Game\nLevel");
        Assert.StartsWith("LoseCanvas on", Shown(shows[1], "LoseCanvas"));
        Assert.StartsWith("Ragdoll on", Shown(shows[1], "Ragdoll"));
        Assert.StartsWith("LoseCanvas off", Shown(shows[2], "LoseCanvas"));
        Assert.Contains("\"0\"", Shown(shows[2], "Score"));
        Assert.StartsWith("LoseCanvas on", Shown(shows[3], "LoseCanvas"));
    }

    [Fact]
    public void SoftImpactOnlyStopsTheBody()
    {
        // Each value sits exactly on its limit and the checks are strict, so the hit only zeroes
        // the velocity.
        string output = Play(ToLevel1 + "velocity Character 3 5 -5\nenter Character Wall\nshow\n");
        Assert.StartsWith("LoseCanvas off", Shown(output, "LoseCanvas"));
        Assert.Contains("velocity=(0, 0, 0)", Shown(output, "Character"));
    }

    [Fact]
    public void PassingTheTimeLimitFails()
    {
        // Level 1 has not failed after 90.8 s and has failed 0.4 s later.
        string output = Play(ToLevel1 + "wait 90.8\nshow\nwait 0.4\nshow\n");
        string[] shows = output.Split("scene Game\nLevel");
        Assert.StartsWith("LoseCanvas off", Shown(shows[1], "LoseCanvas"));
        Assert.StartsWith("LoseCanvas on", Shown(shows[2], "LoseCanvas"));
    }

    [Fact]
    public void TutorialTeachesTricksAndOpensLevelSelect()
    {
        // Pieces 1 to 5: Tutorial1 at start, Gas after landing and TutorialOk1, ForwardFlip and a
        // turned Sedan after the airborne flip, Tutorial2 and a turned HowerboardCOM after the
        // spin and move, then TutorialFinish after landing again.
        string output = Play("tap Start_Action\ntap Action_Next\nshow\nenter DownTrigger Road\ntap TutorialOk1\nshow\n" +
                             "exit DownTrigger Road\nwait 0.5\ntap ForwardFlip\nwait 1\nshow\ntap ForwardFlipOff\ntap RightRotation\nwait 0.25\n" +
                             "move Character 20 0 0\nshow\n" +
                             "tap TutorialOk2\nenter DownTrigger Road\nshow\ntap TutorialStartFinish\n");
        string[] shows = output.Split("scene Tutorial\nMenu");
        Assert.StartsWith("Tutorial1 on", Shown(shows[1], "Tutorial1"));
        Assert.StartsWith("Gas on", Shown(shows[2], "Gas"));
        Assert.StartsWith("ForwardFlip on", Shown(shows[3], "ForwardFlip"));
        Assert.DoesNotContain("rotation=(0, 0, 0, 1)", Shown(shows[3], "Sedan"));
        Assert.StartsWith("Tutorial2 on", Shown(shows[4], "Tutorial2"));
        Assert.DoesNotContain("rotation=(0, 0, 0, ", Shown(shows[4], "HowerboardCOM"));
        Assert.StartsWith("TutorialFinish on", Shown(shows[5], "TutorialFinish"));
        Assert.Equal("scene SelectLevel", LastScene(output));
        Assert.Contains("IsTutorialShowed=1", Saved());
    }

    [Fact]
    public void TutorialTakeoffCountsAfterHalfASecondUnlessTheBoardLands()
    {
        // The board spends 0.3 s in the air, lands, leaves again for 0.3 s, then stays up; only
        // the last show, 0.6 s into one unbroken flight, has moved on to RightRotation.
        string output = Play("tap Start_Action\ntap Action_Next\nenter DownTrigger Road\ntap TutorialOk1\ntap BackFlip\n" +
                             "exit DownTrigger Road\nwait 0.3\nshow\nenter DownTrigger Road\nwait 0.5\nshow\n" +
                             "exit DownTrigger Road\nwait 0.3\nshow\nwait 0.3\nshow\n");
        string[] shows = output.Split("scene Tutorial\nMenu");
        Assert.StartsWith("Gas on", Shown(shows[1], "Gas"));
        Assert.Contains("rotation=(0, 0, 0, 1)", Shown(shows[1], "Sedan"));
        Assert.StartsWith("Gas on", Shown(shows[2], "Gas"));
        Assert.StartsWith("Gas on", Shown(shows[3], "Gas"));
        Assert.StartsWith("RightRotation on", Shown(shows[4], "RightRotation"));
    }

    [Fact]
    public void CrashRestartsTheTutorial()
    {
        // The three "scene Tutorial" lines are the first load, the reload after the crash and the
        // show; -6 on y is past the limit of 5.
        string output = Play("tap Start_Action\ntap Action_Next\ntap TutorialOk1\nvelocity Character 0 -6 0\nenter Character Rock\nshow\n");
        Assert.Equal(3, output.Split('\n').Count(line => line == "scene Tutorial"));
        Assert.StartsWith("Tutorial1 on", Shown(output, "Tutorial1"));
    }

    [Fact]
    public void BackLeadsUpTheMenus()
    {
        string output = Play(ToSelectLevel + "tap Back_Action\nkey escape\ntap Start_Action\ntap Action_Next\nkey escape\n" +
                             "tap Level1_Action\nkey escape\nkey escape\n");
        // Only scene loads print "scene" lines here, since no show is used: Back_Action and each
        // escape step back one menu, and the second Action_Next still opens Tutorial because it
        // was never finished.
        string[] scenes = output.Split('\n').Where(line => line.StartsWith("scene ")).Select(line => line.Substring(6)).ToArray();
        Assert.Equal(new[] { "Start", "SelectBoard", "Tutorial", "SelectLevel", "SelectBoard", "Start", "SelectBoard",
                             "Tutorial", "SelectLevel", "Game", "SelectLevel", "SelectBoard" }, scenes);
    }
}
