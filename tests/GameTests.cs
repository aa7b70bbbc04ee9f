using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

// Each test drives the example's own scene through the stand-in engine's frames.
public class GameTests
{
    /// <summary>
    /// These are the only codes the tests count as valid; the test at 418 expects the screen to
    /// list them two per line, with the third shown as 0647657831.
    /// </summary>
    static readonly string[] validCodes = { "734820195", "437289501", "647657831", "1985130988" };
    static readonly string[] codes = validCodes.Concat(new[] { "647447752", "3274842901", "7346591053", "5382753910", "9104576385", "3463958429", "732940319", "2738564774" }).ToArray();
    readonly PlayerController player;

    public GameTests()
    {
        Program.LoadScene();
        // The first frame, at time 0, runs each script's Start, so the fields the tests read are
        // set before any test acts.
        Program.Step("", 0);
        player = Object.FindObjectOfType<PlayerController>();
    }

    [Fact]
    public void StartShowsTheWelcomeAndHooksTheButtons()
    {
        Assert.Equal("Welcome to \nSpace Gate!", player.incomingCode.text);
        Assert.EndsWith("\nPress Enter to continue.", player.referenceCode.text);
        // The buttons already score on the welcome screen; the test expects an accept there to
        // count as a failure, giving -50.
        Program.Step("accept", 1);
        Assert.Equal("Points -50", player.pointText.text);
        Program.Step("reject", 1);
        Program.Step("destroy", 1);
        // Three clicks must give exactly three outcomes, so each click is scored once.
        Assert.Equal(3, player.successCount + player.failureCount);
    }

    [Fact]
    public void EnterShowsACodeAndTheReferenceCodes()
    {
        Program.Step("enter", 1);
        Assert.Contains(player.incomingCode.text, codes);
        Assert.Equal("734820195    437289501\n0647657831    1985130988", player.referenceCode.text);
    }

    [Theory]
    [InlineData("accept", true)]
    [InlineData("reject", false)]
    [InlineData("destroy", false)]
    public void ButtonsScoreTheCodeOnScreenAndDrawTheNext(string button, bool rightWhenValid)
    {
        Program.Step("enter", 1);
        int successes = 0, failures = 0, points = 0;
        var outcomesSeen = new HashSet<bool>();
        // Clicks until both a valid and an invalid code have been seen, at most 500 times. The
        // expected score is worked out from the code on screen before each click; for example, one
        // success then one failure gives 100 - 50 = 50 points.
        for (int i = 0; i < 500 && outcomesSeen.Count < 2; i++)
        {
            bool valid = validCodes.Contains(player.incomingCode.text);
            outcomesSeen.Add(valid);
            if (valid == rightWhenValid)
            {
                successes++;
                points += 100;
            }
            else
            {
                failures++;
                points -= 50;
            }
            Program.Step(button, 1);
            Assert.Equal("Current Successes: " + successes, player.victoryText.text);
            Assert.Equal("Current Failures: " + failures, player.failureText.text);
            Assert.Equal("Points " + points, player.pointText.text);
            Assert.Contains(player.incomingCode.text, codes);
        }
        // Shows that the drawn codes included both kinds within 500 clicks.
        Assert.Equal(2, outcomesSeen.Count);
    }

    [Fact]
    public void RejectDestroysTheShipDestroyTimeLater()
    {
        var ship = player.ship1;
        Program.Step("enter", 1);
        Program.Step("reject", 2);
        // At 4.9 the ship, rejected at 2, is still in the scene, so the destroy delay is more than
        // 2.9.
        Program.Step("", 4.9f);
        Assert.Contains(ship, Engine.scene);
        Program.Step("", 5);
        ship.transform.position = new Vector3(0, 0, 0);
        Program.Step("", 6);
        Program.Step("", 6.5f);
        // The ship stays at the origin through the frames at 6 and 6.5 and has left the scene, so
        // it is no longer updated.
        Assert.Equal(new Vector3(0, 0, 0), ship.transform.position);
        Assert.DoesNotContain(ship, Engine.scene);
        // A second reject, with the ship already gone, must still score exactly one more outcome.
        Program.Step("reject", 7);
        Program.Step("", 10);
        Assert.Equal(2, player.successCount + player.failureCount);
    }

