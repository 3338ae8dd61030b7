using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

//The player's part: starts the game and turns typed commands into the input that Unity's event
//system would give, a frame for each pointer event.

public static class Player
{
    public static void Main(string[] args)
    {
        Begin(args);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.Write(Command(line));
        }
    }

    /// <summary>
    /// Starts the program anew, as Unity's player would: the screen size from -screen-width and
    /// -screen-height, then MainScene.
    /// </summary>
    public static void Begin(params string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Screen.width = Option(args, "-screen-width", 1920);
        Screen.height = Option(args, "-screen-height", 1080);
        Scenes.Register();
        Engine.Start("MainScene");
    }

    /// <summary>
    /// Runs one typed command and returns what it prints.
    /// </summary>
    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        string name = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "press": return Pointer(name, target => Send(target, ExecuteEvents.pointerDownHandler));
            case "release": return Pointer(name, target => Send(target, ExecuteEvents.pointerUpHandler));
            case "enter": return Pointer(name, target => Send(target, ExecuteEvents.pointerEnterHandler));
            case "exit": return Pointer(name, target => Send(target, ExecuteEvents.pointerExitHandler));
            case "click":
                return Pointer(name, target => Send(target, ExecuteEvents.pointerDownHandler),
                    target => { Send(target, ExecuteEvents.pointerUpHandler); Send(target, ExecuteEvents.pointerClickHandler); });
            case "type": return Type(words);
            case "wait": return Wait(name);
            case "show": return Show(name);
            default: return "Unknown command \"" + words[0] + "\": press, release, click, enter, exit, type, wait, show or quit.\n";
        }
    }

    private static int Option(string[] args, string name, int fallback)
    {
        int i = Array.IndexOf(args, name);
        return i >= 0 && i + 1 < args.Length ? int.Parse(args[i + 1]) : fallback;
    }

    private static void Send<T>(GameObject target, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler =>
        ExecuteEvents.ExecuteHierarchy(target, new PointerEventData(), function);

    /// <summary>
    /// Points at the object: each event runs in a frame of its own.
    /// </summary>
    private static string Pointer(string name, params Action<GameObject>[] events)
    {
        GameObject target = Hit(name);
        if (target == null)
        {
            return "Nothing called \"" + name + "\" can be pointed at here.\n";
        }
        foreach (Action<GameObject> input in events)
        {
            Engine.Frame(() => input(target));
        }
        return "";
    }

    /// <summary>
    /// The object that a pointer on NAME hits: of those with that name or text, the first that
    /// something handles, else the first.
    /// </summary>
    private static GameObject Hit(string name)
    {
        List<GameObject> found = Named(name).Where(Hittable).ToList();
        return found.FirstOrDefault(go => ExecuteEvents.GetEventHandler<IEventSystemHandler>(go) != null) ?? found.FirstOrDefault();
    }

    private static string Type(string[] words)
    {
        // The longest run of words that names an input field is the name; the rest is the text.
        for (int count = words.Length - 1; count > 0; count--)
        {
            string name = string.Join(" ", words.Skip(1).Take(count));
            TMP_InputField field = Named(name).Where(Hittable).Select(go => go.GetComponent<TMP_InputField>()).FirstOrDefault(f => f != null);
            if (field != null)
            {
                string text = string.Join(" ", words.Skip(count + 1));
                Engine.Frame(() => { field.text = text; field.onEndEdit.Invoke(text); });
                return "";
            }
        }
        return "No input field called that can be typed into here.\n";
    }

    private static string Wait(string seconds)
    {
        if (!double.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out double time) || time < 0)
        {
            return "wait takes a number of seconds.\n";
        }
        for (long frame = (long)Math.Round(time / Engine.frameTime); frame > 0; frame--)
        {
            Engine.Frame();
        }
        return "";
    }

    private static string Show(string name)
    {
        StringBuilder text = new StringBuilder();
        if (name.Length == 0)
        {
            text.AppendLine(Engine.sceneName);
            foreach (GameObject root in Engine.Roots())
            {
                Describe(root, 0, text);
            }
            return text.ToString();
        }
        GameObject found = Named(name).FirstOrDefault(go => Up(go).All(Visible));
        if (found == null)
        {
            return "Nothing called \"" + name + "\" is in view.\n";
        }
        Describe(found, 0, text);
        return text.ToString();
    }

    /// <summary>
    /// A line for the object, indented by depth, with what a player sees or hears of it, then its children.
    /// </summary>
    private static void Describe(GameObject go, int depth, StringBuilder text)
    {
        if (!Visible(go))
        {
            return;
        }
        text.Append(' ', depth * 2).Append(go.name);
        foreach (Component component in go.components)
        {
            text.Append(Detail(component));
        }
        text.AppendLine();
        foreach (Transform child in go.transform.children)
        {
            Describe(child.gameObject, depth + 1, text);
        }
    }

    private static string Detail(Component component)
    {
        switch (component)
        {
            case TextMeshProUGUI label when label.text.Length > 0: return " \"" + Plain(label.text) + "\"";
            case TMP_InputField field: return " input \"" + field.text + "\"";
            case Image image: return " colour " + Numbers(image.color.r, image.color.g, image.color.b, Math.Clamp(image.color.a, 0, 1)) + (image.sprite ? " sprite " + image.sprite.name : "");
            case CanvasGroup group when group.alpha < 1: return " alpha " + Numbers(group.alpha);
            case Camera camera: return " rect " + Numbers(camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height);
            case AudioSource source:
                return (source.enabled ? "" : " off") + " volume " + Numbers(source.volume)
                    + (source.lastPlayed ? " last sound " + source.lastPlayed.name + " (" + source.plays + " played, pitch " + Numbers(source.pitch) + ")" : "");
            case Animator animator when animator.plays > 0: return " animation " + animator.state + " (" + animator.plays + " played)";
            case ParticleSystem particles when particles.plays > 0: return " effect (" + particles.plays + " played)";
            case Transform t:
                Vector3 p = t.localPosition, r = t.eulerAngles, s = t.localScale;
                return (p.x != 0 || p.y != 0 || p.z != 0 ? " position " + Numbers(p.x, p.y, p.z) : "")
                    + (r.x != 0 || r.y != 0 || r.z != 0 ? " rotation " + Numbers(r.x, r.y, r.z) : "")
                    + (s.x != 1 || s.y != 1 || s.z != 1 ? " scale " + Numbers(s.x, s.y, s.z) : "");
            default: return "";
        }
    }

    /// <summary>
    /// The objects that have NAME as their name, their text or a child's text, in creation order.
    /// </summary>
    private static IEnumerable<GameObject> Named(string name) => Engine.objects.Where(go => go.activeInHierarchy
        && (go.name == name || Plain(go) == name || go.transform.children.Any(child => child.gameObject.activeSelf && Plain(child.gameObject) == name)));

    private static string Plain(GameObject go) => go.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI label ? Plain(label.text) : null;

    // Rich-text tags such as <color=#00e0ff> are not seen.
    private static string Plain(string text) => Regex.Replace(text, "<[^>]*>", "");

    private static IEnumerable<GameObject> Up(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            yield return t.gameObject;
        }
    }

    // Not under a CanvasGroup at alpha 0.
    private static bool Visible(GameObject go) => go.activeSelf && !(go.GetComponent<CanvasGroup>()?.alpha <= 0);

    // Not under a CanvasGroup that lets rays through.
    private static bool Hittable(GameObject go) => Up(go).All(o => o.GetComponent<CanvasGroup>() is not { blocksRaycasts: false });

    private static string Numbers(params float[] values) =>
        values.Length == 1 ? Math.Round(values[0], 3).ToString(CultureInfo.InvariantCulture)
        : "(" + string.Join(", ", values.Select(v => Math.Round(v, 3).ToString(CultureInfo.InvariantCulture))) + ")";
}
