// The start: loads scene 0 and runs the frame loop, reading the player's lines from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.Install();
            Scenes.Start();
            string line;
            while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
                Player.Do(line, Console.Out);
            if (!EngineLoop.QuitRequested) EngineLoop.Quit();
            return 0;
        }
    }

    /// <summary>The lines that stand for the player: tap, axis, key, wait, screen, quit.</summary>
    public static class Player
    {
        public static void Do(string line, TextWriter output)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "tap":
                    GameObject go = GameObject.Find(arg);
                    // A part named alike in every copy (a level's "BG") is told by the end of its path, e.g. item_2/BG.
                    if (go == null && arg.Contains("/"))
                        go = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.activeInHierarchy && Path(t).EndsWith("/" + arg)).Select(t => t.gameObject).FirstOrDefault();
                    if (go == null) { output.WriteLine("no active object named " + arg); return; }
                    // A click on it, delivered as NGUI delivers it.
                    UICamera.Notify(go, "OnClick", null);
                    EngineLoop.Frame();
                    break;
                case "axis":
                    string[] av = arg.Split(' ');
                    Input.SetAxis(av[0], float.Parse(av[1], CultureInfo.InvariantCulture));
                    EngineLoop.Frame();
                    break;
                case "key":
                    Input.Press(arg);
                    EngineLoop.Frame();
                    break;
                case "wait":
                    EngineLoop.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "screen":
                    Screen(output);
                    break;
                case "quit":
                    EngineLoop.Quit();
                    break;
                default:
                    output.WriteLine("lines: tap NAME | axis NAME VALUE | key NAME | wait SECONDS | screen | quit");
                    break;
            }
        }

        /// <summary>The stand-in for drawing: the active objects, with their labels' text and sprites' names.</summary>
        public static void Screen(TextWriter output)
        {
            output.WriteLine("scene " + Application.loadedLevel + " (" + Application.loadedLevelName + ")");
            foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
                Print(root, 1, output);
        }

        static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

        static void Print(Transform t, int depth, TextWriter output)
        {
            string text = new string(' ', depth * 2) + t.name;
            foreach (UILabel label in t.GetComponents<UILabel>()) text += " \"" + label.text + "\"";
            foreach (UISprite sprite in t.GetComponents<UISprite>()) text += " [" + sprite.spriteName + "]";
            if (t.GetComponent<UIButton>() != null) text += " (tap)";
            output.WriteLine(text);
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (child.gameObject.activeSelf) Print(child, depth + 1, output);
            }
        }
    }
}
