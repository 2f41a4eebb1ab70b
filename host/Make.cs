using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>Makes the objects of a scene in code, as a scene file would hold them.</summary>
    public static class Make
    {
        public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
        {
            GameObject o = new GameObject(name, parent);
            o.transform.position = new Vector3(x, y, 0);
            return o;
        }

        public static T With<T>(GameObject o) where T : Component, new()
        {
            return o.GetComponent<T>() ?? o.AddComponent<T>();
        }

        /// <summary>A panel: shown by name in show while active.</summary>
        public static GameObject Panel(string name, GameObject parent = null)
        {
            GameObject o = Obj(name, parent);
            Host.panels.Add(o);
            return o;
        }

        public static Text Label(string name, GameObject parent = null, string text = "")
        {
            Text t = With<Text>(Obj(name, parent));
            t.text = text;
            return t;
        }

        public static Image Img(string name, GameObject parent = null)
        {
            return With<Image>(Obj(name, parent));
        }

        /// <summary>A button; each listener runs on a tap, in order, as Unity's onClick does.</summary>
        public static Button Btn(string name, GameObject parent, params UnityAction[] listeners)
        {
            Button b = With<Button>(Obj(name, parent));
            With<Image>(b.gameObject);
            foreach (UnityAction l in listeners) b.onClick.AddListener(l);
            return b;
        }

        public static Slider Slide(string name, GameObject parent, float min, float max, float value)
        {
            Slider s = With<Slider>(Obj(name, parent));
            s.maxValue = max;
            s.minValue = min;
            s.value = value;
            return s;
        }

        public static Sprite[] Sprites(string prefix, int count)
        {
            return Enumerable.Range(0, count).Select(k => new Sprite(prefix + k)).ToArray();
        }

        public static GameObject[] Particles(string prefix, int count, GameObject parent = null)
        {
            return Enumerable.Range(0, count).Select(k => { GameObject o = Obj(prefix + k, parent); With<ParticleSystem>(o); return o; }).ToArray();
        }

        /// <summary>
        /// The board path: 36 waypoints on a ring of nine squares a side, one unit apart; waypoint 0
        /// is the start square. Host.waypoints keeps them for show.
        /// </summary>
        public static Waypoint[] Waypoints()
        {
            Waypoint[] w = new Waypoint[36];
            for (int k = 0; k < 36; k++)
            {
                int side = k / 9, step = k % 9;
                float x = side == 0 ? step : side == 1 ? 9 : side == 2 ? 9 - step : 0;
                float y = side == 0 ? 0 : side == 1 ? step : side == 2 ? 9 : 9 - step;
                w[k] = With<Waypoint>(Obj("Waypoint" + k, null, x, y));
            }
            Host.waypoints = w;
            return w;
        }

        /// <summary>
        /// One tile on the square of each property card of the board data, named as the card,
        /// showing the unowned sprite.
        /// </summary>
        public static GameObject[] Tiles(Sprite unowned)
        {
            XmlDocument board = new XmlDocument();
            board.LoadXml(Resources.Load<TextAsset>("BoardData").text);
            return board.SelectNodes("board/card").Cast<XmlElement>()
                .Where(card => card.GetAttribute("kind") == "property")
                .Select(card =>
                {
                    Vector3 at = Host.waypoints[int.Parse(card.GetAttribute("index"))].transform.position;
                    GameObject tile = Obj(card.GetAttribute("name"), null, at.x, at.y);
                    With<SpriteRenderer>(tile).sprite = unowned;
                    return tile;
                }).ToArray();
        }

        /// <summary>A token on waypoint 0 with a sprite and its mover; Host.tokens keeps it for show.</summary>
        public static T Token<T>(string name) where T : Component, new()
        {
            GameObject o = Obj(name, null, Host.waypoints[0].transform.position.x, Host.waypoints[0].transform.position.y);
            With<SpriteRenderer>(o);
            Host.tokens.Add(o);
            return With<T>(o);
        }

        /// <summary>
        /// The die in the board's middle: "Dice" (sprite and body) draws the face and "collider"
        /// above it, with the dice sound, takes the swipe. The scene adds its roller to "Dice".
        /// </summary>
        public static GameObject Die()
        {
            GameObject dice = Obj("Dice", null, 4.5f, 4.5f);
            With<SpriteRenderer>(dice);
            With<Rigidbody2D>(dice);
            GameObject collider = Obj("collider", null, 4.5f, 4.5f);
            With<AudioSource>(collider);
            With<Rigidbody>(collider);
            return dice;
        }

        /// <summary>The die's sprites: faces 0 to 5 show one to six pips, 6 to 10 are blurs of the roll.</summary>
        public static Sprite[] DieFaces()
        {
            return Enumerable.Range(0, 11).Select(k => new Sprite(k < 6 ? "face" + (k + 1) : "blur" + k)).ToArray();
        }
    }
}
