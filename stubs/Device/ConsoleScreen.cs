// Stand-in for the phone's screen and the player's hands, on a console: the UI is printed as text and
// commands read from standard input tap, drag and type on it by object path.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Prints the active canvases, the topmost first, with their texts, buttons, sliders, input fields, scroll
    /// views, touch areas, images and bare objects, each by the path that reaches it; and runs the player's commands.
    /// </summary>
    public static class ConsoleScreen
    {
        public const string Commands =
            "commands: screen | tap PATH | press PATH [DX DY] | drag DX DY | release [PATH] | type PATH TEXT | back | wait SECONDS | quit\n" +
            "PATH is an object path as printed, or its unique end (\"a b\" quotes spaces); DX DY are pixels from the pressed object's centre.";

        private static readonly ConcurrentQueue<string> _lines = new ConcurrentQueue<string>();
        private static readonly Regex _tokens = new Regex("\"([^\"]*)\"|(\\S+)");
        private static TextWriter _output = Console.Out;
        private static int _printIn = -1;
        private static bool _quit;

        /// <summary>Reads commands from <paramref name="input"/> on a background thread; the end of input quits.</summary>
        public static void Start(TextReader input, TextWriter output)
        {
            _output = output;
            _output.WriteLine(Commands);
            _printIn = 2;
            new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                    _lines.Enqueue(line);
                _lines.Enqueue("quit");
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Called between frames (by <see cref="EngineLoop.RunRealtime"/>): runs the next command that came in and
        /// prints the screen two frames after the last one, when its effect shows. False once the player quits.
        /// </summary>
        public static bool Update()
        {
            if (_printIn > 0 && --_printIn == 0)
                _output.WriteLine(Render());
            if (!_quit && _lines.TryDequeue(out var line))
            {
                _printIn = 2;
                var reply = Execute(line);
                if (!string.IsNullOrEmpty(reply))
                    _output.WriteLine(reply);
            }
            return !_quit;
        }

        /// <summary>Runs one command line; returns what to tell the player.</summary>
        public static string Execute(string line)
        {
            var args = _tokens.Matches(line).Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
            if (args.Count == 0)
                return null;
            GameObject target = null;
            string problem = null;
            if (args.Count > 1 && (args[0] == "tap" || args[0] == "press" || args[0] == "type" || args[0] == "release"))
            {
                target = Find(args[1], out problem);
                if (target == null)
                    return problem;
            }

            switch (args[0])
            {
                case "screen":
                    _printIn = -1;
                    return Render();
                case "tap" when target != null:
                    return TouchScreen.Tap(target) ? null : "cannot be touched: " + args[1];
                case "press" when target != null:
                    return TouchScreen.Press(target, Point(args, 2)) ? null : "cannot be touched: " + args[1];
                case "drag" when args.Count == 3:
                    return TouchScreen.Drag(Point(args, 1)) ? null : "press first";
                case "release":
                    return TouchScreen.Release(target) ? null : "press first";
                case "type" when target != null && args.Count > 2:
                    return Type(target, string.Join(" ", args.Skip(2)));
                case "back":
                    Input.PressKey(KeyCode.Escape);
                    return null;
                case "wait" when args.Count == 2 && float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                    EngineLoop.Run(seconds);
                    return null;
                case "quit":
                    _quit = true;
                    return null;
                default:
                    return Commands;
            }
        }

        /// <summary>What the screen shows now.</summary>
        public static string Render()
        {
            var text = new StringBuilder();
            text.AppendFormat(CultureInfo.InvariantCulture, "--- screen at {0:0.0} s{1} ---\n", Time.time, Handheld.ActivityIndicatorShown ? ", busy" : "");
            var roots = Roots();
            foreach (var root in roots.OrderByDescending(t => t.GetComponentsInChildren<Canvas>().Select(c => c.sortingOrder).DefaultIfEmpty(int.MinValue).Max()))
            {
                var lines = new List<string>();
                Describe(root, Name(root, roots), lines);
                if (lines.Count == 0)
                    continue;
                text.Append("== ").Append(Name(root, roots)).Append('\n');
                foreach (var line in lines)
                    text.Append("  ").Append(line).Append('\n');
            }
            return text.ToString().TrimEnd('\n');
        }

        /// <summary>The active object at a printed path, or the only one whose path ends with it.</summary>
        public static GameObject Find(string path, out string problem)
        {
            var all = new List<KeyValuePair<string, GameObject>>();
            var roots = Roots();
            foreach (var root in roots)
                Collect(root, Name(root, roots), all);
            var found = all.Where(p => p.Key == path).ToList();
            if (found.Count == 0)
                found = all.Where(p => p.Key.EndsWith("/" + path, StringComparison.Ordinal)).ToList();
            problem = found.Count == 0 ? "no such object: " + path
                : found.Count > 1 ? "which one? " + string.Join(", ", found.Select(p => p.Key).Take(10)) : null;
            return found.Count == 1 ? found[0].Value : null;
        }

        private static string Type(GameObject target, string text)
        {
            var field = target.GetComponents<InputField>().FirstOrDefault();
            if (field != null)
            {
                if (!TouchScreen.Tap(target))
                    return "cannot be touched: " + target.name;
                if (!field.IsInteractable())
                    return "not interactable";
                field.text = text;
                return null;
            }
            var slider = target.GetComponents<Slider>().FirstOrDefault();
            if (slider == null)
                return "neither an input field nor a slider";
            if (!TouchScreen.Touchable(target) || !slider.IsInteractable())
                return "cannot be touched: " + target.name;
            if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                return "not a number: " + text;
            slider.value = value;
            return null;
        }

        private static Vector2 Point(List<string> args, int from)
        {
            float x = 0, y = 0;
            if (args.Count > from + 1)
            {
                float.TryParse(args[from], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
                float.TryParse(args[from + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
            }
            return new Vector2(x, y);
        }

        private static void Collect(Transform t, string path, List<KeyValuePair<string, GameObject>> all)
        {
            if (!t.gameObject.activeSelf)
                return;
            all.Add(new KeyValuePair<string, GameObject>(path, t.gameObject));
            for (var i = 0; i < t.childCount; i++)
                Collect(t.GetChild(i), path + "/" + Name(t.GetChild(i), null), all);
        }

        /// <summary>The object and its children, each visible one with what it shows; hidden canvases and groups are skipped.</summary>
        private static void Describe(Transform t, string path, List<string> lines)
        {
            var go = t.gameObject;
            if (!go.activeSelf || go.GetComponents<Canvas>().Any(c => !c.enabled) || go.GetComponents<CanvasGroup>().Any(g => g.alpha <= 0))
                return;

            var shown = new List<string>();
            foreach (var c in go.GetComponents<Component>())
            {
                if (c is Behaviour b && !b.enabled)
                    continue;
                var interactable = !(c is Selectable s) || s.IsInteractable() ? "" : " off";
                switch (c)
                {
                    case Text text when text.text.Length > 0:
                        shown.Add(Quote(text.text));
                        break;
                    case TMP_Text tmp when tmp.text.Length > 0:
                        shown.Add(Quote(tmp.text.Substring(0, Math.Min(tmp.text.Length, Math.Max(tmp.maxVisibleCharacters, 0)))));
                        break;
                    case Button _:
                        shown.Add("[button" + interactable + "]");
                        break;
                    case Slider slider:
                        shown.Add(string.Format(CultureInfo.InvariantCulture, "[slider{0} {1:0.##} in {2:0.##}..{3:0.##}]", interactable, slider.value, slider.minValue, slider.maxValue));
                        break;
                    case InputField field:
                        shown.Add("[input" + interactable + " " + Quote(field.text) + "]");
                        break;
                    case Image image when image.sprite != null:
                        shown.Add(image.fillAmount < 1 ? string.Format(CultureInfo.InvariantCulture, "[image {0} {1:0}%]", image.sprite.name, image.fillAmount * 100) : "[image " + image.sprite.name + "]");
                        break;
                    case ScrollRect _:
                        shown.Add("[scroll]");
                        break;
                    case IPointerDownHandler _ when !(c is Selectable):
                    case IBeginDragHandler _ when !(c is Selectable):
                        shown.Add("[touch]");
                        break;
                }
            }
            if (shown.Count == 0 && t.childCount == 0 && go.GetComponents<Component>().All(c => c is Transform))
                shown.Add("[shown]");
            if (shown.Count > 0)
                lines.Add(path + " " + string.Join(" ", shown.Distinct()));
            for (var i = 0; i < t.childCount; i++)
                Describe(t.GetChild(i), path + "/" + Name(t.GetChild(i), null), lines);
        }

        private static List<Transform> Roots()
        {
            return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.parent == null).ToList();
        }

        /// <summary>The object's name; the second and later siblings of one name get #2, #3...</summary>
        private static string Name(Transform t, List<Transform> roots)
        {
            var siblings = roots ?? Enumerable.Range(0, t.parent.childCount).Select(t.parent.GetChild).ToList();
            var same = siblings.Take(siblings.IndexOf(t)).Count(s => s.name == t.name);
            return same == 0 ? t.name : t.name + "#" + (same + 1);
        }

        private static string Quote(string text)
        {
            return "\"" + text.Replace("\n", "\\n") + "\"";
        }
    }
}
