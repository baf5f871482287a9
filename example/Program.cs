// The host: builds the scene, then reads commands from standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

Scene.Build();
bool running = true;
string line;
// The loop ends at end of input, on quit, or once running turns false because a scene outside this
// project was asked for; every path then reaches the PlayerPrefs save.
while (running && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    if (words[0] == "quit")
    {
        break;
    }
    if (words[0] == "wait")
    {
        float seconds;
        if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            running = Scene.Wait(seconds);
        }
        else
        {
            Console.WriteLine("error: wait takes a number of seconds");
        }
        continue;
    }
    if (words[0] == "show")
    {
        // Lists labels on active objects only, in the order they were made, with each line break
        // shown as " | ".
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
        {
            Console.WriteLine(label.gameObject.name + ": " + label.text.Replace("\n", " | "));
        }
        continue;
    }
    // Picks the first public method whose name is the first word and whose parameter count equals
    // the words after it; inherited public methods also count, and overloads with the same count
    // are not told apart.
    MethodInfo method = typeof(GameManager).GetMethods().FirstOrDefault(m => m.Name == words[0] && m.GetParameters().Length == words.Length - 1);
    if (method == null)
    {
        Console.WriteLine("error: no public method " + words[0] + " with " + (words.Length - 1) + " argument(s)");
        continue;
    }
    try
    {
        // Each word is converted to its parameter's type with the invariant culture; a word that
        // does not convert throws and is reported below.
        object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        object result = method.Invoke(GameManager.instance, values);
        if (result != null)
        {
            Console.WriteLine(result);
        }
    }
    catch (Exception e)
    {
        // Invoke wraps the method's own exception, so the inner one's message is shown.
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
    // Runs after every command, failed or not, so a load the call asked for happens before the
    // next line is read.
    running = Scene.Load();
}
PlayerPrefs.Save();
