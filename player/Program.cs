// The start: a console host that builds one game's scene in code (the engine's scene-loading part)
// and plays it from typed commands, one a line, printing every log line as it happens.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        /// <summary>Every scene builder: a class named &lt;Game&gt;Scene with a static Build().</summary>
        public static readonly string[] Games = typeof(Program).Assembly.GetTypes()
            .Where(t => t.Namespace == "Player.Scenes" && t.Name.EndsWith("Scene") && t.GetMethod("Build") is object)
            .Select(t => t.Name.Substring(0, t.Name.Length - "Scene".Length)).OrderBy(n => n).ToArray();

        /// <summary>Empties the engine and builds the named game's scene; the first frame wakes it.</summary>
        public static void Load(string game)
        {
            // Empties the engine before building, so no object from a game loaded earlier is left
            // behind.
            Engine.Reset();
            // The builder type is found by name: the game "BirdsSelection" resolves to
            // Player.Scenes.BirdsSelectionScene. Its static Build is invoked with no target and no
            // arguments. Main only calls Load with a name already listed in Games.
            typeof(Program).Assembly.GetType("Player.Scenes." + game + "Scene").GetMethod("Build").Invoke(null, null);
        }

        public static int Main(string[] args)
        {
            // Both a missing argument and a name not among Games print the usage with the list of
            // games.
            if (args.Length == 0 || !Games.Contains(args[0]))
            {
                Console.WriteLine("usage: dotnet run --project player -- <GameName>\ngames: " + string.Join(", ", Games));
                // With no argument the usage is a help request and exits 0. An unknown game name
                // exits 1.
                return args.Length == 0 ? 0 : 1;
            }
            // Subscribed before Load, so log lines from building and from the first frame are
            // printed too. Plain logs are printed bare, and other types get their upper-cased name
            // in front, e.g. "WARNING: ...".
            Application.logMessageReceived += (message, stack, type) =>
                Console.WriteLine(type == LogType.Log ? message : type.ToString().ToUpperInvariant() + ": " + message);
            Load(args[0]);
            // One step right after loading wakes the scene before the first command is read.
            Engine.Step();
            string line;
            // Commands are read until the input ends, where ReadLine returns null.
            while ((line = Console.ReadLine()) != null)
            {
                // A '#' followed by a digit is kept, so "click #123 # the key" becomes "click
                // #123".
                line = Regex.Replace(line, "#(?!\\d).*", "").Trim(); // '#' starts a comment, '#id' names an object
                if (line.Length == 0) continue;
                // When commands are piped in, each is echoed with "> " so that the output reads as
                // a transcript.
                if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                try
                {
                    // Runs of spaces yield no empty words.
                    Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception e)
                {
                    // Any failure is printed as "? message" and the loop goes on with the next
                    // line. This covers an unknown command, a missing word, a bad number or key
                    // name, or an object that isn't found.
                    Console.WriteLine("? " + e.Message);
                }
            }
            return 0;
        }

        /// <summary>
        /// The invariant culture makes "0.5" parse the same on every machine locale.
        /// </summary>
        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        static void Run(string[] w)
        {
            // w[0] always exists because blank lines were skipped in Main.
            switch (w[0])
            {
                case "wait": Engine.Run(Number(w[1])); break;
                case "click": Engine.Click(Find(w[1])); break;
                case "press":
                    // Three or more words mean a screen position X Y with z 0. Otherwise the word
                    // names an object.
                    if (w.Length > 2) Engine.Press(new Vector3(Number(w[1]), Number(w[2])));
                    else Engine.Press(Find(w[1]));
                    break;
                case "point": Engine.Point(Number(w[1]), Number(w[2])); break;
                case "release": Engine.Release(); break;
                // The word "none" passes null instead of looking up an object.
                case "hover": Engine.Hover(w[1] == "none" ? null : Find(w[1])); break;
                // The key name is matched case-insensitively, so "key space" gives KeyCode.Space.
                case "key": Engine.Key(Enum.Parse<KeyCode>(w[1], true)); break;
                case "touch": Engine.Touch(Find(w[1]), Find(w[2])); break;
                case "untouch": Engine.Untouch(Find(w[1]), Find(w[2])); break;
                // Without an object, every root object (one with no parent) is printed together
                // with its subtree.
                case "show": Console.Write(w.Length > 1 ? Show(Find(w[1]).transform, "") : string.Concat(Engine.Objects.Where(go => go.transform.parent is null).Select(go => Show(go.transform, "")))); break;
                // All words after the method name become its arguments.
                case "call": Call(Find(w[1]), w[2], w.Skip(3).ToArray()); break;
                default: throw new ArgumentException("commands: wait S, click OBJ, press OBJ|X Y, point X Y, release, hover OBJ|none, key KEY, touch OBJ OBJ, untouch OBJ OBJ, show [OBJ], call OBJ METHOD [NUMBER]");
            }
        }

        /// <summary>An object by #id, by name or path (active first), or by name among inactive ones.</summary>
        public static GameObject Find(string name)
        {
            GameObject[] all = Engine.Objects;
            // A '#' name is compared with "#" plus the instance id. Otherwise GameObject.Find is
            // tried first. The fallback checks every path over all objects, and the leading "/"
            // means only whole segments match, e.g. "box/place_0" matches ".../box/place_0".
            GameObject found = name.StartsWith("#")
                ? all.FirstOrDefault(go => "#" + go.GetInstanceID() == name)
                : GameObject.Find(name) ?? all.FirstOrDefault(go => Path(go).EndsWith("/" + name.Trim('/')));
            // The exception reaches Main and is printed there.
            return found ?? throw new ArgumentException("no object " + name);
        }

        /// <summary>
        /// Builds "/root/child/..." by recursing up through the parents.
        /// </summary>
        static string Path(GameObject go) => (go.transform.parent is null ? "" : Path(go.transform.parent.gameObject)) + "/" + go.name;

        /// <summary>The object's tree: #id, name, active, position, z angle, and what a player would see.</summary>
        public static string Show(Transform t, string indent)
        {
            GameObject go = t.gameObject;
            Vector3 p = t.position;
            // Position is printed to two decimals, and "[off]" follows the object's own active
            // flag only.
            StringBuilder s = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "{0}#{1} {2}{3} ({4:0.##}, {5:0.##})",
                indent, go.GetInstanceID(), go.name, go.activeSelf ? "" : " [off]", p.x, p.y));
            // The z angle is shown only when it is more than 0.01 away from zero.
            if (Math.Abs(t.eulerAngles.z) > 0.01f) s.AppendFormat(CultureInfo.InvariantCulture, " z={0:0.#}", t.eulerAngles.z);
            if (t.localScale != Vector3.one) s.AppendFormat(CultureInfo.InvariantCulture, " scale=({0:0.##}, {1:0.##})", t.localScale.x, t.localScale.y);
            foreach (Component c in go.GetComponents<Component>())
            {
                // Any component with a public property CurrentSpriteIndex or number is reported,
                // whatever its type.
                object shown = c.GetType().GetProperty("CurrentSpriteIndex")?.GetValue(c);
                if (shown is object) s.Append(" frame=" + shown);
                shown = c.GetType().GetProperty("number")?.GetValue(c);
                if (shown is object) s.Append(" number=" + shown);
                if (c is SpriteRenderer r)
                {
                    // The sprite name is printed only when it differs from the object's name.
                    if (r.sprite != null && r.sprite.name != go.name) s.Append(" sprite=" + r.sprite.name);
                    if (r.color != Color.white) s.Append(" colour=" + r.color);
                }
                if (c is Animator a && a.state is object) s.Append(" state=" + a.state);
            }
            s.AppendLine();
            // Each level of children is indented two more spaces.
            foreach (Transform child in t) s.Append(Show(child, indent + "  "));
            return s.ToString();
        }

        static void Call(GameObject go, string method, string[] args)
        {
            foreach (Component c in go.GetComponents<Component>())
            {
                // Components are tried in order. The first public method with this name and the
                // same parameter count is used, and only that one is invoked.
                MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m is null) continue;
                // Every argument is parsed as a float and then converted to the parameter's type,
                // so "call OBJ Set 2" passes the int 2.
                object[] values = m.GetParameters().Select((p, i) => Convert.ChangeType(Number(args[i]), p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                m.Invoke(c, values);
                return;
            }
            throw new ArgumentException("no public method " + method + " on " + go.name);
        }
    }
}
