// The start (host/): does the engine's part for this game. This file: booting the game and the commands the player types.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static class Game
    {
        /// <summary>Registers the config tables and the scenes, then loads the start scene (build index 0).</summary>
        public static void Boot()
        {
            PlayerLoop.Reset();
            SceneManager.ClearScenes();
            Assets.Register();
            Scenes.Register();
            SceneManager.sceneLoaded -= OnSceneLoaded;
            SceneManager.sceneLoaded += OnSceneLoaded;
            PlayerLoop.LoadSceneNow(0);
            Frame();
        }

        private static bool sceneLoaded;

        private static void OnSceneLoaded(Scene scene, LoadSceneMode mode) => sceneLoaded = true;

        /// <summary>One frame; after a scene load one more, so that the new scene's objects have started before the next input.</summary>
        private static void Frame()
        {
            sceneLoaded = false;
            PlayerLoop.Frame();
            if (sceneLoaded) PlayerLoop.Frame();
        }

        /// <summary>
        /// Runs one command, then one frame so that what it started (a scene load, a click's
        /// effects) takes place; returns what the command prints.
        /// </summary>
        public static string Run(string line)
        {
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return "";
            string arg = parts.Length > 1 ? parts[1] : null;
            switch (parts[0])
            {
                case "wait":
                    PlayerLoop.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                    return "";
                case "click":
                    return Act(arg, Click);
                case "hover":
                    return Act(arg, go => Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(new PointerEventData())));
                case "leave":
                    return Act(arg, go => Send<IPointerExitHandler>(go, h => h.OnPointerExit(new PointerEventData())));
                case "type":
                    return Act(arg, go => Type(go, parts.Length > 2 ? parts[2] : ""));
                case "mouse":
                    var xy = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    var world = new Vector3(float.Parse(xy[1], CultureInfo.InvariantCulture), float.Parse(xy[2], CultureInfo.InvariantCulture));
                    Input.mousePosition = Camera.main.WorldToScreenPoint(world);
                    break;
                case "down":
                    Input.PressMouseButton(arg == null ? 0 : int.Parse(arg));
                    break;
                case "up":
                    Input.ReleaseMouseButton(arg == null ? 0 : int.Parse(arg));
                    break;
                case "key":
                    Input.PressKey(Enum.Parse<KeyCode>(arg));
                    break;
                case "show":
                    return Show();
                default:
                    return $"未知命令：{parts[0]}\n";
            }
            Frame();
            return "";
        }

        private static string Act(string name, Action<GameObject> action)
        {
            var go = Find(name);
            if (go == null) return $"找不到：{name}\n";
            action(go);
            Frame();
            return "";
        }

        /// <summary>
        /// The active object of that name (a "(Clone)" suffix may be left out), or whose path ends
        /// with it; the first in scene order.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in PlayerLoop.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                string path = Path(go.transform);
                if (Plain(go.name) == Plain(name) || Plain(path).EndsWith("/" + Plain(name))) return go;
            }
            return null;
        }

        private static string Plain(string name) => name.Replace("(Clone)", "");

        /// <summary>What the event system does on a click: the button's onClick, else the pointer-click handlers.</summary>
        private static void Click(GameObject go)
        {
            var button = go.GetComponent<Button>();
            if (button != null)
            {
                if (button.enabled && button.interactable) button.onClick.Invoke();
                return;
            }
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null)
            {
                toggle.isOn = !toggle.isOn;
                return;
            }
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(new PointerEventData()));
        }

        private static void Send<T>(GameObject go, Action<T> action)
        {
            foreach (var h in go.GetComponents<T>()) action(h);
        }

        private static void Type(GameObject go, string text)
        {
            if (go.GetComponent<TMP_InputField>() is TMP_InputField input) input.text = text;
            else if (go.GetComponent<Slider>() is Slider slider) slider.value = float.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>Each active object of the scene: its path, world position, and text where it has one.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            sb.AppendLine($"== {SceneManager.GetActiveScene().name}");
            foreach (var go in PlayerLoop.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                // Objects that only hold a sound have nothing to show.
                if (go.GetComponent<AudioSource>() != null && go.GetComponents<Component>().Length == 2) continue;
                var p = go.transform.position;
                sb.Append(Path(go.transform)).Append(FormattableString.Invariant($"  ({p.x:F2}, {p.y:F2})"));
                string text = go.GetComponent<TMP_Text>()?.text ?? go.GetComponent<TMP_InputField>()?.text;
                if (!string.IsNullOrEmpty(text)) sb.Append("  \"").Append(text).Append('"');
                sb.AppendLine();
            }
            return sb.ToString();
        }

        private static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    internal static class Program
    {
        private static int Main()
        {
            Console.OutputEncoding = Encoding.UTF8;
            if (int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out int seed)) UnityEngine.Random.InitState(seed);
            SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine($"[场景] {scene.name}");
            Game.Boot();
            string line;
            while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
                Console.Write(Game.Run(line));
            if (PlayerLoop.QuitRequested) Console.WriteLine("[退出]");
            return 0;
        }
    }
}
