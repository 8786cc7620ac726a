// The start: does what the Unity player does for the game. It hands the engine the builders of scene 0 and
// scene 1, runs frames of 1/60 s and turns typed lines into taps, swipes, key presses and button presses.
using System;
using System.IO;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class Host {
    readonly TextWriter output;
    /// <summary>
    /// How many entries of Engine.Sounds show has printed already: with 3 printed and 5 recorded,
    /// the next show lists only the last two and sets this to 5.
    /// </summary>
    int soundsShown;

    /// <summary>
    /// Starts the game afresh, as a new process of the player would: the game's statics are as at load.
    /// </summary>
    public Host(TextWriter output) {
        this.output = output;
        Engine.Log = output;
        Engine.SceneBuilder = Scenes.Build;
        // The MVC tables and Utilities.Is_First are reset before Boot, so a second Host in the
        // same process starts from the same state as the first.
        MVC.Models.Clear();
        MVC.Views.Clear();
        MVC.CommandMap.Clear();
        Utilities.Is_First = true;
        Engine.Boot();
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command line; false once the game has quit.
    /// </summary>
    public bool Execute(string line) {
        // At most three words, and the third keeps its spaces, so "type UI/RedeemCode/input AB 12"
        // gives the field the text "AB 12".
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "";
        switch(words.Length == 0 ? "" : words[0]) {
            case "":
                break;
            case "wait":
                Engine.Run(float.Parse(arg));
                break;
            case "tap":
                Engine.Tap(float.Parse(arg), float.Parse(words[2]));
                Engine.Frame();
                break;
            case "key":
                Engine.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                Engine.Frame();
                break;
            case "swipe":
                // Screen.width and Screen.height are ints, so the centre is rounded down: a 1081
                // by 1920 screen gives (540, 960).
                Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
                // Any word but left, right or up, including none, gives a downward swipe of 300
                // pixels.
                Vector2 way = arg == "left" ? new Vector2(-300, 0) : arg == "right" ? new Vector2(300, 0)
                    : arg == "up" ? new Vector2(0, 300) : new Vector2(0, -300);
                Engine.Tap(centre.x, centre.y);
                EasyTouch.Swipe(centre, centre + way);
                Engine.Frame();
                break;
            case "click":
                Click(arg);
                break;
            case "type":
                Transform field = Find(arg);
                if(field == null) {
                    output.WriteLine("no object at " + arg);
                } else {
                    field.GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
                }
                break;
            case "background":
                Engine.ApplicationPause(true);
                Engine.Frame();
                break;
            case "foreground":
                Engine.ApplicationPause(false);
                Engine.Frame();
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
        // Checked after every command, so a quit brought on by a click or a wait is reported at
        // once.
        if(Engine.Quit) {
            output.WriteLine("the game has quit");
        }
        return !Engine.Quit;
    }

    /// <summary>
    /// The first word of a path names a root in Engine.Roots, the first with that name; the rest
    /// goes to Transform.Find, so "UI/Start/btnStart" finds root UI and then Start/btnStart. Null
    /// when either part is missing.
    /// </summary>
    static Transform Find(string path) {
        string[] parts = path.Split(new[] { '/' }, 2);
        GameObject root = Engine.Roots.FirstOrDefault(g => g.name == parts[0]);
        return root == null ? null : parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
    }

    /// <summary>
    /// Presses a button only as a player could: it must exist, be active in the hierarchy and have
    /// its Button component enabled. An exception from a listener is printed and the frame still
    /// runs.
    /// </summary>
    void Click(string path) {
        Transform t = Find(path);
        Button button = t == null ? null : t.GetComponent<Button>();
        if(button == null) {
            output.WriteLine("refused: no button at " + path);
        } else if(!t.gameObject.activeInHierarchy) {
            output.WriteLine("refused: " + path + " is not active");
        } else if(!button.enabled) {
            output.WriteLine("refused: " + path + " is disabled");
        } else {
            try {
                button.onClick.Invoke();
            } catch(Exception e) {
                output.WriteLine("Error: " + e);
            }
            Engine.Frame();
        }
    }

    void Show() {
        var game = Singleton<Game>.Instance;
        var model = MVC.GetModel<GameModel>();
        output.WriteLine("state: " + game.state);
        if(model != null) {
            output.WriteLine("score: " + model.Score + "  coins: " + model.Coin + "  best: " + Saver.GetHiScore());
        }
        // GameObject.Find returns only active objects, so this line is left out while either
        // runner is inactive or absent; the mesh stands for the role because Scenes names each
        // role mesh after its role.
        GameObject player = GameObject.Find("Player"), chaser = GameObject.Find("Pursuit");
        if(player != null && chaser != null) {
            output.WriteLine("player: " + player.transform.position + "  chaser: " + chaser.transform.position
                + "  role: " + player.GetComponent<MeshFilter>().mesh);
        }
        if(Camera.main != null) {
            output.WriteLine("camera: " + Camera.main.transform.position + "  field of view: " + Camera.main.fieldOfView);
        }
        if(Engine.Sounds.Count > soundsShown) {
            output.WriteLine("sounds: " + string.Join(", ", Engine.Sounds.Skip(soundsShown)));
            soundsShown = Engine.Sounds.Count;
        }
        // Only active roots carrying a View are walked; each active direct child is printed as a
        // header such as [UI/Run], with its active descendants below it.
        foreach(GameObject root in Engine.Roots.Where(r => r.activeSelf && r.GetComponent<View>() != null)) {
            foreach(Transform panel in root.transform) {
                if(panel.gameObject.activeSelf) {
                    output.WriteLine("[" + root.name + "/" + Line(panel) + "]");
                    ShowTree(panel, "  ");
                }
            }
        }
        foreach(string label in Engine.GuiLabels) {
            output.WriteLine("label: " + label);
        }
    }

    /// <summary>
    /// Depth-first, two more spaces per level; an inactive child is skipped together with
    /// everything under it.
    /// </summary>
    void ShowTree(Transform t, string indent) {
        foreach(Transform child in t) {
            if(!child.gameObject.activeSelf) {
                continue;
            }
            output.WriteLine(indent + Line(child));
            ShowTree(child, indent + "  ");
        }
    }

    static string Line(Transform t) {
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        Graphic graphic = t.GetComponent<Graphic>();
        // overrideSprite, when set, is the sprite an Image draws, so it is named first. A Text
        // named txtScore holding 12 gives "txtScore: 12".
        Sprite sprite = image == null ? null : image.overrideSprite ?? image.sprite;
        return t.name + (text != null ? ": " + text.text : "") + (sprite != null ? " <" + sprite.name + ">" : "")
            + (graphic != null && graphic.color.a == 0 ? " (invisible)" : "") + (t.GetComponent<Button>() != null ? " (button)" : "");
    }
}
