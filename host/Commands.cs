/*
 * Runs one text command per line against the engine. Run splits the line on spaces and switches on
 * the first word, and each branch ends by running frames through Engine.Frame or Engine.Run.
 * Pointer commands share the static pointer and pressed fields, so a later move keeps a held press
 * and up releases at the last point. Tap and Drag find targets by object name through ScreenPoint,
 * Press calls a method by reflection, and Look prints what visible objects show. An empty line, an
 * unknown word, or a tap or drag whose object is not found runs no frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The host's commands; each runs at least one frame.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Last point sent to Input.Set. The up command and the end of a drag release here.
        /// </summary>
        static Vector3 pointer;
        /// <summary>
        /// Whether the pointer is held, so that a move after down stays a drag.
        /// </summary>
        static bool pressed;

        public static void Run(string line)
        {
            // RemoveEmptyEntries makes repeated spaces harmless: two spaces between tap and a name
            // still yield two words. Commands read their arguments by index, so each argument must
            // be given.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            switch (words[0])
            {
                case "wait":
                    Engine.Run(Number(words[1]));
                    break;
                case "down":
                case "move":
                    // down always presses, while move keeps the current state. After down 10 20
                    // and move 30 20 the pointer is still held at 30,20, and after up it is
                    // released there.
                    Pointer(new Vector3(Number(words[1]), Number(words[2]), 0), words[0] == "down" || pressed);
                    break;
                case "up":
                    Pointer(pointer, false);
                    break;
                case "tap":
                    Tap(words[1]);
                    break;
                case "drag":
                    Drag(words[1], words[2]);
                    break;
                case "pinch":
                    Pinch(Number(words[1]));
                    break;
                case "press":
                    // The argument is optional. Without it, only methods with no parameters match.
                    Press(words[1], words.Length > 2 ? words[2] : null);
                    break;
                case "look":
                    Look();
                    break;
                case "prefs":
                    foreach (var pref in PlayerPrefs.All)
                    {
                        Console.WriteLine(pref.Key + " = " + pref.Value);
                    }
                    // Printing the prefs changes nothing, but a frame still runs so this command
                    // also advances the game.
                    Engine.Frame();
                    break;
                default:
                    // An unknown word only prints a message, and no frame runs.
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }

        static float Number(string word)
        {
            // Invariant culture makes 0.5 parse the same under any machine locale. A word that is
            // not a number throws.
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        static void Pointer(Vector3 at, bool down)
        {
            // The state is stored before Input.Set so that up and Drag can reuse the last point.
            pointer = at;
            pressed = down;
            Input.Set(at, down);
            Engine.Frame();
        }

        /// <summary>
        /// The screen point of an active object (the centre of its box, if it has one).
        /// </summary>
        static Vector3? ScreenPoint(string name)
        {
            // GameObject.Find returns only active objects, so a hidden target is reported and the
            // command does nothing more.
            GameObject go = GameObject.Find(name);
            if (go == null)
            {
                Console.WriteLine("no active object " + name);
                return null;
            }
            Vector3 world = go.transform.position;
            BoxCollider2D box = go.GetComponent<BoxCollider2D>();
            if (box != null)
            {
                // The box offset is in local units, so it is scaled by the object's world scale:
                // an offset of (0,1) at scale 2 moves the point up 2 units. Rotation is not
                // applied.
                world += Vector3.Scale(box.offset, go.transform.lossyScale);
            }
            Vector3 screen = Camera.main.WorldToScreenPoint(world);
            // Depth is dropped so the result is a plain screen position.
            return new Vector3(screen.x, screen.y, 0);
        }

        static void Tap(string name)
        {
            Vector3? at = ScreenPoint(name);
            if (at != null)
            {
                // Presses and releases at the same point, each in its own frame.
                Pointer(at.Value, true);
                Pointer(at.Value, false);
            }
        }

        static void Drag(string name, string target)
        {
            Vector3? from = ScreenPoint(name);
            if (from == null)
            {
                return;
            }
            Pointer(from.Value, true);
            const int steps = 20;
            for (int i = 1; i <= steps; i++)
            {
                // The target is looked up again at each step, so a target that moves during the
                // drag is followed. If it vanishes, the loop stops and the release happens where
                // the pointer is.
                Vector3? to = ScreenPoint(target);
                if (to == null)
                {
                    break;
                }
                // Twenty steps from the start to the target: step 10 is halfway, and step 20 lands
                // on the target.
                Pointer(Vector3.Lerp(from.Value, to.Value, i / (float)steps), true);
            }
            // Releases at the last point reached, which is the target unless the loop broke early.
            Pointer(pointer, false);
        }

        static void Pinch(float distance)
        {
            Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            const int steps = 10;
            for (int i = 1; i <= steps; i++)
            {
                // half is each touch's distance from the centre, and it changes by distance/20 per
                // step. For 200 it goes from 110 at step 1 to 200 at step 10, so the gap between
                // the touches grows by 200. For -200 it goes from 190 down to 100. step is the
                // matching per-frame movement of each touch.
                float half = 100 + (Math.Max(0, -distance) + distance * i / steps) / 2, step = distance / steps / 2;
                Input.SetTouches(
                    new Touch { position = centre - Vector2.right * half, deltaPosition = -Vector2.right * step },
                    new Touch { position = centre + Vector2.right * half, deltaPosition = Vector2.right * step });
                Engine.Frame();
            }
            // Setting no touches lifts both fingers, and a final frame lets the game see the
            // release.
            Input.SetTouches();
            Engine.Frame();
        }

        /// <summary>
        /// A UI button or event trigger: the public method on the first active behaviour that has it.
        /// </summary>
        static void Press(string method, string argument)
        {
            // Only root objects are walked. Their children are reached through
            // GetComponentsInChildren, so each behaviour is visited once.
            foreach (GameObject go in Engine.Objects.Where(o => o.transform.parent == null))
            {
                foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>())
                {
                    // Takes the first public instance method with this name whose parameter count
                    // is 0 or 1, matching whether an argument was given. No later overload is
                    // tried.
                    MethodInfo m = b.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (argument == null ? 0 : 1));
                    if (m != null)
                    {
                        // The text argument is converted to the parameter's type, so 3 becomes int
                        // 3 for an int parameter and true becomes a bool.
                        object[] args = argument == null ? null : new[] { Convert.ChangeType(argument, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
                        try
                        {
                            m.Invoke(b, args);
                        }
                        catch (TargetInvocationException e)
                        {
                            // As a UI event in the engine: printed, and the game goes on.
                            Console.WriteLine("exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                        }
                        Engine.Frame();
                        // Only the first match is invoked, followed by one frame.
                        return;
                    }
                }
            }
            Console.WriteLine("nothing active has " + method);
            Engine.Frame();
        }

        /// <summary>
        /// A line per active object that shows something.
        /// </summary>
        static void Look()
        {
            Camera camera = Camera.main;
            // Objects are filtered by activeInHierarchy, so children of inactive parents are
            // skipped.
            foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
                Text text = go.GetComponent<Text>();
                Image image = go.GetComponent<Image>();
                if (sprite == null && text == null && image == null)
                {
                    continue;
                }
                Vector3 world = go.transform.position;
                string line = go.name + " at " + world;
                if (camera != null)
                {
                    Vector3 screen = camera.WorldToScreenPoint(world);
                    // Screen coordinates are truncated to whole pixels.
                    line += " screen " + (int)screen.x + " " + (int)screen.y;
                }
                if (go.transform.eulerAngles.z != 0)
                {
                    line += " angle " + go.transform.eulerAngles.z.ToString("0.0", CultureInfo.InvariantCulture);
                }
                // Only the x scale is printed, and only when any axis differs from one.
                if (go.transform.localScale != Vector3.one)
                {
                    line += " scale " + go.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture);
                }
                if (sprite != null)
                {
                    // A disabled renderer is still listed, marked hidden, along with its colour's
                    // alpha.
                    line += " sprite " + (sprite.sprite == null ? "none" : sprite.sprite.name) + (sprite.enabled ? "" : " (hidden)")
                        + " alpha " + sprite.color.a.ToString("0.00", CultureInfo.InvariantCulture);
                }
                if (text != null)
                {
                    line += " text \"" + text.text + "\"";
                }
                if (image != null)
                {
                    line += " image " + (image.sprite == null ? "none" : image.sprite.name) + " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
                }
                Console.WriteLine(line);
            }
            // One frame runs after all lines are printed.
            Engine.Frame();
        }
    }
}
