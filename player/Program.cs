using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ConsolePlayer
{
    // The host's part: loads the game's first scene, runs its frames at a fixed step and turns the lines of standard
    // input into what a user does (see Usage). Saves and settings are kept in one folder from one run to the next.
    public static class Program
    {
        const float Step = 1f / 60f;

        const string Usage = @"Commands, one a line:
  click NAME       click the active button or toggle named NAME (or showing the text NAME); ROW/NAME: the one in ROW
  key NAME         press a key for one frame (Escape, Tab, E, Left Mouse Button...)
  hold NAME N      hold a key down for N frames (a long press)
  type NAME TEXT   type TEXT into an input field and end the edit (or pick a drop-down's option, set a slider)
  look NAME        put the crosshair on the object NAME (nothing: on nothing); ROW/NAME: the one in ROW
  wait N           run N frames (60 a second)
  screen           print the texts on screen
  quit             leave";

        public static int Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "run");
            Directory.CreateDirectory(folder);
            Host.RunDirectory = Path.GetFullPath(folder);
            // The game keeps its saves in Saves/ under the working folder, as beside Unity's player.
            Directory.SetCurrentDirectory(Host.RunDirectory);
            // and reads its own files there too (the radio stations' list, Data/radios.txt), as an install has them.
            Directory.CreateDirectory("Data");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", "radios.txt"), Path.Combine("Data", "radios.txt"), true);
            Console.WriteLine("Saves and settings in " + Host.RunDirectory);
            Console.WriteLine(Usage);

            Scenes.Register();
            SceneManager.LoadScene(Scenes.First);

            if (Console.IsInputRedirected)
            {
                string line;
                while (!Host.QuitRequested && (line = Console.ReadLine()) != null && Run(line))
                {
                }
                return 0;
            }
            // At a terminal the game runs in real time while it waits for the next line.
            BlockingCollection<string> lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            while (!Host.QuitRequested && !lines.IsCompleted)
            {
                if (lines.TryTake(out string line, (int)(Step * 1000)))
                {
                    if (!Run(line))
                    {
                        break;
                    }
                }
                else
                {
                    Frame();
                }
            }
            return 0;
        }

        static void Frame(int n = 1)
        {
            for (int i = 0; i < n && !Host.QuitRequested; i++)
            {
                Host.Frame(Step);
            }
        }

        // Runs one line; false once the user quits.
        internal static bool Run(string line)
        {
            string url = Application.lastOpenedURL;
            bool more = Command(line);
            if (Application.lastOpenedURL != url)
            {
                Console.WriteLine("(the browser opens " + Application.lastOpenedURL + ")");
            }
            return more;
        }

        static bool Command(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return true;
            }
            Console.WriteLine("> " + line);
            string[] words = line.Split(' ', 2);
            string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
            switch (words[0].ToLowerInvariant())
            {
                case "click":
                    Click(rest);
                    break;
                case "key":
                    Host.PressKey(rest);
                    Frame();
                    Host.ReleaseKeys();
                    break;
                case "hold":
                    string[] held = rest.Split(' ');
                    Host.PressKey(string.Join(" ", held.Take(held.Length - 1)));
                    Frame(int.TryParse(held[held.Length - 1], out int frames) ? frames : 1);
                    Host.ReleaseKeys();
                    break;
                case "type":
                    string[] field = rest.Split(' ', 2);
                    Type(field[0], field.Length > 1 ? field[1] : string.Empty);
                    break;
                case "look":
                    Look(rest);
                    break;
                case "wait":
                    Frame(int.TryParse(rest, out int n) ? n : 1);
                    return true;
                case "screen":
                    Console.Write(Screen(out _));
                    return true;
                case "quit":
                    return false;
                default:
                    Console.WriteLine(Usage);
                    return true;
            }
            Frame();
            return true;
        }

        // The live objects of the loaded scenes, in hierarchy order.
        static GameObject[] Live()
        {
            return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).SelectMany(Walk).ToArray();
        }

        static System.Collections.Generic.IEnumerable<GameObject> Walk(Transform t)
        {
            if (!t.gameObject.activeSelf || (Build.s_shownWith.TryGetValue(t.gameObject, out GameObject panel) && !(panel && panel.activeInHierarchy)))
            {
                yield break;
            }
            // A screen in the world (a PC's monitor: a canvas under no UI) is read only while the player looks at it (through its camera).
            if (t.parent && !(t.parent is RectTransform) && t.GetComponent<Canvas>() is Canvas canvas && !(GameController.Get() && GameController.Get().GetCurrentGameState() == PCBS.GameState.LookingAtMonitorState
                && canvas.worldCamera && canvas.worldCamera.gameObject.activeInHierarchy))
            {
                yield break;
            }
            yield return t.gameObject;
            foreach (Transform child in t)
            {
                foreach (GameObject go in Walk(child))
                {
                    yield return go;
                }
            }
        }

        static bool Named(GameObject go, string name)
        {
            if (string.Equals(go.name, name, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            string label = Label(go);
            // (a non-breaking space, as between a number and its unit, is typed as a space)
            return label != null && string.Equals(label.Replace('\u00A0', ' '), name.Replace('\u00A0', ' '), StringComparison.OrdinalIgnoreCase);
        }

        // The first text inside, or without one the first picture's name (a wallpaper's)
        static string Label(GameObject go)
        {
            return go.GetComponentsInChildren<Text>().Select(t => t.text.Trim()).FirstOrDefault(t => t.Length > 0)
                ?? go.GetComponentsInChildren<Image>().Select(i => i.sprite ? i.sprite.name : "").FirstOrDefault(n => n.Length > 0);
        }

        // A mouse click: pointer down, up and click on the first object from the one named up that handles clicks. A name
        // as ROW/NAME is the one inside the row named or labelled ROW.
        static void Click(string name)
        {
            int slash = name.IndexOf('/');
            string row = slash > 0 ? name.Substring(0, slash) : null;
            // (a leading / is part of the name: a folder's row)
            name = name.Substring(slash > 0 ? slash + 1 : 0);
            // The last of those nearest to their row
            GameObject target = Live().Where(go => go.GetComponent<IPointerClickHandler>() != null && Named(go, name) && RowDistance(go, row) >= 0)
                .OrderByDescending(go => RowDistance(go, row)).LastOrDefault();
            if (!target)
            {
                Console.WriteLine("No active button named " + name);
                return;
            }
            PointerEventData data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
            foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>())
            {
                h.OnPointerDown(data);
            }
            foreach (IPointerUpHandler h in target.GetComponents<IPointerUpHandler>())
            {
                h.OnPointerUp(data);
            }
            foreach (IPointerClickHandler h in target.GetComponents<IPointerClickHandler>())
            {
                h.OnPointerClick(data);
            }
        }

        // How many levels up the row named or labelled `row` is (0 without a row, -1 if none).
        static int RowDistance(GameObject go, string row)
        {
            int distance = 1;
            for (Transform t = go.transform.parent; row != null && t; t = t.parent, distance++)
            {
                if (Named(t.gameObject, row))
                {
                    return distance;
                }
            }
            return row == null ? 0 : -1;
        }

        static void Type(string name, string text)
        {
            GameObject target = Live().LastOrDefault(go => string.Equals(go.name, name, StringComparison.OrdinalIgnoreCase)
                && (go.GetComponent<InputField>() || go.GetComponent<Dropdown>() || go.GetComponent<Slider>() || go.GetComponent<TMPro.TMP_InputField>()));
            if (!target)
            {
                Console.WriteLine("No active input field named " + name);
            }
            else if (target.GetComponent<InputField>() is InputField input)
            {
                input.text = text;
                input.onEndEdit.Invoke(input.text);
            }
            else if (target.GetComponent<TMPro.TMP_InputField>() is TMPro.TMP_InputField tmp)
            {
                tmp.ActivateInputField();
                tmp.text = text;
                tmp.DeactivateInputField();
            }
            else if (target.GetComponent<Dropdown>() is Dropdown dropdown)
            {
                int index = dropdown.options.FindIndex(o => string.Equals(o.text, text, StringComparison.OrdinalIgnoreCase));
                if (index < 0)
                {
                    Console.WriteLine("No option " + text + ": " + string.Join(", ", dropdown.options.Select(o => o.text)));
                }
                else
                {
                    dropdown.value = index;
                }
            }
            else if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            {
                target.GetComponent<Slider>().value = value;
            }
        }

        // The object named NAME (ROW/NAME: the one inside ROW).
        static void Look(string name)
        {
            int slash = name.IndexOf('/');
            string row = slash > 0 ? name.Substring(0, slash) : null;
            string named = name.Substring(slash + 1);
            Collider collider = name.Length == 0 ? null
                : Live().Where(go => string.Equals(go.name, named, StringComparison.OrdinalIgnoreCase) && RowDistance(go, row) >= 0)
                    .Select(go => go.GetComponentInChildren<Collider>()).LastOrDefault(c => c != null);
            // else the pointer on a UI element
            GameObject element = name.Length == 0 || collider ? null : Live().Where(go => go.transform is RectTransform && Named(go, named) && RowDistance(go, row) >= 0)
                .OrderByDescending(go => RowDistance(go, row)).LastOrDefault();
            if (name.Length > 0 && collider == null && element == null)
            {
                Console.WriteLine("Nothing to look at named " + name);
            }
            Hover(element);
            Host.LookedAt = collider;
            // The mouse cursor on it too, where the view's camera shows it
            if (collider && Camera.main)
            {
                InputModule.SetLocalCursorPos(Camera.main.WorldToScreenPoint(collider.bounds.center));
            }
        }

        static GameObject s_hovered;

        // The pointer leaves the element it was on (exit, on it and its parents) and enters the new one.
        static void Hover(GameObject element)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            foreach (IPointerExitHandler h in Up(s_hovered).SelectMany(go => go.GetComponents<IPointerExitHandler>()))
            {
                h.OnPointerExit(data);
            }
            s_hovered = element;
            foreach (IPointerEnterHandler h in Up(element).SelectMany(go => go.GetComponents<IPointerEnterHandler>()))
            {
                h.OnPointerEnter(data);
            }
        }

        static System.Collections.Generic.IEnumerable<GameObject> Up(GameObject go)
        {
            for (Transform t = go ? go.transform : null; t; t = t.parent)
            {
                yield return t.gameObject;
            }
        }

        // The screen in text: the texts shown, buttons in brackets, toggles with their tick, fields with their value.
        // The screen's lines, also as a list (for the tests).
        internal static string Screen(out string[] lines)
        {
            string screen = Screen();
            lines = screen.Split('\n').Select(l => l.Trim()).ToArray();
            return screen;
        }

        static string Screen()
        {
            StringBuilder sb = new StringBuilder("--- " + SceneManager.GetActiveScene().name + " ---\n");
            foreach (GameObject go in Live())
            {
                string shown = Shown(go);
                if (!string.IsNullOrEmpty(shown))
                {
                    int depth = 0;
                    for (Transform t = go.transform.parent; t; t = t.parent)
                    {
                        depth++;
                    }
                    sb.Append(new string(' ', 2 * Math.Min(depth, 8))).Append(shown.Replace("\n", "\n" + new string(' ', 2 * Math.Min(depth, 8) + 2))).Append('\n');
                }
            }
            // The lit LEDs of the PC at hand (at its bench, or looked at) in the colour the view shows them
            Component pc = UnityEngine.Object.FindObjectsOfType<WorkStation>().FirstOrDefault(w => w.m_slot && w.m_slot.orbitCamera && w.m_slot.orbitCamera.isActiveAndEnabled)
                ?? (Host.LookedAt ? (Component)Host.LookedAt.GetComponentInParent<WorkStation>() ?? Host.LookedAt.GetComponentInParent<Case>() : null);
            foreach (LED led in pc ? pc.GetComponentsInChildren<LED>() : new LED[0])
            {
                foreach (Material lit in led.m_renderers.Where(r => r).SelectMany(r => r.sharedMaterials).Where(m => m && m.IsKeywordEnabled("_EMISSION")))
                {
                    Color glow = lit.GetColor("_EmissionColor");
                    Color32 colour = glow / new[] { 1f, glow.r, glow.g, glow.b }.Max();
                    sb.AppendFormat("(light: {0} #{1:X2}{2:X2}{3:X2})\n", led.name, colour.r, colour.g, colour.b);
                }
            }
            if (Host.LookedAt)
            {
                sb.Append("(looking at ").Append(Host.LookedAt.name).Append(")\n");
            }
            return sb.Append("---\n").ToString();
        }

        static string Shown(GameObject go)
        {
            string label = Label(go);
            string named = label == null || string.Equals(label, go.name, StringComparison.OrdinalIgnoreCase) ? go.name : go.name + ": " + label;
            if (go.GetComponent<Toggle>() is Toggle toggle)
            {
                return (toggle.isOn ? "[x] " : "[ ] ") + named + (toggle.interactable ? "" : " (disabled)");
            }
            if (go.GetComponent<InputField>() is InputField input)
            {
                return go.name + ": [" + input.text + "]";
            }
            if (go.GetComponent<TMPro.TMP_InputField>() is TMPro.TMP_InputField tmp)
            {
                return go.name + ": [" + tmp.text + "]";
            }
            if (go.GetComponent<Dropdown>() is Dropdown dropdown)
            {
                return go.name + ": <" + (dropdown.value < dropdown.options.Count ? dropdown.options[dropdown.value].text : "") + ">";
            }
            if (go.GetComponent<Slider>() is Slider slider)
            {
                return go.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture);
            }
            if (go.GetComponent<Button>() is Button button)
            {
                return "[" + named + "]" + (button.interactable ? "" : " (disabled)");
            }
            // A text under a button or toggle is shown unless it is the label; under a field, drop-down or slider, never
            Selectable owner = go.GetComponentInParent<Selectable>();
            if (go.GetComponent<Text>() is Text text && text.enabled && text.text.Trim().Length > 0 && !(owner is Button || owner is Toggle
                ? owner.GetComponentsInChildren<Text>().FirstOrDefault(t => t.text.Trim().Length > 0) == text : owner is InputField || owner is Dropdown || owner is Slider))
            {
                return go.name == "Text" || go.name == "label" ? text.text.Trim() : go.name + ": " + text.text.Trim();
            }
            // A picture by its name (one made from a file, unnamed, by its size), and how full it is when partly filled (a star, a bar)
            if (go.GetComponent<Image>() is Image image && (image.sprite || image.fillAmount < 1))
            {
                string picture = !image.sprite ? "" : string.IsNullOrEmpty(image.sprite.name) ? $" (picture {image.sprite.rect.width}x{image.sprite.rect.height})" : " " + image.sprite.name;
                return go.name + ":" + picture + (image.fillAmount < 1 ? " " + image.fillAmount.ToString("0%", CultureInfo.InvariantCulture) : "");
            }
            return null;
        }
    }
}
