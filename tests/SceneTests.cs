/*
 * Runs the example Game in-process against the stub engine and checks what a player would see.
 * Each test gets a fresh Game, cleared PlayerPrefs, Next_int of 0 and console output captured in
 * Printed. It then drives the game with Play commands and checks the Show line, the printed text
 * and the stored prefs. MenuTests open the menu scene and follow it to the farm, while FarmTests
 * start directly with OpenFarm. At 0.02 s a frame, "frames 50" is one second of script time.
 */
using System;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// PlayerPrefs and the other statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTests
{
    public StringWriter Printed = new StringWriter();
    public Game Game = new Game();

    /// <summary>
    /// xUnit builds a new instance for each test, so this constructor resets the shared statics and
    /// redirects Console before every test.
    /// </summary>
    public SceneTests()
    {
        PlayerPrefs.DeleteAll();
        Gamemanager.Next_int = 0;
        Console.SetOut(Printed);
    }

    public string PanelText()
    {
        return Game.Panel.GetComponent<Text>().text;
    }

    // The work a prompt names after "start": "ploughing" for "... start ploughing the land", "" for no prompt.
    public string PromptedWork()
    {
        // Text without " start " yields its own first word, and an empty panel yields "".
        return PanelText().Split(" start ").Last().Split(' ')[0];
    }
}

public class MenuTests : SceneTests
{
    [Fact]
    public void MenuOpensWithTheSavedLevelsAndControlsAndRequestsAnAd()
    {
        // Level 1 is expected open with no key. Level9 stored as 0 stays locked, and Controls
        // unset reads 0, which the expected line shows as LeftRight yellow.
        PlayerPrefs.SetInt("Level3", 1);
        PlayerPrefs.SetInt("Level15", 1);
        PlayerPrefs.SetInt("Level9", 0);
        Game.OpenMenu();
        Assert.Equal("Menu | panels: Menu | open levels: 1 3 15 | yellow: LeftRight | loading bar: 0.00", Game.Show());
        Assert.Equal(Color.yellow, Game.Menu.LeftRight_butt.transform.GetChild(0).GetComponent<Image>().color);
        // The ad stub prints "requested" from RequestInterstitial.
        Assert.Contains("requested", Printed.ToString());
    }

    [Fact]
    public void NextInt1OpensOnLevelSelection()
    {
        Gamemanager.Next_int = 1;
        Game.OpenMenu();
        Assert.StartsWith("Menu | panels: LevelSelection |", Game.Show());
    }

    [Fact]
    public void InterstitialIsShownOnceWhenTheBarPassesHalfAndTheBarStops()
    {
        Game.OpenMenu();
        // After 49 frames nothing has been shown. After 149 frames there is exactly one showing
        // and two requests, and the bar stays at 0.51 through the remaining frames.
        Game.Play("frames 49");
        Assert.DoesNotContain("shown", Printed.ToString());
        Game.Play("frames 100");
        Assert.Single(Regex.Matches(Printed.ToString(), "shown"));
        Assert.Equal(2, Regex.Matches(Printed.ToString(), "requested").Count);
        Assert.EndsWith("loading bar: 0.51", Game.Show());
    }

    [Theory]
    [InlineData("Play", "Back", "LevelSelection", null)]
    [InlineData("Settings", "Okay", "SettingsPanel", null)]
    [InlineData("RateUS", "RateNo", "RateUspanel", null)]
    [InlineData("RateUS", "YesRate", "RateUspanel", "details?id=")]
    [InlineData("More", "NoMore", "MorePanel", null)]
    [InlineData("More", "Yesmore", "MorePanel", "developer?id=")]
    public void PanelOpensAndItsAnswerReturnsToTheMenu(string open, string answer, string panel, string page)
    {
        Game.OpenMenu();
        // Each row opens a panel and answers it. Only the two rows with a page expect the browser
        // stub's line.
        Assert.Contains("panels: " + panel + " |", Game.Play("click " + open));
        Assert.Contains("panels: Menu |", Game.Play("click " + answer));
        // With page null this checks "", which always passes, so the next line is what checks that
        // no browser line was printed.
        Assert.Contains(page ?? "", Printed.ToString());
        Assert.Equal(page != null, Printed.ToString().Contains("Browser"));
    }

