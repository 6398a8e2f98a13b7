// Passes a user's typed commands to the game, one a line, as the engine passes input in; see the
// README for the list.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityGameApp;
using UnityStandardAssets.CrossPlatformInput;

public class Commands
{
    /// <summary>
    /// The writer that every report and complaint goes to; Program passes Console.Out.
    /// </summary>
    private readonly TextWriter output;

    public Commands(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>
    /// Runs one command line: the first word picks the command and the rest are its arguments.
    /// Commands that drive the game run their own frames through Engine.Frame, so input set here is
    /// in place for those frames and cleared afterwards.
    /// </summary>
    public void Run(string line)
    {
        // Splits on spaces and drops the empty pieces, so "tap  10 20" with two spaces still gives
        // three words; a blank or all-space line gives none and does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }

        // Every word after the command is also read as a number in invariant culture, so "1.5"
        // means one and a half on any machine; a word that is not a number becomes 0. "tap 100
        // 200" gives [100, 200], and "click PlayButton" gives [0].
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0).ToArray();
        switch (words[0])
        {
            case "load":
                SceneManager.LoadScene(words[1]);
                break;
            case "frames":
                // Stops early once the game asks to quit, so Program's loop can end. "frames 2.5"
                // runs three frames, because i takes 0, 1 and 2 while it is below 2.5.
                for (int i = 0; i < numbers[0] && !Application.quitRequested; i++)
                {
                    Engine.Frame();
                }

                break;
            case "key":
                // The key is held for exactly one frame: it must match a KeyCode member name, and
                // after the frame every held key is released.
                Input.heldKeys.Add(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame();
                Input.heldKeys.Clear();
                break;
            case "swipe":
                // A swipe takes three frames: the finger goes down at the first point, is Moved at
                // the second and lifts there. "swipe 0 0 300 0" is a drag from (0,0) to (300,0).
                Touch(numbers[0], numbers[1], TouchPhase.Began);
                Touch(numbers[2], numbers[3], TouchPhase.Moved);
                Touch(numbers[2], numbers[3], TouchPhase.Ended);
                break;
            case "tap":
                // A tap is two frames at one point, down then up, with no Moved phase between
                // them.
                Touch(numbers[0], numbers[1], TouchPhase.Began);
                Touch(numbers[0], numbers[1], TouchPhase.Ended);
                break;
            case "click":
                // Only a button that is active in its hierarchy and interactable counts. With
                // several of one name, the first in Engine's object order wins, and a locked
                // button is reported like a missing one.
                Button button = Active<Button>().FirstOrDefault(b => b.name == words[1] && b.interactable);
                if (button == null)
                {
                    this.output.WriteLine("no button to click: " + words[1]);
                }
                else
                {
                    // Runs the listeners Scenes added, the same handler a real click would call.
                    button.onClick.Invoke();
                }

                break;
            case "set":
                // Every word after the name is joined by single spaces, so "set NameField Red Fox"
                // gives "Red Fox".
                string value = string.Join(" ", words.Skip(2));
                // Each active input field of that name gets the text directly, and no change event
                // fires.
                Active<InputField>().Where(f => f.name == words[1]).ToList().ForEach(f => f.text = value);
                // A dropdown changes only if one of its options has exactly that text. Its value
                // becomes that option's index, which fires onValueChanged when the index differs;
                // "set ControlsDropdown Tilt" picks index 2.
                Active<Dropdown>().Where(d => d.name == words[1] && d.options.Any(o => o.text == value)).ToList().ForEach(d => d.value = d.options.FindIndex(o => o.text == value));
                break;
            case "trigger":
                // Each contact command sends the player the message a physics event would. A
                // trigger passes the target's Collider; a controller hit or a collision passes a
                // new object whose gameObject is the target.
                this.Contact(words[1], target => target.GetComponent<Collider>(), "OnTriggerEnter");
                break;
            case "hit":
                this.Contact(words[1], target => new ControllerColliderHit { gameObject = target }, "OnControllerColliderHit");
                break;
            case "collide":
                this.Contact(words[1], target => new Collision { gameObject = target }, "OnCollisionEnter");
                break;
            case "show":
                this.Show();
                break;
            default:
                this.output.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// One finger at a point for one frame.
    /// </summary>
    private static void Touch(float x, float y, TouchPhase phase)
    {
        // The touch is in Input.touches only for the frame run here; it is emptied afterwards, so
        // the next frame sees no finger.
        Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase } };
        Engine.Frame();
        Input.touches = new Touch[0];
    }

    /// <summary>
    /// The components of type T on objects active in their hierarchy, in Engine.SceneObjects order;
    /// objects without one are skipped.
    /// </summary>
    private static IEnumerable<T> Active<T>() => Engine.SceneObjects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).Where(c => c != null);

    /// <summary>
    /// The first object tagged Player, or null when there is none.
    /// </summary>
    private static GameObject Player() => GameObject.FindGameObjectsWithTag(ItemTags.Player).FirstOrDefault();

