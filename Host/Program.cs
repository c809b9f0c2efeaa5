// The start: does what the Unity player would do with this game. It builds the placeholder assets
// and the scenes, loads "main", then runs frames at 60 a second of game time as the typed commands
// say, printing the screen as one line of text after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static class Program
    {
        /// <summary>
        /// Reads commands line by line until input ends or "quit" arrives. After each command it
        /// prints either the error text from Run or a Screen line.
        /// </summary>
        public static int Main(string[] args)
        {
            // The default save folder is "runner-game" under the local application-data folder.
            string save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "runner-game");
            for (int i = 0; i < args.Length; i++)
            {
                // "--save" takes the next argument as the folder. A trailing "--save" with nothing
                // after it is ignored, and when the flag is repeated the last one wins.
                if (args[i] == "--save" && i + 1 < args.Length)
                    save = args[++i];
            }
            // UTF-8 output lets the Chinese object and button names print intact.
            Console.OutputEncoding = Encoding.UTF8;
            // Hooked before Boot so that logs written while building and loading "main" are
            // printed too.
            Application.logMessageReceived += PrintLog;
            Boot(save);

            string line;
            // A null from ReadLine means input has ended. That ends the loop just as "quit" does,
            // and both go on to Engine.Quit.
            while ((line = Console.ReadLine()) != null)
            {
                string command = line.Trim();
                if (command.Length == 0)
                    continue;
                if (command == "quit")
                    break;
                string answer = Run(command);
                // A null answer means the command ran, so the current screen is printed in its
                // place.
                Console.WriteLine(answer ?? Screen());
            }
            Engine.Quit();
            return 0;
        }

        /// <summary>
        /// Plain logs print bare, and other types get a prefix, such as "[Warning] text". The stack
        /// trace is not printed.
        /// </summary>
        static void PrintLog(string text, string stackTrace, LogType type) =>
            Console.WriteLine(type == LogType.Log ? text : $"[{type}] {text}");

        /// <summary>A new start of the player: the save folder is Application.persistentDataPath,
        /// then the assets and scenes are built and "main" is loaded.</summary>
        public static void Boot(string saveFolder)
        {
            // Reset comes first, so the resource folder, layers, assets and scenes added below
            // start from an empty engine.
            Engine.Reset();
            Directory.CreateDirectory(saveFolder);
            // Set before Build and before "main" is loaded, so any save read during loading
            // already uses this folder. The full path fixes a relative --save against the current
            // directory.
            Application.persistentDataPath = Path.GetFullPath(saveFolder);
            Engine.ResourceFolders.Add(Path.Combine(AppContext.BaseDirectory, "Assets", "Scene_Main", "Resources"));
            Engine.RegisterLayer(0, "Default");
            Engine.RegisterLayer(5, "UI");
            // Registered before anything is built, so the NameToLayer("ground") lookup in Tile can
            // find it.
            Engine.RegisterLayer(Placeholders.GroundLayer, "ground");
            Placeholders.Build();
            Scenes.Register();
            SceneManager.LoadScene(DALTELIO_SceneName.main);
        }

        /// <summary>Runs one typed command; returns an error text, or null when it ran.</summary>
        public static string Run(string command)
        {
            // Only the first space splits. For example, "click view_map" gives arg "view_map", and
            // a label containing spaces stays whole.
            string[] parts = command.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            // Main passes only trimmed, non-empty lines, so parts[0] always exists for its calls.
            switch (parts[0])
            {
                case "wait":
                    if (!TryFloat(arg, out float seconds))
                        return "usage: wait SECONDS";
                    Engine.Run(seconds);
                    return null;
                // The press lasts exactly one frame and the release comes in the next, so scripts
                // see the button go down and come up in separate frames.
                case "tap":
                    Input.SetMouseButton(0, true);
                    Engine.Step();
                    Input.SetMouseButton(0, false);
                    Engine.Step();
                    return null;
                // The press frame already counts one FrameTime, so only the remainder is run
                // before the release. At 60 frames a second, "hold 1" is one step, then 59/60 s,
                // then the release step.
                case "hold":
                    if (!TryFloat(arg, out float held))
                        return "usage: hold SECONDS";
                    Input.SetMouseButton(0, true);
                    Engine.Step();
                    Engine.Run(held - Engine.FrameTime);
                    Input.SetMouseButton(0, false);
                    Engine.Step();
                    return null;
                case "key":
                    // Case is ignored, so "space" finds KeyCode.Space. Enum.TryParse also accepts
                    // a plain number.
                    if (!Enum.TryParse(arg, true, out KeyCode key))
                        return "unknown key " + arg;
                    Input.SetKey(key, true);
                    Engine.Step();
                    Input.SetKey(key, false);
                    Engine.Step();
                    return null;
                case "click":
                    // FirstOrDefault on a list of tuples yields a tuple whose button is null when
                    // nothing matches, hence the null check. A button matches by its shown label
                    // or by its bare object name, and the first in hierarchy order wins.
                    Button button = Buttons().FirstOrDefault(b => b.label == arg || b.button.name == arg).button;
                    if (button == null)
                        return "no button " + arg;
                    Engine.Click(button);
                    Engine.Step();
                    return null;
                default:
                    return "commands: wait S, tap, hold S, key NAME, click NAME, quit";
            }
        }

        /// <summary>
        /// Invariant culture means the decimal separator is always a dot, so "1.5" parses. Negative
        /// values are refused.
        /// </summary>
        static bool TryFloat(string s, out float value) =>
            float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value >= 0;

        /// <summary>Shown means active, not scaled away to nothing, and (for text) not faded out.</summary>
        static bool Shown(Component c)
        {
            if (!c.gameObject.activeInHierarchy)
                return false;
            // Checks x and y of the world scale, so a parent scaled to zero, like resetPanel,
            // hides every child inside it.
            Vector3 s = c.transform.lossyScale;
            return s.x != 0 && s.y != 0;
        }

        /// <summary>Labels by name; where names repeat, parent names go in front until they differ.</summary>
        static List<(T item, string label)> Labelled<T>(IEnumerable<T> items) where T : Component
        {
            // Each entry keeps the transform reached so far, so each round prefixes the next
            // ancestor up.
            var list = items.Select(c => (item: c, label: c.name, top: c.transform)).ToList();
            // At most four rounds. In each round, only labels still repeated gain their current
            // ancestor's name. An entry whose transform has no parent keeps its label.
            for (int depth = 0; depth < 4; depth++)
            {
                // Worked through the vip slots: a slot's "Text" and its "Btn_ads/Text" first
                // become "Owl/Text" and "Btn_ads/Text". The latter still repeats across slots, so
                // it becomes "Owl/Btn_ads/Text".
                var repeated = list.GroupBy(x => x.label).Where(g => g.Count() > 1).Select(g => g.Key).ToHashSet();
                list = list.Select(x => repeated.Contains(x.label) && x.top.parent != null
                    ? (x.item, x.top.parent.name + "/" + x.label, x.top.parent) : x).ToList();
            }
            return list.Select(x => (x.item, x.label)).ToList();
        }

        /// <summary>
        /// The order is the top scene's hierarchy order, which is the order Run's click searches
        /// and Screen prints.
        /// </summary>
        static List<(Button button, string label)> Buttons() =>
            Labelled(OnTop<Button>().Where(b => b.enabled && b.interactable && Shown(b)));

        /// <summary>What the screen shows: the scene loaded last covers the scenes under it.</summary>
        static IEnumerable<T> OnTop<T>() where T : Component
        {
            // The last scene in the list is treated as the top one, so with "player" loaded over
            // "main", only player's texts and buttons count.
            Scene top = SceneManager.GetSceneAt(SceneManager.sceneCount - 1);
            foreach (GameObject root in top.GetRootGameObjects())
                foreach (T c in root.GetComponentsInChildren<T>())
                    yield return c;
        }

        /// <summary>
        /// Invariant culture keeps a dot as the decimal point whatever the machine's locale.
        /// </summary>
        static string F(float f, string format) => f.ToString(format, CultureInfo.InvariantCulture);

        /// <summary>The screen as one line of text.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            sb.Append("t=").Append(F(Time.time, "0.00"));
            var scenes = new List<string>();
            for (int i = 0; i < SceneManager.sceneCount; i++)
                scenes.Add(SceneManager.GetSceneAt(i).name);
            sb.Append(" scenes=").Append(string.Join(",", scenes));
            GameRoot root = GameRoot.Instance;
            // GameRoot's values are used only while its scene is loaded. Otherwise state and
            // stretch read "none".
            bool live = root != null && root.gameObject.scene.isLoaded;
            sb.Append(" state=").Append(live ? root.Cur_State.ToString() : "none");
            // The level comes from GamePref and is printed even when no GameRoot is live.
            sb.Append(" level=").Append(GamePref.sInstance.CurrentLevel);
            sb.Append(" stretch=").Append(live ? root.count_存盘点.ToString() : "none");
            DALTELIO_Player player = live ? root.player : null;
            if (player != null)
            {
                Vector3 p = player.transform.position;
                sb.Append(" player=(").Append(F(p.x, "0.00")).Append(',').Append(F(p.y, "0.00")).Append(',').Append(F(p.z, "0.00")).Append(')');
                // The format "0.##" drops trailing zeros: 5 prints as "5" and 5.25 as "5.25".
                sb.Append(" speed=").Append(F(player.Speed, "0.##"));
                sb.Append(" tile=").Append(Tile(player));
            }
            else
            {
                sb.Append(" player=none tile=none");
            }
            // A missing or stopped music source prints "none". Otherwise it prints the clip's
            // name, such as one of Placeholders.Music.
            AudioSource music = RENLAVO.DDPool.GetMusicSource();
            sb.Append(" music=").Append(music != null && music.isPlaying ? music.clip.name : "none");
            sb.Append(" |");
            // A text whose colour alpha is zero is left out, which keeps the alpha-0 texts built
            // in BuildMain off the line until a script raises their alpha.
            foreach (var (text, label) in Labelled(OnTop<Text>().Where(t => t.enabled && Shown(t) && t.color.a > 0)))
                sb.Append(' ').Append(label).Append('=').Append(text.text);
            sb.Append(" | buttons:");
            foreach (var (_, label) in Buttons())
                sb.Append(' ').Append(label);
            return sb.ToString();
        }

        /// <summary>The PieceType of the tile under the player, as the player's own ray finds it,
        /// with "+tap" while the tile shows a tap marker not yet used.</summary>
        static string Tile(DALTELIO_Player player)
        {
            // Casts straight down from one unit above the player with no distance limit, hitting
            // only colliders on the "ground" layer.
            var ray = new Ray(player.transform.position + Vector3.up, Vector3.down);
            if (!Physics.Raycast(ray, out RaycastHit hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("ground")))
                return "none";
            // The hit collider belongs to a tile's "ground" child, as BuildPieces builds it, so
            // the MonoPiece sits on its parent.
            MonoPiece piece = hit.collider.transform.parent != null ? hit.collider.transform.parent.GetComponent<MonoPiece>() : null;
            if (piece == null || piece.piece == null)
                return "none";
            // Prints the piece type, plus "+tap" while the piece has a touch marker whose play_com
            // is false. For example, "cir+tap".
            return piece.piece.type + (piece.touch != null && !piece.touch.play_com ? "+tap" : "");
        }
    }
}
