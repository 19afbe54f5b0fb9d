using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Does the engine's part for the game: builds the main scene and registers the mission scenes,
    /// runs frames of 1/30 s and turns input lines into the player's input.
    /// </summary>
    public class GameHost
    {
        public const float FRAME = 1f / 30f;
        private const int DRAG_FRAMES = 10;

        private readonly TextWriter output;

        public bool Running { get; private set; }

        public GameHost(string dataPath, TextWriter output)
        {
            this.output = output;
            Engine.Reset(dataPath);
            Application.version = "1.20";
            Engine.LogHandler = (type, text) => output.WriteLine(text);
            Physics2D.IgnoreLayerCollision(Game.NOT_BUILDED_LAYER, Game.NOT_BUILDED_LAYER);
            Physics2D.IgnoreLayerCollision(Game.BUILDED_LAYER, Game.BUILDED_LAYER);
            Physics2D.IgnoreLayerCollision(Game.OBSTACLES_LAYER, Game.OBSTACLES_LAYER);
            Physics2D.IgnoreLayerCollision(Game.OBSTACLES_LAYER, Game.BUILDED_LAYER);
            Physics2D.IgnoreLayerCollision(Game.NOT_BUILDED_LAYER, Prefabs.SHIPS_LAYER);

            var prefabs = new Prefabs();
            var missions = new Missions(prefabs);
            missions.Register();
            Engine.LoadMainScene("Main", new MainScene(prefabs, missions).Build);
            Running = true;
            Frames(1);
        }

        /// <summary>The folder of the saves: GAME_DATA_DIR, else one under the user's home.</summary>
        public static string DefaultDataPath()
        {
            var dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            if (string.IsNullOrEmpty(dir))
                dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".space-defence");
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Runs one input line; blank lines and comments are skipped.</summary>
        public void Run(string line)
        {
            line = line.Trim();
            if (!Running || line.Length == 0 || line.StartsWith("#")) return;

            var parts = line.Split(' ', 2);
            var args = parts.Length > 1 ? parts[1] : string.Empty;
            switch (parts[0])
            {
                case "wait": Frames(Mathf.RoundToInt(Number(args, 0) / FRAME)); break;
                case "key": Key(args); break;
                case "tap": Tap(new Vector2(Number(args, 0), Number(args, 1))); break;
                case "drag": Drag(new Vector2(Number(args, 0), Number(args, 1)), new Vector2(Number(args, 2), Number(args, 3))); break;
                case "click": Click(args); break;
                case "screen": Screen(); break;
                case "quit": Application.Quit(); break;
                default: output.WriteLine("Unknown command: " + line); break;
            }
            if (Engine.QuitRequested) Quit();
        }

        /// <summary>Quits as Application.Quit does: OnApplicationQuit, then the scenes are torn down.</summary>
        public void Quit()
        {
            if (!Running) return;
            Running = false;
            Engine.Shutdown();
        }

        private static float Number(string args, int index) =>
            float.Parse(args.Split(' ', StringSplitOptions.RemoveEmptyEntries)[index], CultureInfo.InvariantCulture);

        public void Frames(int count)
        {
            for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Tick(FRAME);
        }

        private void Key(string name)
        {
            if (!Enum.TryParse<KeyCode>(name, out var key))
            {
                output.WriteLine("Unknown key: " + name);
                return;
            }
            Input.PressKey(key);
            Frames(1);
        }

        private static Vector2 ToScreen(Vector2 world) => Camera.main.WorldToScreenPoint(world);

        private void Tap(Vector2 world)
        {
            var screen = ToScreen(world);
            Input.SetTouch(screen, TouchPhase.Began);
            Frames(1);
            Input.SetTouch(screen, TouchPhase.Ended);
            Frames(1);
        }

        /// <summary>The finger moves on the screen from the first point to the second, both taken
        /// where the camera is when the drag begins.</summary>
        private void Drag(Vector2 from, Vector2 to)
        {
            Vector2 start = ToScreen(from), end = ToScreen(to);
            Input.SetTouch(start, TouchPhase.Began);
            Frames(1);
            for (int i = 1; i <= DRAG_FRAMES; i++)
            {
                Input.SetTouch(Vector2.Lerp(start, end, i / (float)DRAG_FRAMES), TouchPhase.Moved);
                Frames(1);
            }
            Input.SetTouch(end, TouchPhase.Ended);
            Frames(1);
        }

        public GameObject Find(string path)
        {
            var names = path.Split('/');
            var root = SceneRoots().FirstOrDefault(go => go.name == names[0]);
            if (root == null || names.Length == 1) return root;
            var child = root.transform.Find(string.Join("/", names.Skip(1)));
            return child == null ? null : child.gameObject;
        }

        private static GameObject[] SceneRoots() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects();

        /// <summary>A tap on a UI object: the touch begins and ends at the middle of the screen,
        /// over that object, and the click reaches it on the frame the touch ends.</summary>
        private void Click(string path)
        {
            var target = Find(path);
            if (target == null || !target.activeInHierarchy)
            {
                output.WriteLine("No active object at " + path);
                return;
            }
            var middle = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
            EventSystem.PointAt(target);
            Input.SetTouch(middle, TouchPhase.Began);
            Frames(1);
            Input.SetTouch(middle, TouchPhase.Ended);
            Frames(1);
            if (!EventSystem.LastClickHandled) output.WriteLine("Nothing to click at " + path);
            EventSystem.PointAt(null);
        }

        /// <summary>Prints every active object under the UI root that has a text, as PATH: text.</summary>
        public void Screen()
        {
            var ui = UnityEngine.Object.FindObjectOfType<UIController>();
            if (ui != null) Print(ui.transform, ui.gameObject.name);
        }

        private void Print(Transform t, string path)
        {
            if (!t.gameObject.activeInHierarchy) return;
            var text = t.GetComponent<Text>();
            if (text != null) output.WriteLine(path + ": " + text.text);
            for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), path + "/" + t.GetChild(i).gameObject.name);
        }
    }
}
