/*
 * Drives the game from typed commands. Start hands BuildScene to the engine, loads the menu and
 * runs its first frame. Run splits a line into a command and its rest, finds the named UI object,
 * acts on it through the engine, and for most commands then advances a frame. Show reports the
 * current screen. BuildScene empties the static registries before a level's builder refills them
 * through Make, and Show drains the engine's played and error lists, so each report covers only
 * the current scene and only what happened since the last report. The quit flag is what the input
 * loop polls to stop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>
    /// Does the engine's part: builds scenes (1 menu, 2 online, 3 solo) and runs the typed commands
    /// tap, click, slide, type, swipe, wait, show and quit.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Filled by Make.Panel; show lists the active ones by name.
        /// </summary>
        public static readonly List<GameObject> panels = new List<GameObject>();
        /// <summary>
        /// Filled by Make.Token; show gives the square of each one.
        /// </summary>
        public static readonly List<GameObject> tokens = new List<GameObject>();
        /// <summary>
        /// Empty until a board scene calls Make.Waypoints, so Square matches nothing before then.
        /// </summary>
        public static Waypoint[] waypoints = new Waypoint[0];
        /// <summary>The owned tiles of the loaded scene: tile name to player.</summary>
        public static Func<IDictionary<string, int>> owners;
        /// <summary>
        /// Set only by the quit command; Program checks it after each line.
        /// </summary>
        public static bool quit;

        public static void Start()
        {
            // Reset so that a host started again after quit goes on running.
            quit = false;
            // Assigned before Load(1), so the builder is in place for the very first scene.
            Engine.sceneBuilder = BuildScene;
            Engine.Load(1);
            Engine.Frame();
        }

        static void BuildScene(int level)
        {
            // Make adds to these static lists as a scene is built, so they are emptied first;
            // otherwise show would still list the panels and tokens of the scene just left.
            panels.Clear();
            tokens.Clear();
            waypoints = new Waypoint[0];
            // Left null in the menu, so show prints no owners line there; each board scene sets it
            // again.
            owners = null;
            Engine.played.Clear();
            // A level other than 1 to 3 builds nothing.
            switch (level)
            {
                case 1: MenuScene.Build(); break;
                case 2: OnlineScene.Build(); break;
                case 3: SoloScene.Build(); break;
            }
        }

        /// <summary>Runs one command line and returns what it prints.</summary>
        public static string Run(string line)
        {
            // At most two pieces: "type Name big winner" gives "type" and "Name big winner", so
            // the text after the command keeps its inner spaces.
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return string.Empty;
            string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
            switch (words[0])
            {
                case "tap":
                    // The button's listeners run in the order Make.Btn added them.
                    Button button = Shown<Button>(rest);
                    if (button == null) return "no button " + rest + " on screen";
                    Engine.Guard(button.onClick.Invoke);
                    break;
                case "click":
                    // Unlike tap, any object may be clicked by name, such as a property tile, and
                    // it gets a mouse press from the engine.
                    GameObject target = GameObject.Find(rest);
                    if (target == null) return "no object " + rest + " on screen";
                    Engine.MouseDown(target);
                    break;
                case "slide":
                    // The last space splits name from value, so a name may hold spaces: "slide
                    // BidSlider 250" gives cut 9, name "BidSlider" and value 250. With no space,
                    // cut is -1, the slider stays null, and the usage text returns before the
                    // value is parsed.
                    int cut = rest.LastIndexOf(' ');
                    float value;
                    Slider slider = cut > 0 ? Shown<Slider>(rest.Substring(0, cut)) : null;
                    if (slider == null || !float.TryParse(rest.Substring(cut + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                        return "usage: slide SLIDER VALUE (a slider on screen)";
                    Engine.Guard(() => slider.value = value);
                    break;
                case "type":
                    // Field name, then all the remaining text; "type Name" alone gives one part,
                    // and the field is set to empty.
                    string[] parts = rest.Split(' ', 2);
                    InputField field = Shown<InputField>(parts[0]);
                    if (field == null) return "no field " + parts[0] + " on screen";
                    Engine.Guard(() =>
                    {
                        field.text = parts.Length > 1 ? parts[1] : string.Empty;
                        // onEndEdit is raised with the new text, as ending an edit would raise it,
                        // so the scene's listener sees the change.
                        field.onEndEdit.Invoke(field.text);
                    });
                    break;
                case "swipe":
                    // The swipe goes to "collider", the object Make.Die puts over the die.
                    GameObject die = GameObject.Find("collider");
                    if (die == null) return "no die on screen";
                    Vector2 at = (Vector2)die.transform.position;
                    // A Began touch at the die, one frame, then an Ended touch one unit right and
                    // half a unit up. The frame after the switch sees the release, so the gesture
                    // spans two frames.
                    Input.touches = new[] { new Touch { position = at, phase = TouchPhase.Began } };
                    Engine.Frame();
                    Input.touches = new[] { new Touch { position = at + new Vector2(1f, 0.5f), phase = TouchPhase.Ended } };
                    break;
                case "wait":
                    float seconds;
                    if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                        return "usage: wait SECONDS";
                    // wait, show and quit return early and skip the frame that follows the other
                    // commands.
                    Engine.Run(seconds);
                    return string.Empty;
                case "show":
                    return Show();
                case "quit":
                    Engine.Quit();
                    quit = true;
                    return string.Empty;
                default:
                    return "commands: tap BUTTON, click OBJECT, slide SLIDER VALUE, type FIELD TEXT, swipe, wait SECONDS, show, quit";
            }
            // Level taken before the frame, so a scene change caused by the command can be
            // spotted.
            int level = Engine.loadedLevel;
            Engine.Frame();
            // A scene loaded at the end of that frame gets its first frame before the next command,
            // as no tap can come sooner in Unity.
            if (Engine.loadedLevel != level) Engine.Frame();
            return string.Empty;
        }

        static T Shown<T>(string name) where T : class
        {
            GameObject o = GameObject.Find(name);
            return o == null ? null : o.GetComponent<T>();
        }

        /// <summary>What the screen would show now, and what played since the last show.</summary>
        public static string Show()
        {
            StringBuilder s = new StringBuilder();
            // Index 0 is blank, so scene numbers 1 to 3 index their names directly.
            string[] sceneNames = { "", "menu", "online game", "solo game" };
            s.AppendLine("scene " + Engine.loadedLevel + " (" + sceneNames[Engine.loadedLevel] + ")");
            // Only objects active in the hierarchy count as on screen for texts, buttons and
            // images.
            List<GameObject> shown = Engine.objects.Where(o => o.activeInHierarchy).ToList();
            s.AppendLine("panels: " + string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
            s.AppendLine("texts:");
            foreach (GameObject o in shown)
            {
                Text text = o.GetComponent<Text>();
                // Empty texts are left out.
                if (text != null && text.text.Length > 0) s.AppendLine("  " + o.name + ": " + text.text + Dimmed(o));
            }
            s.AppendLine("buttons: " + string.Join(", ", shown.Where(o => o.GetComponent<Button>() != null).Select(o => o.name + Dimmed(o))));
            // Button images are skipped, since buttons are listed above. An image with no sprite
            // or with alpha 0 is also left out, so the solo game's knocked-out covers appear only
            // once a script raises their alpha.
            s.AppendLine("images: " + string.Join(", ", shown.Where(o => o.GetComponent<Button>() == null).Select(o => o.GetComponent<Image>())
                .Where(i => i != null && i.sprite != null && i.color.a > 0).Select(i => i.name + "=" + i.sprite.name + Dimmed(i.gameObject))));
            GameObject dice = GameObject.Find("Dice");
            // The face is the sprite name on "Dice", for example face3 for three pips or blur7
            // during a roll.
            if (dice != null && dice.GetComponent<SpriteRenderer>()?.sprite != null)
                s.AppendLine("die: " + dice.GetComponent<SpriteRenderer>().sprite.name);
            if (tokens.Count > 0)
                s.AppendLine("tokens: " + string.Join(", ", tokens.Select(t => t.name + " " + Square(t))));
            if (owners != null)
                s.AppendLine("owners: " + string.Join(", ", owners().Select(kv => kv.Key + "=" + kv.Value + Tinted(kv.Key))));
            s.Append("played: " + string.Join(", ", Engine.played));
            // Cleared after printing, so each show lists only the entries added since the previous
            // one.
            Engine.played.Clear();
            if (Engine.errors.Count > 0)
            {
                // Each error appears as its type name and message, and the list is cleared the
                // same way.
                s.Append("\nscript errors: " + string.Join("; ", Engine.errors.Select(e => e.GetType().Name + ": " + e.Message)));
                Engine.errors.Clear();
            }
            return s.ToString();
        }

        /// <summary>A text or button drawn faded (alpha below full), as the scripts dim what is out of play.</summary>
        static string Dimmed(GameObject o)
        {
            // An object drawn at full alpha, or with no graphic, gets no mark.
            Graphic g = o.GetComponent<Graphic>();
            return g != null && g.color.a < 1f ? " (dimmed)" : string.Empty;
        }

        /// <summary>A tile drawn with a tint, as the solo game marks a sold-off tile.</summary>
        static string Tinted(string tile)
        {
            // Only red, green and blue are compared, so white at any alpha counts as untinted. The
            // tile is found by name, as Make.Tiles names each one after its card.
            Color32 c = GameObject.Find(tile).GetComponent<SpriteRenderer>().color;
            return c.r == 255 && c.g == 255 && c.b == 255 ? string.Empty : " (tinted)";
        }

        /// <summary>The square a token stands on, or "moving" between squares.</summary>
        static string Square(GameObject token)
        {
            // Waypoints are one unit apart, so at most one lies within 0.1 of a token. This is the
            // same distance at which the movers count a waypoint as reached.
            for (int k = 0; k < waypoints.Length; k++)
                if (Vector3.Distance(token.transform.position, waypoints[k].transform.position) <= 0.1f)
                    return "on " + k;
            return "moving";
        }
    }
}