    [Fact]
    public void ChosenLevelIsSavedAndTransporterLoadsPastNineTenths()
    {
        PlayerPrefs.SetInt("Level5", 1);
        Game.OpenMenu();
        Game.Play("frames 60");
        // A locked level returns early from Play, so no Level pref is written.
        Assert.StartsWith("Level 4 is locked", Game.Play("click LevelSelectionFunc 4"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level"));
        Assert.Contains("panels: Menu, Loading |", Game.Play("click LevelSelectionFunc 5"));
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
        // 38 frames after the click the menu is still up; by the 40th, Frame has seen
        // "Transporter" and opened the farm.
        Game.Play("frames 38");
        Assert.NotNull(Game.Menu);
        Game.Play("frames 2");
        Assert.StartsWith("Farm (level 5)", Game.Show());
    }

    [Fact]
    public void LevelChosenBeforeTheAdStillLoadsTransporter()
    {
        Game.OpenMenu();
        Game.Play("click Play");
        // The level is clicked on frame 0, before the ad is shown, and the farm is still expected
        // within 100 frames.
        Game.Play("click LevelSelectionFunc 1");
        Game.Play("frames 100");
        Assert.Contains("shown", Printed.ToString());
        Assert.StartsWith("Farm (level 1)", Game.Show());
    }

    [Theory]
    [InlineData("LeftRight", 0)]
    [InlineData("Steering", 1)]
    [InlineData("Tilt", 2)]
    public void ControlChoiceIsSavedAndShownYellowAtTheNextOpening(string control, int code)
    {
        // A different control is stored first, so the click has to change it: code 2 starts from
        // 0.
        PlayerPrefs.SetInt("Controls", (code + 1) % 3);
        Game.OpenMenu();
        Game.Play("click Settings");
        Assert.Contains("yellow: " + control + " |", Game.Play("click " + control));
        Assert.Equal(code, PlayerPrefs.GetInt("Controls"));
        // Only LeftRight's Arrows child is expected to follow the choice.
        Assert.Equal(code == 0 ? Color.yellow : Color.white, Game.Menu.LeftRight_butt.transform.GetChild(0).GetComponent<Image>().color);
        // PlayerPrefs is static, so a new Game reads the saved choice.
        Game = new Game();
        Game.OpenMenu();
        Assert.Contains("yellow: " + control + " |", Game.Show());
    }

    [Theory]
    [InlineData("QuitALL")]
    [InlineData("Yesquit")]
    public void QuitButtonQuitsTheApplication(string button)
    {
        Game.OpenMenu();
        Game.Play("click " + button);
        Assert.Contains("Application: quits", Printed.ToString());
    }
}

public class FarmTests : SceneTests
{
    [Theory]
    [InlineData("M1-1", "The first step")]
    [InlineData("M2-1", "The second step")]
    [InlineData("M3-1", "The third step")]
    [InlineData("M4-1", "Its time to harvest")]
    [InlineData("M5-1", "drop them off in the Silo")]
    public void WaypointTypesItsMessageOnce(string tag, string words)
    {
        // 300 frames give 6 s, 200 letters at the default Delay. A second entry is expected to
        // find no trigger with that tag.
        Game.OpenFarm();
        Game.Play("enter " + tag);
        Game.Play("frames 300");
        Assert.Contains(words, PanelText());
        Assert.StartsWith("No trigger tagged " + tag, Game.Play("enter " + tag));
    }

    [Fact]
    public void MessageIsTypedLetterByLetterAndANewOneReplacesIt()
    {
        Game.OpenFarm();
        // 10 frames give Elapsed 0.2, and 0.2 / 0.03 is 6.67, so 6 letters show. The new message
        // restarts at 0, and 5 frames give 0.1 / 0.03 = 3.33, so 3 letters show.
        Game.Play("enter M1-1");
        Game.Play("frames 10");
        Assert.Equal("Welcom", PanelText());
        Game.Play("enter M4-1");
        Game.Play("frames 5");
        Assert.Equal("Con", PanelText());
    }

    [Theory]
    [InlineData(1, "ploughing")]
    [InlineData(7, "planting")]
    [InlineData(13, "sprinkling")]
    [InlineData(4, "")]
    public void FirstFieldEntryPromptsByLevelAndCapsTheSpeed(int level, string work)
    {
        // Level 4 is expected to prompt nothing. Clearing the panel and resetting the speed show
        // that a second entry changes neither.
        PlayerPrefs.SetInt("Level", level);
        Game.OpenFarm();
        Game.Play("enter TerrainTexture");
        Game.Play("frames 100");
        Assert.Equal(work, PromptedWork());
        Assert.Equal(5, Game.Tractor.GetComponent<RCCCarControllerV2>().maxspeed);
        Game.Tractor.GetComponent<RCCCarControllerV2>().maxspeed = 120;
        Game.Panel.GetComponent<TextTyper>().Messenger("");
        Game.Play("enter TerrainTexture");
        Game.Play("frames 100");
        Assert.Equal("", PanelText());
        Assert.Equal(120, Game.Tractor.GetComponent<RCCCarControllerV2>().maxspeed);
    }

    [Theory]
    [InlineData(6, "ploughing")]
    [InlineData(2, "seeding")]
    [InlineData(8, "spraying")]
    [InlineData(5, "")]
    public void HitchHidesTheHintAndPromptsOnlyOnce(int level, string work)
    {
        // The hint is expected to show after one frame and to be gone within 200 frames of
        // hitching. Clearing the panel then shows that no second prompt follows.
        PlayerPrefs.SetInt("Level", level);
        Game.OpenFarm();
        Game.Play("frames 1");
        Assert.True(Game.Hint.activeSelf);
        Game.Play("hitch");
        Game.Play("frames 200");
        Assert.False(Game.Hint.activeSelf);
        Assert.Equal(work, PromptedWork());
        Game.Panel.GetComponent<TextTyper>().Messenger("");
        Game.Play("frames 200");
        Assert.Equal("", PanelText());
    }

    [Fact]
    public void CounterIsResetWhenTheFarmStarts()
    {
        // The reset happens during OpenFarm's Awake and Start messages; no frame is run.
        Gamemanager.Next_int = 1;
        Game.OpenFarm();
        Assert.Equal(0, Gamemanager.Next_int);
    }

    [Fact]
    public void BarnMeshesAreCombinedAtTheirWorldPlaces()
    {
        // Four three-vertex meshes give 12 vertices, and their triangles 0,1,2 are offset by 0, 3,
        // 6 and 9 to give 0..11. Index 10 is the second vertex of the fourth mesh, Wall3's UnitX:
        // (1+6, 0, 0+10).
        Game.OpenFarm();
        Mesh combined = Game.Barn.GetComponent<MeshFilter>().sharedMesh;
        Assert.Equal(12, combined.vertices.Length);
        Assert.Equal(new Vector3(7, 0, 10), combined.vertices[10]);
        Assert.Equal(Enumerable.Range(0, 12), combined.triangles);
    }
}
