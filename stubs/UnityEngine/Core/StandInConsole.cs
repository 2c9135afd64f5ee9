// Part of the engine stand-in: the player's typed commands (tap, key, axis, press, release, type, wait, screen, quit),
// each followed by frames, as the touches and buttons of the device would be.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class StandInConsole
    {
        /// <summary>Starts the player on scene 0 and runs the commands read from input until quit or end of input.</summary>
        public static void Run(TextReader input, TextWriter output)
        {
            StandInPlayer.Start(0);
            StandInPlayer.RunUntilIdle();
            string line;
            while (!StandInPlayer.quitRequested && (line = input.ReadLine()) != null)
            {
                if (!Execute(line, output)) break;
            }
        }

        /// <summary>Runs one typed command and the frames after it; false on quit.</summary>
        public static bool Execute(string line, TextWriter output)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return true;
            output.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "quit": return false;
                case "wait": StandInPlayer.RunFor(float.Parse(words[1], CultureInfo.InvariantCulture)); return !StandInPlayer.quitRequested;
                case "screen": output.Write(Screen()); return true;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
                case "axis": Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
                case "press": Input.SetButton(words[1], true); break;
                case "release": Input.SetButton(words[1], false); break;
                case "type": TouchScreenKeyboard.typedText = line.Trim().Substring(4).Trim(); break;
                case "tap":
                    string error = Tap(words[1], line.Trim().Substring(line.Trim().IndexOf(words[1], StringComparison.Ordinal) + words[1].Length).Trim());
                    if (error != null) { output.WriteLine(error); return true; }
                    break;
                default: output.WriteLine("Unknown command: " + words[0]); return true;
            }
            StandInPlayer.RunUntilIdle();
            return !StandInPlayer.quitRequested;
        }

        /// <summary>`Type[#n].method args`: calls the method on the n-th active component of that type, as its button would.</summary>
        public static string Tap(string target, string args)
        {
            int dot = target.LastIndexOf('.');
            if (dot < 0) return "Usage: tap Type[#n].method [args]";
            string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
            int index = 0;
            int hash = typeName.IndexOf('#');
            if (hash >= 0) { index = int.Parse(typeName.Substring(hash + 1)); typeName = typeName.Substring(0, hash); }
            Type type = DataLoader.findType(typeName);
            if (type == null) return "No type " + typeName;
            List<Object> found = new List<Object>(StandInPlayer.findAll(type));
            found.RemoveAll(o => o is Behaviour b && !b.isActiveAndEnabled);
            if (index >= found.Count) return "No active " + typeName + " #" + index;
            Object component = found[index];
            string[] parts = args.Length == 0 ? new string[0] : args.Split(' ');
            foreach (MethodInfo m in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != method || (ps.Length != parts.Length && !(ps.Length == 1 && ps[0].ParameterType == typeof(string)))) continue;
                object[] values = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                {
                    string text = ps.Length == 1 && ps[0].ParameterType == typeof(string) ? args : parts[i];
                    Type pt = ps[i].ParameterType;
                    values[i] = pt.IsEnum ? Enum.Parse(pt, text, true) : Convert.ChangeType(text, pt, CultureInfo.InvariantCulture);
                }
                StandInPlayer.guard(() =>
                {
                    try
                    {
                        object result = m.Invoke(component, values);
                        if (result is System.Collections.IEnumerator e && component is MonoBehaviour mb) mb.StartCoroutine(e);
                    }
                    catch (TargetInvocationException e) { throw e.InnerException; }
                });
                return null;
            }
            return "No method " + method + " with " + parts.Length + " argument(s) on " + typeName;
        }

        /// <summary>Each active Text with its object's path, as the screen would show it.</summary>
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            Type text = DataLoader.findType("UnityEngine.UI.Text");
            if (text == null) return "";
            PropertyInfo p = text.GetProperty("text");
            foreach (Object o in StandInPlayer.findAll(text))
            {
                Component c = (Component)o;
                if (c is Behaviour b && !b.enabled) continue;
                string value = p?.GetValue(c) as string;
                if (string.IsNullOrEmpty(value)) continue;
                sb.Append(Path(c.transform)).Append(": ").Append(value.Replace("\n", " / ")).Append('\n');
            }
            return sb.ToString();
        }

        public static string Path(Transform t) { return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name; }
    }
}
