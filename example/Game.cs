// The start: does the engine's part for the scripts. It makes the menu and farm scenes' objects, sends
// Unity's messages (Awake, Start, Update, OnTriggerEnter, the buttons' handlers) and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the objects of whichever scene is open, in the order they were made. That order is the
/// order in which Start and Frame send messages. Menu is non-null only while the menu scene is up,
/// and Play, Show and Frame branch on it.
/// </summary>
public class Game
{
    /// <summary>
    /// Make appends every object here and OpenFarm empties it, so the list holds exactly the
    /// current scene's objects and nothing else receives messages.
    /// </summary>
    public List<GameObject> Objects = new List<GameObject>();
    public MenuManager Menu;
    public GameObject Tractor, Panel, Plougher, Hint, Barn;

    /// <summary>
    /// Each argument seeds PlayerPrefs before the menu opens: "Level3=1" stores 1 under Level3.
    /// Then the menu is printed and each stdin line is played and its result printed until input
    /// ends.
    /// </summary>
    public static void Main(string[] args)
    {
        foreach (string arg in args)
        {
            string[] pair = arg.Split('=');
            // "a=b=1" splits into three pieces and "Level3=" fails TryParse, so both are reported
            // as skipped and store nothing.
            if (pair.Length == 2 && int.TryParse(pair[1], out int value))
            {
                PlayerPrefs.SetInt(pair[0], value);
            }
            else
            {
                Console.WriteLine("Skipped " + arg + ": not KEY=N");
            }
        }
        Game game = new Game();
        game.OpenMenu();
        Console.WriteLine(game.Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(game.Play(line));
        }
    }

    /// <summary>
    /// The scene name is set first so that Frame's later comparison starts from "Menu". Every
    /// MenuManager field is wired before Start(), so the Awake and Start messages find them already
    /// assigned.
    /// </summary>
    public void OpenMenu()
    {
        SceneManager.LoadScene("Menu");
        Menu = Make("Canvas").AddComponent<MenuManager>();
        Menu.Menu = Make("Menu");
        Menu.LevelSelection = Make("LevelSelection");
        Menu.SettingsPanel = Make("SettingsPanel");
        Menu.RateUspanel = Make("RateUspanel");
        Menu.MorePanel = Make("MorePanel");
        Menu.Loading = Make("Loading");
        // Buttons Level1..Level15 sit under LevelSelection, and level N is at index N-1; Play and
        // Show index LevelButtons that way.
        Menu.LevelButtons = Enumerable.Range(1, 15).Select(level => MakeButton("Level" + level, Menu.LevelSelection)).ToArray();
        Menu.LeftRight_butt = MakeButton("LeftRight", Menu.SettingsPanel);
        // Arrows becomes LeftRight's first child, the one the tests read with GetChild(0) to check
        // its colour.
        Make("Arrows", Menu.LeftRight_butt.gameObject).AddComponent<Image>();
        Menu.Steering_butt = MakeButton("Steering", Menu.SettingsPanel);
        Menu.Tilt_butt = MakeButton("Tilt", Menu.SettingsPanel);
        Menu.Loading_slider = Make("Loading_slider", Menu.Loading).AddComponent<Slider>();
        Start();
    }

    /// <summary>
    /// Dropping Menu sends Play and Show to their farm branches and stops Frame from reopening the
    /// farm.
    /// </summary>
    public void OpenFarm()
    {
        Objects.Clear();
        Menu = null;
        Panel = Make("InstructionsManual");
        // Show reads this Text for the panel line.
        Panel.AddComponent<Text>();
        Panel.AddComponent<TextTyper>();
        Tractor = Make("Tractor");
        Tractor.AddComponent<Collider>();
        // The farm starts at 120; the field tests expect 5 after the first field entry.
        Tractor.AddComponent<RCCCarControllerV2>().maxspeed = 120;
        Tractor.AddComponent<ForInstructions>().InstructionsManual = Panel;
        Plougher = Make("Plougher");
        Forhonor forhonor = Plougher.AddComponent<Forhonor>();
        forhonor.InstructionsManual = Panel;
        // One object serves both as Game.Hint, which Show reports, and as the script's Text field.
        Hint = forhonor.Text = Make("HintText");
        // One trigger per tag, each with a Collider, which is what Play's "enter" looks for.
        foreach (string tag in new[] { "M1-1", "M2-1", "M3-1", "M4-1", "M5-1", "TerrainTexture" })
        {
            GameObject trigger = Make(tag);
            trigger.tag = tag;
            trigger.AddComponent<Collider>();
        }
        Make("Counter").AddComponent<Empty>();
        Barn = Make("Barn");
        // Barn sits at z 10 and its walls at x 2, 4 and 6 under it. So Wall3's vertex UnitX lands
        // at (7,0,10) once the parent chain is applied.
        Barn.transform.localPosition = new Vector3(0, 0, 10);
        Barn.AddComponent<MeshFilter>().sharedMesh = Triangle();
        for (int part = 1; part <= 3; part++)
        {
            GameObject wall = Make("Wall" + part, Barn);
            wall.transform.localPosition = new Vector3(part * 2, 0, 0);
            wall.AddComponent<MeshFilter>().sharedMesh = Triangle();
        }
        // Added last, after Barn and all three walls already carry meshes.
        Barn.AddComponent<MeshCombiner>();
        Start();
    }

    /// <summary>
    /// A null parent leaves the object at the root; every made object joins Objects and so receives
    /// messages.
    /// </summary>
    GameObject Make(string name, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent?.transform;
        Objects.Add(made);
        return made;
    }

