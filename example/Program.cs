// The start: loads the menu on the stand-in of the engine, then plays it from typed commands,
// one a line, until the input ends.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu", LoadSceneMode.Additive);
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// KEYS [N], wait N, click NAME or show NAME.
    /// </summary>
    public static void Run(string line)
    {
        // With a count of 2 the rest of the line stays one word, so a name may hold spaces.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // Stays 1 when keys are typed without a number.
        var count = 1;
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "click" && words.Length == 2 && Find(words[1])?.GetComponent<Button>() is Button button)
        {
            button.onClick.Invoke();
            Engine.Step();
        }
        else if (words[0] == "show" && words.Length == 2 && Find(words[1]) is GameObject shown)
        {
            Show(shown);
        }
        else if (words[0] == "wait" && words.Length == 2 && int.TryParse(words[1], out count))
        {
            for (var i = 0; i < count; i++)
            {
                Engine.Step();
            }
        }
        else if (words[0].All("wasdefq".Contains) && (words.Length == 1 || int.TryParse(words[1], out count)))
        {
            // Each letter becomes one KeyCode and all are held together, so "wd 50" holds W and D
            // for 50 steps.
            var keys = words[0].Select(c => Enum.Parse<KeyCode>(c.ToString().ToUpper())).ToArray();
            for (var i = 0; i < count; i++)
            {
                Engine.Step(keys);
            }
            // Every key command ends with one more step that passes no keys.
            Engine.Step();
        }
        else
        {
            Console.WriteLine($"unknown: {line}");
        }
    }

    /// <summary>
    /// Only active objects match, so a hidden object is not found.
    /// </summary>
    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

    private static void Show(GameObject shown)
    {
        Console.WriteLine(shown.name);
        foreach (var component in shown.GetComponents<Component>())
        {
            // Lists public instance members other than those declared on Component and Object.
            // Indexed properties are left out, as reading them needs arguments.
            var members = component.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object))
                .Select(m => m switch
                {
                    FieldInfo f => $"{f.Name}={Format(f.GetValue(component))}",
                    PropertyInfo p when p.GetIndexParameters().Length == 0 => $"{p.Name}={Format(p.GetValue(component))}",
                    _ => null
                })
                .Where(m => m != null);
            Console.WriteLine($"  {component.GetType().Name}: {string.Join(" ", members)}");
        }
    }

    /// <summary>
    /// A string is matched ahead of IEnumerable so it prints whole, not as a list of characters.
    /// </summary>
    private static string Format(object value) => value switch
    {
        null => "null",
        UnityEngine.Object unityObject => unityObject.name,
        string text => text,
        Group group => Format(group.PlayersStruct),
        IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]",
        _ => value.ToString()
    };
}
