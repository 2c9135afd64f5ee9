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
                case "press":
                case "release":
                    string missing = Hold(words[1], words[0] == "press");
                    if (missing != null) { output.WriteLine(missing); return true; }
                    break;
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

        /// <summary>
        /// `Type[#n].method args`, the player's finger: fires the n-th active, interactable UI element (Button, Toggle,
        /// Slider, InputField, EventTrigger) whose data or code wires `method` on a `Type` component (a fixed argument
        /// in the wiring must be the one given): a Button is pressed, a Toggle or Slider set to the value given, an
        /// InputField given the text, an EventTrigger's pointer event sent. An engine UI element or pointer handler
        /// type itself (`UnityEngine.UI.Button#n.Press`, `Toggle#n.set_isOn true`) is acted on directly.
        /// </summary>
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
            string[] parts = args.Length == 0 ? new string[0] : args.Split(' ');
            if (typeof(UI.Selectable).IsAssignableFrom(type) || typeof(EventSystems.IEventSystemHandler).IsAssignableFrom(type))
            {
                List<Object> found = new List<Object>(StandInPlayer.findAll(type));
                found.RemoveAll(o => !touchable((Component)o));
                if (index < found.Count && call(found[index], method, args, parts)) return null;
                return "No button calls " + typeName + "." + method;
            }
            foreach (Object o in StandInPlayer.findAll(typeof(MonoBehaviour)))
            {
                Component element = (Component)o;
                if (!touchable(element)) continue;
                foreach (var (ev, trigger) in events(element))
                {
                    if (!wires(ev, type, method, args)) continue;
                    if (index-- > 0) break;
                    StandInPlayer.guard(() => fire(element, trigger, args));
                    return null;
                }
            }
            return "No button calls " + typeName + "." + method;
        }

        /// <summary>`press NAME` / `release NAME`: a finger down on (or up from) the control button, the active EventTrigger of the object NAME.</summary>
        public static string Hold(string name, bool down)
        {
            foreach (Object o in StandInPlayer.findAll(typeof(EventSystems.EventTrigger)))
            {
                EventSystems.EventTrigger control = (EventSystems.EventTrigger)o;
                // a finger lifts from a button that went out of reach (a cooldown) all the same
                if (control.gameObject.name != name || !(down ? touchable(control) : control.isActiveAndEnabled)) continue;
                StandInPlayer.guard(() => fire(control, down ? EventSystems.EventTriggerType.PointerDown : EventSystems.EventTriggerType.PointerUp, ""));
                return null;
            }
            return "No control button " + name;
        }

        // An element a finger reaches: active, and interactable (an EventTrigger as the Selectable on its object is).
        private static bool touchable(Component c)
        {
            if (c is UI.Selectable s) return s.IsActive() && s.interactable;
            if (!(c is EventSystems.IEventSystemHandler) || !(c is Behaviour b) || !b.isActiveAndEnabled) return false;
            UI.Selectable own = c.GetComponent<UI.Selectable>();
            return own == null || own.interactable;
        }

        private static IEnumerable<(Events.UnityEventBase, object)> events(Component c)
        {
            switch (c)
            {
                case UI.Button b: yield return (b.onClick, null); break;
                case UI.Toggle t: yield return (t.onValueChanged, null); break;
                case UI.Slider s: yield return (s.onValueChanged, null); break;
                case UI.InputField f: yield return (f.onValueChanged, null); break;
                case EventSystems.EventTrigger e: foreach (var entry in e.triggers) yield return (entry.callback, entry.eventID); break;
            }
        }

        private static bool wires(Events.UnityEventBase ev, Type type, string method, string args)
        {
            foreach (var (target, name, argument) in ev.wiring())
            {
                if (name != method) continue;
                if (type.IsInstanceOfType(target) && (argument == null || args.Length == 0
                    || string.Equals(Convert.ToString(argument, CultureInfo.InvariantCulture), args, StringComparison.OrdinalIgnoreCase))) return true;
            }
            return false;
        }

        // What a touch does to the element.
        private static void fire(Component element, object trigger, string args)
        {
            switch (element)
            {
                case UI.Button b: call(b, "Press", "", new string[0]); break;
                case UI.Toggle t: t.isOn = args.Length == 0 ? !t.isOn : bool.Parse(args); break;
                case UI.Slider s: s.value = float.Parse(args, CultureInfo.InvariantCulture); break;
                case UI.InputField f: f.text = args; break;
                case EventSystems.EventTrigger e:
                    EventSystems.PointerEventData data = new EventSystems.PointerEventData(EventSystems.EventSystem.current);
                    if ((EventSystems.EventTriggerType)trigger == EventSystems.EventTriggerType.PointerDown) e.OnPointerDown(data);
                    else if ((EventSystems.EventTriggerType)trigger == EventSystems.EventTriggerType.PointerUp) e.OnPointerUp(data);
                    else e.OnPointerClick(data);
                    break;
            }
        }

        // Calls a method of the element itself by reflection; a pointer event's data is made for it.
        private static bool call(Object component, string method, string args, string[] parts)
        {
            foreach (MethodInfo m in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] ps = m.GetParameters();
                bool pointer = ps.Length == 1 && ps[0].ParameterType == typeof(EventSystems.PointerEventData);
                if (m.Name != method || (ps.Length != parts.Length && !pointer && !(ps.Length == 1 && ps[0].ParameterType == typeof(string)))) continue;
                object[] values = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                {
                    Type pt = ps[i].ParameterType;
                    string text = pointer ? null : ps.Length == 1 && pt == typeof(string) ? args : parts[i];
                    values[i] = pointer ? new EventSystems.PointerEventData(EventSystems.EventSystem.current)
                        : pt.IsEnum ? Enum.Parse(pt, text, true) : Convert.ChangeType(text, pt, CultureInfo.InvariantCulture);
                }
                StandInPlayer.guard(() =>
                {
                    try { m.Invoke(component, values); }
                    catch (TargetInvocationException e) { throw e.InnerException; }
                });
                return true;
            }
            return false;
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