    /// <summary>
    /// The Image is added alongside the Button because Show reads each control button's Image
    /// colour.
    /// </summary>
    Button MakeButton(string name, GameObject panel)
    {
        GameObject button = Make(name, panel);
        button.AddComponent<Image>();
        return button.AddComponent<Button>();
    }

    // A blank placeholder for the farm's art: one triangle.
    Mesh Triangle()
    {
        return new Mesh { vertices = new[] { Vector3.Zero, Vector3.UnitX, Vector3.UnitY }, triangles = new[] { 0, 1, 2 } };
    }

    /// <summary>
    /// Every object gets Awake before any gets Start, the engine's ordering between these two
    /// calls.
    /// </summary>
    void Start()
    {
        Objects.ForEach(made => made.SendMessage("Awake"));
        Objects.ForEach(made => made.SendMessage("Start"));
    }

    /// <summary>
    /// A fixed 0.02 s step means 50 frames make one second of script time. Only objects active at
    /// the start of the frame get Update. The loop runs over a copy, so scripts may change activity
    /// or objects meanwhile.
    /// </summary>
    public void Frame()
    {
        Time.deltaTime = 0.02f;
        foreach (GameObject made in Objects.Where(made => made.activeSelf).ToList())
        {
            made.SendMessage("Update");
        }
        // Once a script renames the scene to "Transporter", the farm replaces the menu after all
        // of that frame's Updates. Menu being null afterwards keeps this from running twice.
        if (Menu != null && SceneManager.GetActiveScene().name == "Transporter")
        {
            OpenFarm();
        }
    }

    // Carries out one input line and returns what the player sees after it.
    public string Play(string line)
    {
        // Empty entries are removed, so "frames  3" still reads as two words; an empty line gives
        // verb "".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        int number = 0;
        // A negative count runs no frames but still returns Show.
        if (verb == "frames" && words.Length == 2 && int.TryParse(words[1], out number))
        {
            for (int frame = 0; frame < number; frame++)
            {
                Frame();
            }
        }
        else if (verb == "click" && Menu != null && words.Length >= 2)
        {
            // DeclaredOnly limits the lookup to MenuManager's own public instance methods, so
            // Component's GetComponent methods are not reachable as buttons.
            MethodInfo handler = typeof(MenuManager).GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // The words after the handler name must match its parameter count. A single argument
            // must be a level from 1 to 15: "click LevelSelectionFunc 4" passes with number 4,
            // while "click Play 3" fails if Play takes no parameters.
            if (handler == null || handler.GetParameters().Length != words.Length - 2 || (words.Length == 3 && !(int.TryParse(words[2], out number) && number >= 1 && number <= 15)))
            {
                return "Skipped: no menu button " + string.Join(" ", words.Skip(1));
            }
            // number stays 0 for buttons without an argument, so only a level click is checked
            // against its button's interactable flag.
            if (number > 0 && !Menu.LevelButtons[number - 1].interactable)
            {
                return "Level " + number + " is locked: nothing happens\n" + Show();
            }
            // A handler without parameters is invoked with no arguments, and the stub drops
            // number.
            Menu.gameObject.SendMessage(words[1], number);
        }
        else if (verb == "enter" && Tractor != null && words.Length == 2)
        {
            // The first match in creation order that is still active, carries the tag and has a
            // Collider. A trigger the scripts deactivate can't be entered again.
            GameObject trigger = Objects.FirstOrDefault(made => made.activeSelf && made.tag == words[1] && made.GetComponent<Collider>() != null);
            if (trigger == null)
            {
                return "No trigger tagged " + words[1] + " here\n" + Show();
            }
            // Stands in for a physics trigger contact: the tractor's scripts receive the trigger's
            // Collider.
            Tractor.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
        }
        else if (verb == "hitch" && Tractor != null)
        {
            // Only the hierarchy changes and no message is sent, so scripts notice the hitch on
            // later frames.
            Plougher.transform.parent = Tractor.transform;
        }
        else
        {
            // Unknown verbs land here, as do verbs of the other scene, such as "click" on the
            // farm.
            return "Skipped: " + line + " (not known in this scene)";
        }
        return Show();
    }

    public string Show()
    {
        if (Menu != null)
        {
            GameObject[] panels = { Menu.Menu, Menu.LevelSelection, Menu.SettingsPanel, Menu.RateUspanel, Menu.MorePanel, Menu.Loading };
            Button[] controls = { Menu.LeftRight_butt, Menu.Steering_butt, Menu.Tilt_butt };
            // Panels appear in a fixed order. A control counts as yellow only when its Image
            // colour equals Color.yellow in all four components, and the bar is printed with two
            // decimals.
            return "Menu | panels: " + string.Join(", ", panels.Where(panel => panel.activeSelf).Select(panel => panel.name))
                + " | open levels: " + string.Join(" ", Enumerable.Range(1, 15).Where(level => Menu.LevelButtons[level - 1].interactable))
                + " | yellow: " + string.Join(", ", controls.Where(button => button.GetComponent<Image>().color == Color.yellow).Select(button => button.gameObject.name))
                + " | loading bar: " + Menu.Loading_slider.value.ToString("0.00");
        }
        // Counts are read from Barn's own mesh; the triangle count is the index count divided by
        // 3.
        Mesh combined = Barn.GetComponent<MeshFilter>().sharedMesh;
        return "Farm (level " + PlayerPrefs.GetInt("Level") + ") | panel: \"" + Panel.GetComponent<Text>().text + "\"\n"
            + "  max speed: " + Tractor.GetComponent<RCCCarControllerV2>().maxspeed + " | hint shown: " + (Hint.activeSelf ? "yes" : "no")
            + " | barn mesh: " + combined.vertices.Length + " vertices, " + combined.triangles.Length / 3 + " triangles";
    }
}
