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

    /// <summary>The lines that stand for the player: tap, type, phone, axis, key, wait, screen, quit.</summary>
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
                case "type":
                    // What the player types replaces the text of the input of that name.
                    string[] tv = arg.Split(new[] { ' ' }, 2);
                    UIInput input = GameObject.Find(tv[0])?.GetComponent<UIInput>();
                    if (input == null) { output.WriteLine("no active input named " + tv[0]); return; }
                    input.value = tv.Length > 1 ? tv[1] : "";
                    EngineLoop.Frame();
                    break;
                case "phone":
                    // The phone side calls into the game as UnitySendMessage does: an object's method by name, one string.
                    string[] pv = arg.Split(new[] { ' ' }, 3);
                    GameObject target = GameObject.Find(pv[0]);
                    if (target == null || pv.Length < 2) { output.WriteLine("no active object named " + pv[0]); return; }
                    if (pv[1] == "handleResult" || pv[1] == "RechargeDone") { output.WriteLine("a payment is answered by the billing stand-in alone"); return; }
                    target.SendMessage(pv[1], pv.Length > 2 ? pv[2] : "");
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
                    output.WriteLine("lines: tap NAME | type NAME TEXT | phone OBJECT METHOD ARG | axis NAME VALUE | key NAME | wait SECONDS | screen | quit");
                    break;
            }
        }

        /// <summary>The stand-in for drawing: the active objects, with their labels' text, sprites' names, inputs' values, floating texts and head bars.</summary>
        public static void Screen(TextWriter output)
        {
            output.WriteLine("scene " + Application.loadedLevel + " (" + Application.loadedLevelName + ")");
            foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
                Print(root, 1, output);
        }

        static System.Collections.IEnumerable Used(Component owner, string pool) { return (System.Collections.IEnumerable)Scenes.GetField(Scenes.GetField(owner, pool), "m_InstanceArray_Used"); }

        static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

        static void Print(Transform t, int depth, TextWriter output)
        {
            string text = new string(' ', depth * 2) + t.name;
            foreach (UILabel label in t.GetComponents<UILabel>()) text += " \"" + label.text + "\"";
            foreach (UISprite sprite in t.GetComponents<UISprite>()) text += " [" + sprite.spriteName + "]";
            foreach (UIInput field in t.GetComponents<UIInput>()) text += " \"" + field.value + "\" (type)";
            if (t.GetComponent<UIButton>() != null) text += " (tap)";
            // A camera's floating texts {text} and head bars <value/length> drawn this frame.
            foreach (MyGUIGL gl in t.GetComponents<MyGUIGL>())
                foreach (MyGUIStringNode node in Used(gl, "m_MyGUIStringNodePool")) text += " {" + node.m_String + "}";
            foreach (MyGUI_ProgressBar bars in t.GetComponents<MyGUI_ProgressBar>())
                foreach (MyGUIProgressBarNode node in Used(bars, "m_ProgressBarPool")) text += " <" + node.view_length + "/" + node.bar_length_in_single + ">";
            output.WriteLine(text);
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (child.gameObject.activeSelf) Print(child, depth + 1, output);
            }
        }
    }
}
