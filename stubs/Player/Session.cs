// The host's part: loads the login scene, takes the typed commands as a player's hand would, runs
// frames, and tells what changed on screen since it last told.
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player;

public sealed class Session
{
    private static readonly Dictionary<string, string> Defaults = new() { ["active"] = "on", ["text"] = "", ["sprite"] = "none", ["button"] = "enabled" };

    private readonly Dictionary<(GameObject, string), string> seen = new();
    private string scene;

    /// <summary>Starts a run against the server at that address, with that data folder.</summary>
    public Session(string server, string data)
    {
        Host.Reset();
        DataStatic.Server = server.EndsWith("/") ? server : server + "/";
        Host.PersistentDataPath = data;
        Host.Built += objects => objects.ForEach(go => Look(go, false, null));
        Host.LoadScene(Scenes.Login);
    }

    public bool Quit => Host.QuitRequested;

    /// <summary>What the start-up shows, once its requests are answered.</summary>
    public List<string> Start() => Settle(0.5f);

    /// <summary>Runs one typed command, then frames, and returns the lines it prints.</summary>
    public List<string> Run(string command)
    {
        string[] words = command.Trim().Split(' ', 3);
        string verb = words[0], target = words.Length > 1 ? words[1] : "", rest = words.Length > 2 ? words[2] : "";
        if (words.Length == 2 && verb != "wait") rest = null;
        float seconds = 0.5f;
        try
        {
            switch (verb)
            {
                case "click": Click(target, rest); break;
                case "type": Type(target, rest ?? ""); break;
                case "choose": Choose(target, rest); break;
                case "show": Show(target, true); break;
                case "hide": Show(target, false); break;
                case "wait": seconds = Math.Max(seconds, float.Parse(target, System.Globalization.CultureInfo.InvariantCulture)); break;
                case "quit": return new List<string>();
                default: return new List<string> { "unknown command " + verb };
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException)
        {
            return new List<string> { e.Message };
        }
        return Settle(seconds);
    }

    private List<string> Settle(float seconds)
    {
        double until = Time.time + seconds;
        while (!Host.QuitRequested && (Time.time < until || Host.Pending > 0)) Host.Frame();
        var lines = new List<string>();
        if (Host.SceneName != scene) lines.Add("scene " + (scene = Host.SceneName));
        foreach (GameObject go in Host.Objects.ToList()) Look(go, true, lines);
        lines.AddRange(Host.Events);
        Host.Events.Clear();
        return lines;
    }

    // Compares an object's state on screen with what was last told, and tells the difference.
    private void Look(GameObject go, bool tell, List<string> lines)
    {
        var now = new Dictionary<string, string> { ["active"] = go.activeSelf ? "on" : "off" };
        foreach (Component c in go.GetComponents<Component>())
        {
            switch (c)
            {
                case TMP_Text t: now["text"] = t.text; break;
                case Text t: now["text"] = t.text; break;
                case InputField f: now["text"] = f.contentType == InputField.ContentType.Password ? new string(f.asteriskChar, f.text.Length) : f.text; break;
                case Dropdown d: now["text"] = d.options.Count == 0 ? "" : d.options[d.value].text; break;
                case Image i: now["sprite"] = i.sprite?.name ?? "none"; break;
                case SpriteRenderer r: now["sprite"] = r.sprite?.name ?? "none"; break;
            }
            if (c is Selectable s) now["button"] = s.interactable ? "enabled" : "disabled";
        }
        foreach (var (key, value) in now)
        {
            string before = seen.TryGetValue((go, key), out string v) ? v : Defaults[key];
            seen[(go, key)] = value;
            if (!tell || before == value) continue;
            lines.Add(key == "text" ? go.name + " = \"" + value.Replace("\n", "\\n") + "\""
                : key == "sprite" ? go.name + " sprite " + value : go.name + " " + value);
        }
    }

    private static MonoBehaviour Script(string name)
    {
        string[] parts = name.Split('#');
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 0;
        return Host.Objects.SelectMany(g => g.GetComponents<Component>()).OfType<MonoBehaviour>().Where(m => m.GetType().Name == parts[0]).Skip(n).FirstOrDefault()
            ?? throw new ArgumentException("no live " + name);
    }

    private static (MonoBehaviour, string) Split(string target)
    {
        int dot = target.IndexOf('.');
        return dot < 0 ? (Script(target), null) : (Script(target[..dot]), target[(dot + 1)..]);
    }

    private static object Field(MonoBehaviour script, string name) =>
        (Host.FieldOf(script, name) ?? throw new ArgumentException(script.GetType().Name + " has no field " + name)).GetValue(script);

    private static void Click(string target, string arg)
    {
        var (script, name) = Split(target);
        MethodInfo method = script.GetType().GetMethod(name ?? "", BindingFlags.Instance | BindingFlags.Public)
            ?? throw new ArgumentException(script.GetType().Name + " has no public method " + name);
        object[] args = method.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType)).ToArray();
        Host.Click();
        Host.Run(() => method.Invoke(script, args));
    }

    private static void Type(string target, string text)
    {
        var (script, name) = Split(target);
        if (Field(script, name) is not InputField field) throw new ArgumentException(target + " is no InputField");
        if (!field.gameObject.activeInHierarchy) throw new ArgumentException(target + " is hidden");
        field.Select();
        Host.Frame();
        if (text.Length == 0) Host.Run(() => field.text = "");
        foreach (char c in text) field.Enter(c);
    }

    private static void Choose(string target, string option)
    {
        var (script, name) = Split(target);
        if (Field(script, name) is not Dropdown dropdown) throw new ArgumentException(target + " is no Dropdown");
        if (!dropdown.gameObject.activeInHierarchy) throw new ArgumentException(target + " is hidden");
        int index = dropdown.options.FindIndex(o => o.text == option);
        if (index < 0) throw new ArgumentException(target + " has no option " + option);
        dropdown.value = index;
    }

    private static void Show(string target, bool active)
    {
        var (script, name) = Split(target);
        object value = name == null ? script : Field(script, name);
        GameObject go = value as GameObject ?? (value as Component)?.gameObject ?? throw new ArgumentException(target + " is no object");
        go.SetActive(active);
    }
}