    [Fact]
    public void CountdownEndsInGameOverAndTheButtonsStillScore()
    {
        Program.Step("enter", 1);
        Program.Step("enter", 1);
        var clock = Stopwatch.StartNew();
        // Game time stays at 2 throughout, so the countdown cannot follow Time.time; the 100 ms
        // sleeps give real time and frames, and the test expects zero within 8 to 15 seconds.
        while (player.gameOverText.text == null || int.Parse(player.timeText.text) > 0)
        {
            Assert.True(clock.Elapsed.TotalSeconds < 15);
            Thread.Sleep(100);
            Program.Step("", 2);
        }
        Assert.InRange(clock.Elapsed.TotalSeconds, 8, 15);
        Assert.Equal("Game Over\nPress Space for Credits", player.gameOverText.text);
        // After game over, a click is still scored.
        Program.Step("accept", 2);
        Assert.Equal(1, player.successCount + player.failureCount);
    }

    [Fact]
    public void SpaceShowsTheCredits()
    {
        var credits = Object.FindObjectOfType<ActivateComponents>();
        Assert.False(credits.CreditSpace.activeSelf || credits.CreditBackground.activeSelf);
        Program.Step("space", 1);
        // Space activates both credit objects and enables the Animator that Build left disabled.
        Assert.True(credits.CreditSpace.activeSelf && credits.CreditBackground.activeSelf && credits.animator.enabled);
    }

    [Fact]
    public void EscapeQuitsTheProgram()
    {
        // hasQuit is static and no reload clears it, so this holds only if no earlier test in the
        // process has quit.
        Assert.False(Engine.hasQuit);
        var input = new StringReader("escape\nnot read\n");
        System.Console.SetIn(input);
        Program.Main();
        Assert.True(Engine.hasQuit);
        // Main steps once with an empty line, then reads "escape" and steps with it;
        // Application.Quit sets hasQuit, and the loop condition checks it before reading, so the
        // second line stays unread.
        Assert.Equal("not read", input.ReadLine());
    }

    [Fact]
    public void ShipFliesToItsTargetInOneSecondAndIsReaimedEverySecond()
    {
        var ship = player.ship1.transform;
        Program.Step("", 0.5f);
        // Halfway through the first second the ship is halfway from the origin to (3, 1, 0).
        Assert.Equal(new Vector3(1.5f, 0.5f, 0), ship.position);
        Program.Step("", 1);
        Assert.Equal(new Vector3(3, 1, 0), ship.position);
        ship.position = new Vector3(0, 0, 0);
        Program.Step("", 1.5f);
        Program.Step("", 2);
        // After the ship is put back at the origin, the frames at 1.5 and 2 take it only halfway
        // again, so each second's flight is aimed afresh.
        Assert.Equal(new Vector3(1.5f, 0.5f, 0), ship.position);
    }

    [Fact]
    public void EveryLoadedSceneHasOneEventSystem()
    {
        var made = Object.FindObjectOfType<EventSystem>();
        // Build adds no EventSystem, so this one, named "EventSystem" with forceModuleActive set,
        // comes from the game's own load-time code.
        Assert.Equal("EventSystem", made.gameObject.name);
        Assert.True(made.GetComponent<StandaloneInputModule>().forceModuleActive);
        EventSystem own = null;
        SceneManager.LoadScene(typeof(PlayerController).Assembly, () =>
        {
            Program.Build();
            own = new GameObject("Own").AddComponent<EventSystem>();
        });
        // When the build makes its own EventSystem, no second one is added.
        Assert.Single(Engine.scene, o => o.GetComponent<EventSystem>() != null);
        Assert.Same(own, Object.FindObjectOfType<EventSystem>());
    }
}
