/*
 * Plays the game through the example scene and checks the objects' state and the lines printed to
 * standard output. xUnit makes a new instance for each test. Its constructor sends Console output
 * to a fresh writer, loads "Main" and runs a few frames. Run advances time with buttons held,
 * Count tallies printed lines, and StartGame presses the title button and can jump GM's clock
 * ahead so an event starts at once. The engine stub keeps all its state in statics, so the tests
 * must run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static scene, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, through the scripts as the example's scene joins them, then
/// the rules that those rest on. Each test loads the scene afresh and reads what a player would see
/// and hear.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Each test gets a new writer, so Count sees only that test's output, starting with the scene
    /// load.
    /// </summary>
    readonly StringWriter seen = new();

    public GameTests()
    {
        Console.SetOut(seen);
        // Debug.Log writes to the error stream, which the tests discard.
        Console.SetError(TextWriter.Null);
        SceneManager.Register("Main", MainScene.Build);
        SceneManager.LoadScene("Main");
        // LoadScene only marks the scene as pending; the first frame builds it, and the other five
        // let the scripts start.
        Run(0.1f);
    }

    // Runs frames for this many game seconds with these buttons held.
    static void Run(float seconds, params string[] held)
    {
        Input.Hold(held);
        // Frames are round(seconds × 60): 1/60 gives 1, 0.1 gives 6, 15.2 gives 912. Each Run sets
        // the held list, so a Run with no buttons releases them.
        for (var i = 0; i < Math.Round(seconds * 60); i++) { Engine.Frame(); }
    }

    /// <summary>
    /// The leading space matches the text after the time stamp in "t.tt who: what" lines.
    /// "MusicPlayer: plays" therefore counts every clip it plays.
    /// </summary>
    int Count(string what) => seen.ToString().Split('\n').Count(line => line.Contains(" " + what));

    /// <summary>
    /// Find sees only objects active in the hierarchy; a missing one throws here.
    /// </summary>
    static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    // Presses the button on the title; with countdown, sets GM's clock there to skip ahead.
    static GooseScript StartGame(float countdown = 60)
    {
        // One frame with the button held makes GetButtonDown true exactly once. The button-free
        // frames after it let the title react.
        Run(1 / 60f, "thebutton");
        Run(0.1f);
        Find<GMScript>("GM").countdownTimer = countdown;
        return Find<GooseScript>("Jackie");
    }

    [Fact]
    public void TitleButtonStartsTheGame()
    {
        var title = GameObject.Find("Title");
        // The scene load alone starts IdleMusic once.
        Assert.Equal(1, Count("MusicPlayer: plays IdleMusic"));
        StartGame();
        Assert.True(title.GetComponent<Animator>().GetBool("starting"));
        Assert.All(new[] { "Jackie", "GM", "Countdown" }, name => Assert.NotNull(GameObject.Find(name)));
        Assert.True(title.activeSelf);
        Run(1);
        Assert.False(title.activeSelf);
    }

    [Fact]
    public void ButtonThatHidesTheCreditsDoesNotStartTheGame()
    {
        // Holding C brings up the credits. The later button press only takes them away and leaves
        // the title in place.
        Run(0.1f, "C");
        Assert.NotNull(GameObject.Find("Credits"));
        Run(0.1f, "thebutton");
        Run(2);
        Assert.Null(GameObject.Find("Credits"));
        Assert.Null(GameObject.Find("Jackie"));
        Assert.NotNull(GameObject.Find("Title"));
    }

    [Fact]
    public void CountdownShowsTheTimeLeftAndNeverSixtySeconds()
    {
        StartGame();
        var text = Find<TMPro.TextMeshProUGUI>("Countdown");
        Assert.Equal("00:59", text.text);
        Run(1);
        Assert.Equal("00:58", text.text);
        Assert.Equal(0, Count(":60"));
    }

    [Fact]
    public void GameMasterTurnsOnEachEventOnceAtItsTime()
    {
        StartGame();
        var gm = Find<GMScript>("GM");
        // From 60, the clock passes FoxTime 45 after 15 s, but not DoorTime 25.
        Run(15.2f);
        Assert.True(gm.FoxEventGO.activeSelf);
        Assert.False(gm.DoorEventGO.activeSelf);
        // The fox event is turned off by hand and stays off, so GM turns each event on only once.
        gm.FoxEventGO.SetActive(false);
        Run(1);
        Assert.False(gm.FoxEventGO.activeSelf);
        // 35.2 s in, the clock has passed 25, so the door is on.
        Run(20);
        Assert.True(gm.DoorEventGO.activeSelf);
        Assert.False(gm.EggEventGO.activeSelf);
        // 59.2 s in the egg event is still off. At 60.2 the clock has run out and the egg event is
        // on.
        Run(24);
        Assert.True(gm.EggEventGO.activeSelf);
        Assert.False(gm.EndEventGO.activeSelf);
        // The end follows eight seconds after the egg event, matching EggScript's eventTimer of 8.
        Run(9);
        Assert.True(gm.EndEventGO.activeSelf);
    }

    [Fact]
    public void HoldingTheButtonHonksTheFoxAway()
    {
        // A clock of 45.1 reaches FoxTime within about 0.1 s.
        var goose = StartGame(45.1f);
        Run(0.2f);
        Assert.Equal(1, Count("MusicPlayer: plays FoxAppearsMusic"));
        Run(1, "thebutton");
        Assert.True(Find<Animator>("Jackie").GetBool("isHonking"));
        Run(1.2f, "thebutton");
        Assert.True(Find<Animator>("windowfox").GetBool("FoxLeaves"));
        // Holding for 2.2 s gives five honk sounds.
        Assert.Equal(5, Count("HonkSound: plays Honk"));
        Run(2.1f);
        Assert.Null(GameObject.Find("FoxAttack"));
        Assert.Equal(2, Count("MusicPlayer: plays IdleMusic"));
        Assert.False(goose.foxWon);
    }

    [Fact]
    public void FoxTakesTheEggWhileTheButtonIsUp()
    {
        var goose = StartGame(45.1f);
        // With foxEatTimer 8 and no honking, the fox has not won at 7.5 s but has at 8.5 s.
        Run(7.5f);
        Assert.False(goose.foxWon);
        Assert.True(goose.eggTemp > 41);
        Run(1);
        Assert.True(goose.foxWon);
        Assert.True(Find<Animator>("windowfox").GetBool("FoxJump"));
        Assert.False(Find<SpriteRenderer>("Egg").enabled);
        Run(2.1f);
        Assert.Null(GameObject.Find("FoxAttack"));
        Assert.Equal(2, Count("MusicPlayer: plays IdleMusic"));
    }

    [Fact]
    public void DoorPushedShutEndsTheEventWithIdleMusic()
    {
        var goose = StartGame(25.1f);
        Run(1);
        Assert.Equal(1, Count("WindSound: plays"));
        Assert.Equal(1, Count("DoorOpenSound: plays"));
        Assert.Equal(1, Count("MusicPlayer: stops"));
        // Once the door opens, windChill cools the egg from 37.
        Assert.True(goose.eggTemp < 36.5f);
        Run(2.9f, "thebutton");
        Assert.True(Find<Animator>("Foot").GetBool("isGripping"));
        Assert.Equal(1, Count("DoorSlamSound: plays"));
        Assert.Equal(1, Count("WindSound: stops"));
        Assert.True(Find<SpriteRenderer>("doorClosed").enabled);
        Assert.False(Find<SpriteRenderer>("doorOpened").enabled);
        Run(1.5f);
        Assert.Null(GameObject.Find("DoorEvent"));
        Assert.Equal(2, Count("MusicPlayer: plays IdleMusic"));
        Assert.Equal(0, Count("DoorBreakSound: plays"));
    }

    [Fact]
    public void DoorHeldTooLongHeatsTheEggThenIsBlownAway()
    {
        var goose = StartGame(25.1f);
        Run(5, "thebutton");
        // Holding the door while it is open heats the egg into 41–42 within 5 s.
        Assert.InRange(goose.eggTemp, 41, 42);
        Run(1.8f, "thebutton");
        Assert.Equal(1, Count("DoorBreakSound: plays DoorBreakSound"));
        var door = GameObject.Find("doorOpened").transform;
        var x = door.position.x;
        Run(1);
        Assert.True(door.position.x < x - 1);
        Assert.InRange(goose.eggTemp, 44, 46.5f);
        Run(4.2f);
        Assert.Null(GameObject.Find("DoorEvent"));
        Assert.InRange(goose.eggTemp, 40.5f, 42);
        Assert.Equal(1, Count("DoorBreakSound: plays"));
    }

    // Jackie sits at y in the world, the neck below the head at her own y.
    [Theory]
    [InlineData(0)]
    [InlineData(-10)]
    public void NeckGrowsAndShrinksWithTheEggsHeat(float y)
    {
        // Jackie is still off here, but moving her carries the head and neck; Title holds a direct
        // reference to her.
        Find<StartScript>("Title").Jackie.transform.position = new Vector3(0, y, 0);
        var goose = StartGame();
        var necks = goose.GetComponent<GooseNeckScript>().gooseNecks;
        goose.eggTemp = 40;
        Run(0.5f);
        // At 40° the head sits 4 above Jackie with 4 neck pieces. At 38.2° it sits 2.2 above with
        // 3, and one "MoNeck" is destroyed.
        Assert.Equal(y + 4, Find<Transform>("Goosehead").position.y, 3);
        Assert.Equal(4, necks.Count);
        goose.eggTemp = 38.2f;
        Run(0.5f);
        Assert.Equal(y + 2.2f, Find<Transform>("Goosehead").position.y, 3);
        Assert.Equal(3, necks.Count);
        Assert.Equal(1, Count("MoNeck: destroyed"));
    }

    [Fact]
    public void OutcomeFollowsTheEggsTemperatureAgainstTheTolerance()
    {
        var goose = StartGame();
        // These temperatures lie just inside and outside 34 and 40: 33.9 is cold, 40.1 is hot, and
        // both ends count as a gosling.
        foreach (var (temp, cold, heat) in new[] { (33.9f, true, false), (34.1f, false, false), (39.9f, false, false), (40.1f, false, true) })
        {
            goose.eggTemp = temp;
            Run(1 / 60f);
            Assert.Equal((cold, heat, !cold && !heat), (goose.coldWon, goose.heatWon, goose.gooseWon));
        }
    }

    [Theory]
    [InlineData(30, "ColdEvent", "LizardMusic")]
    [InlineData(37, "BabyGooseEvent", "BabyMusic")]
    [InlineData(45, "HotEvent", "")]
    public void EggHatchesWhatItsTemperatureGives(float temp, string outcome, string music)
    {
        // A clock of 0.1 runs out within a few frames, so the hatch starts almost at once.
        var goose = StartGame(0.1f);
        goose.eggTemp = temp;
        Run(0.5f);
        Assert.True(Find<Animator>("Main Camera").GetBool("EggZoomMain"));
        Assert.True(Find<Animator>("Jackie").GetBool("Standing"));
        Assert.Null(GameObject.Find("Countdown"));
        Assert.Equal(1, Count("MusicPlayer: stops"));
        // The outcome appears only after eggCrackingTimer's 3 s.
        Assert.Null(GameObject.Find(outcome));
        Run(3);
        Assert.NotNull(GameObject.Find(outcome));
        // Exactly one of the four outcomes is active.
        Assert.Single(new[] { "HotEvent", "ColdEvent", "FoxEvent", "BabyGooseEvent" }, name => GameObject.Find(name) != null);
        // For the hot egg the name is empty, so every play line counts. The one counted is the
        // IdleMusic from loading, so no new music starts.
        Assert.Equal(1, Count("MusicPlayer: plays " + music));
        Run(5);
        Assert.True(Find<Animator>("Main Camera").GetBool("EndZoom"));
        Assert.NotNull(GameObject.Find("EndEvent"));
    }

    [Fact]
    public void HatchPicksTheFoxOverTheTemperatureWhenTheFoxTookTheEgg()
    {
        var goose = StartGame(0.1f);
        goose.eggTemp = 30;
        goose.foxWon = true;
        // foxWon wins over a cold egg.
        Run(3.5f);
        Assert.NotNull(GameObject.Find("FoxEvent"));
        Assert.Null(GameObject.Find("ColdEvent"));
        Assert.Equal(1, Count("MusicPlayer: plays FoxHatchesMusic"));
        Assert.True(Find<Animator>("Main Camera").GetBool("MoveToFox"));
        Assert.False(Find<Animator>("HatchFox").GetBool("FoxSpit"));
        Run(2);
        // The spit comes after EggScript's foxSpitTimer of 2 s.
        Assert.True(Find<Animator>("HatchFox").GetBool("FoxSpit"));
    }

    [Theory]
    [InlineData(37, "FadeInNormal", 3.1f)]
    [InlineData(45, "FadeInBlastZone", 3.1f)]
    [InlineData(37, "FadeInNormal", 0.5f)]
    public void EndingFadesThenStartsTheGameOver(float temp, string fade, float wait)
    {
        var goose = StartGame(0.1f);
        goose.eggTemp = temp;
        // 8.5 s covers the run-out clock and the 8 s eventTimer, so the end event is on.
        Run(8.5f);
        Assert.Equal(1, Count("Congradulations: plays"));
        var fades = Find<Animator>("EndEvent");
        Assert.True(fades.GetBool(fade));
        Assert.False(fades.GetBool(fade == "FadeInNormal" ? "FadeInBlastZone" : "FadeInNormal"));
        // The game restarts either after waiting 3.1 s or by pressing the button within 0.5 s.
        // Either way the scene loads a second time.
        Run(wait, wait < 3 ? new[] { "thebutton" } : new string[0]);
        Run(0.1f);
        Assert.Equal(2, Count("scene Main loaded"));
        Assert.NotNull(GameObject.Find("Title"));
        Assert.Null(GameObject.Find("Jackie"));
    }

    [Fact]
    public void MusicPlaysEachRequestOnceAndNoMusicKeepsItSilent()
    {
        var music = Find<MusicPlayerScript>("MusicPlayer");
        Run(1);
        Assert.Equal(1, Count("MusicPlayer: plays IdleMusic"));
        // noMusic stops the player, and a babyMusic request made while it is set plays nothing.
        music.noMusic = true;
        Run(1);
        Assert.Equal(1, Count("MusicPlayer: stops"));
        music.babyMusic = true;
        Run(1);
        Assert.Equal(1, Count("MusicPlayer: plays"));
        music.noMusic = false;
        music.babyMusic = true;
        Run(1);
        Assert.Equal(1, Count("MusicPlayer: plays BabyMusic"));
    }

    [Fact]
    public void FootGetsOneLegPastTheDoorwayAndGoesBelowHackyXPos()
    {
        StartGame(25.1f);
        Run(0.2f);
        var foot = GameObject.Find("Foot");
        // After 1.3 s of holding there is no leg copy yet; one appears by 2.3 s. The leg then
        // keeps the same x gap to the foot.
        Run(1.3f, "thebutton");
        Assert.Equal(0, Count("Leg(Clone): created"));
        Run(1, "thebutton");
        Assert.Equal(1, Count("Leg(Clone): created"));
        var leg = GameObject.Find("Leg(Clone)").transform;
        var step = foot.transform.position.x - leg.position.x;
        Run(0.3f, "thebutton");
        Assert.Equal(step, foot.transform.position.x - leg.position.x, 3);
        // x = -7 is below hackyXPos -6, so one frame removes both the foot and its leg.
        foot.transform.position = new Vector3(-7, -1, 0);
        Run(1 / 60f);
        Assert.Null(GameObject.Find("Foot"));
        Assert.Null(GameObject.Find("Leg(Clone)"));
    }
}
