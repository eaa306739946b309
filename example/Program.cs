// The example start: does the host's part for the game's ad and payment bridge. One command a line from standard
// input: a public method or field of Adunion4Unity.Instance (else AdVedioCallBack, AdPayCallback) with its
// arguments, or a host event: touch X Y, wait SECONDS, focus true|false.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

class Program {
    /// <summary>
    /// DeclaredOnly keeps members inherited from MonoBehaviour and object (StartCoroutine,
    /// ToString, GetType) out of reach as commands. Static members are never callable.
    /// </summary>
    const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;

    static void Main() {
        // The order sets priority: a name found on Adunion4Unity wins over the same name on either
        // callback.
        object[] targets = { Adunion4Unity.Instance, AdVedioCallBack.Instance, AdPayCallback.Instance };
        string line;
        while ((line = Console.ReadLine()) != null) {
            // Only spaces separate words, so a tab stays inside a word.
            string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try {
                // Host events are tried first, so touch, wait and focus never reach a member of
                // the same name.
                if (!HostEvent(words) && !Call(targets, words, line.Trim())) Console.WriteLine("can't run: " + line);
            } catch (Exception e) {
                // method.Invoke wraps what the called method throws, so the inner exception
                // carries its own message. Parse failures from host events land here too.
                Console.WriteLine("can't run: " + line + " (" + (e.InnerException ?? e).Message + ")");
            }
            // This prints after every line, failed ones included. The first read of App.User loads
            // the save.
            Console.WriteLine("coins " + App.User.SoftCurrency + ", diamonds " + App.User.HardCurrency);
        }
    }

    static bool HostEvent(string[] words) {
        // A wrong word count falls through to Call, which may then find a member with that name.
        if (words[0] == "touch" && words.Length == 3) Host.TouchBegan(Parse<float>(words[1]), Parse<float>(words[2]));
        else if (words[0] == "wait" && words.Length == 2) Host.Wait(Parse<double>(words[1]));
        else if (words[0] == "focus" && words.Length == 2) Host.Focus(Parse<bool>(words[1]));
        else return false;
        return true;
    }

    static bool Call(object[] targets, string[] words, string line) {
        string[] args = new string[words.Length - 1];
        Array.Copy(words, 1, args, 0, args.Length);
        foreach (object target in targets) {
            FieldInfo field = target.GetType().GetField(words[0], Members);
            // A field takes exactly one argument and wins over a method of the same name on the
            // same target.
            if (field != null && args.Length == 1) {
                field.SetValue(target, Convert(args[0], field.FieldType));
                return true;
            }
            foreach (MethodInfo method in target.GetType().GetMethods(Members)) {
                ParameterInfo[] parameters = method.GetParameters();
                // A one-parameter method given several words gets the rest of the line as one
                // string: "Toast hello  world" passes "hello  world", with inner spaces kept.
                string[] texts = parameters.Length == 1 && args.Length > 1 ? new string[] { line.Substring(words[0].Length).Trim() } : args;
                // With overloads, the first one whose count matches and whose texts all convert is
                // called. GetMethods returns them in no set order.
                if (method.Name != words[0] || texts.Length != parameters.Length) continue;
                object[] values = new object[texts.Length];
                try {
                    for (int i = 0; i < texts.Length; i++) values[i] = Convert(texts[i], parameters[i].ParameterType);
                } catch (Exception) {
                    // A text that does not convert, such as a sku for an int parameter, moves on
                    // to the next overload.
                    continue;
                }
                object result = method.Invoke(target, values);
                // A null result still prints "=> ".
                if (method.ReturnType != typeof(void)) Console.WriteLine("=> " + result);
                return true;
            }
        }
        return false;
    }

    static object Convert(string text, Type type) {
        // Enum.Parse accepts names or numbers and is case-sensitive.
        if (type.IsEnum) return Enum.Parse(type, text);
        // Invariant culture makes "0.5" parse the same on any machine. Bool text is
        // case-insensitive, so "focus true" works.
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static T Parse<T>(string text) {
        return (T)Convert(text, typeof(T));
    }
}