    /// <summary>
    /// The player touches the nearest scene object with the tag.
    /// </summary>
    private void Contact(string tag, Func<GameObject, object> contact, string message)
    {
        GameObject player = Player();
        // Takes the tagged object closest to the player: with tagged objects at (0,0,5) and
        // (0,0,2) and the player at the origin, the one at (0,0,2) is chosen.
        GameObject target = GameObject.FindGameObjectsWithTag(tag).OrderBy(go => Vector3.Distance(go.transform.position, player.transform.position)).FirstOrDefault();
        if (target == null)
        {
            this.output.WriteLine("nothing tagged " + tag);
            return;
        }

        // DontRequireReceiver sends the message without an error even when the player has no
        // method of that name.
        player.SendMessage(message, contact(target), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Prints a snapshot of the scene, player, camera, UI, score, settings, sounds and virtual
    /// input, one item a line.
    /// </summary>
    private void Show()
    {
        this.output.WriteLine("scene " + Engine.ActiveScene);
        // Only root objects are listed, grouped by name. A lone object shows its position and a
        // group shows its count, as "GoldCoin [GoldPointItem] x 3"; the tag printed is that of the
        // first object in the group.
        foreach (IGrouping<string, GameObject> group in Engine.SceneObjects().Where(go => go.transform.parent == null).GroupBy(go => go.name))
        {
            GameObject first = group.First();
            string where = group.Count() == 1 ? " " + first.transform.position : " x " + group.Count();
            this.output.WriteLine("  " + group.Key + " [" + first.tag + "]" + where);
        }

        GameObject player = Player();
        if (player != null)
        {
            this.output.WriteLine("player " + player.name + " at " + player.transform.position + " facing " + player.transform.forward);
            Animator animator = player.GetComponent<Animator>();
            // Parameters are sorted by name and printed in invariant culture, so the line reads
            // the same on any machine.
            this.output.WriteLine("animator " + string.Join(" ", animator.parameters.OrderBy(p => p.Key).Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }

        // Found by the name Scenes gives the camera.
        GameObject camera = Engine.SceneObjects().FirstOrDefault(go => go.name == "Camera");
        if (camera != null)
        {
            this.output.WriteLine("camera at " + camera.transform.position);
        }

        foreach (MaterialController glow in Active<MaterialController>())
        {
            // The red channel is printed with two decimals, as "0.50".
            this.output.WriteLine("material " + glow.Material.name + " red " + glow.Material.color.r.ToString("F2", CultureInfo.InvariantCulture));
        }

        Score score = GameManager.instance.Score;
        GameSettings settings = GameManager.instance.Settings;
        this.output.WriteLine("state " + GameManager.instance.State + ", level " + score.Level + ", points " + score.Points + " of " + score.CurrentLevelMaxPoint + ", lives " + score.Lives);
        this.output.WriteLine("settings name " + settings.PlayerName + ", " + settings.SoundMode + ", " + settings.PlayerType + ", " + settings.ControlType + ", " + settings.Difficulty
            + ", last level " + settings.LastLevel + ", high score " + settings.HighScore);
        // Text objects whose direct parent is a button are skipped, because the button line below
        // prints that label.
        foreach (Text text in Active<Text>().Where(t => t.transform.parent == null || t.transform.parent.GetComponent<Button>() == null))
        {
            this.output.WriteLine("text " + text.name + ": " + text.text);
        }

        foreach (InputField field in Active<InputField>())
        {
            this.output.WriteLine("field " + field.name + ": " + field.text);
        }

        foreach (Dropdown dropdown in Active<Dropdown>())
        {
            // A value past the last option prints as "#" followed by the index, not as an option
            // text.
            this.output.WriteLine("dropdown " + dropdown.name + ": " + (dropdown.value < dropdown.options.Count ? dropdown.options[dropdown.value].text : "#" + dropdown.value)
                + " of " + string.Join("/", dropdown.options.Select(o => o.text)));
        }

        foreach (Button button in Active<Button>())
        {
            PlayerTypeButtonScript type = button.GetComponent<PlayerTypeButtonScript>();
            Text label = button.GetComponentInChildren<Text>();
            // "(locked)" marks a button that cannot be clicked; "(selected)" comes only from a
            // PlayerTypeButtonScript.
            this.output.WriteLine("button " + button.name + (label != null ? " \"" + label.text + "\"" : "") + (button.interactable ? "" : " (locked)") + (type != null && type.IsSelected ? " (selected)" : ""));
        }

        AudioSource audio = SoundManagerController.instance.GetComponent<AudioSource>();
        // Lists the clips played since the last show and then clears them, so each show reports
        // only the sounds of the commands in between.
        this.output.WriteLine("sounds " + string.Join(" ", audio.played.Select(c => c.name)));
        audio.played.Clear();
        this.output.WriteLine("input Horizontal=" + CrossPlatformInputManager.GetAxis("Horizontal") + " Jump=" + Button("Jump") + " Space=" + Button("Space"));
    }

    /// <summary>
    /// "down" while the button is pressed, "up" once it is released, and "-" when it has never been
    /// set.
    /// </summary>
    private static string Button(string name) => CrossPlatformInputManager.GetButtonDown(name) ? "down" : CrossPlatformInputManager.GetButtonUp(name) ? "up" : "-";
}
