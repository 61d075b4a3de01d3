using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: starts the first scene (the menu, or the scene that the argument names), then reads
/// lines. "&lt;object&gt; &lt;method&gt; [argument]" calls the method as a button, a slider or an animation event
/// would; "wait &lt;seconds&gt;" runs the frames. After each line it prints what the screen shows.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.Start(args.Length > 0 ? args[0] : Scenes.Menu);
        Print();
        string line;
        while (!Engine.hasQuit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 2 && words[0] == "wait")
            {
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            }
            else if (words.Length == 2 || words.Length == 3)
            {
                Click(words[0], words[1], words.Length == 3 ? words[2] : null);
                Engine.Run(Engine.Step);
            }
            else
            {
                Console.WriteLine("type: <object> <method> [argument], or: wait <seconds>");
                continue;
            }
            Print();
        }
    }

    /// <summary>The object by name, an active one first; "A/B" is the child B of A.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        GameObject found = Engine.objects.Where(o => o.name == names[0]).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
        foreach (string name in names.Skip(1))
        {
            found = found?.transform.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name == name);
        }
        return found;
    }

    /// <summary>
    /// Calls the method on the object, or on the first of its components that has it, with the argument
    /// converted to the parameter's type, as a persistent call does. A field's name prints its value.
    /// </summary>
    public static void Click(string path, string member, string argument = null)
    {
        GameObject go = Find(path);
        if (go == null)
        {
            Console.WriteLine("no object " + path);
            return;
        }
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        foreach (object target in go.GetComponents<Component>().Prepend<object>(go))
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(flags)
                    .FirstOrDefault(m => m.Name == member && m.GetParameters().Length == (argument == null ? 0 : 1));
                FieldInfo field = argument == null ? type.GetField(member, flags) : null;
                try
                {
                    if (method != null)
                    {
                        Type parameter = argument == null ? null : method.GetParameters()[0].ParameterType;
                        object result = method.Invoke(target, argument == null ? null : new[] { parameter.IsEnum
                            ? Enum.Parse(parameter, argument) : Convert.ChangeType(argument, parameter, CultureInfo.InvariantCulture) });
                        if (method.ReturnType != typeof(void))
                        {
                            Console.WriteLine(member + " = " + result);
                        }
                        return;
                    }
                    if (field != null)
                    {
                        Console.WriteLine(member + " = " + field.GetValue(target));
                        return;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                    return;
                }
            }
        }
        Console.WriteLine("no method " + member + " on " + path);
    }

    private static void Print()
    {
        Console.WriteLine("--- screen at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
        foreach (GameObject go in Engine.objects.Where(o => o.transform.parent == null))
        {
            Print(go, "");
        }
        foreach (Material material in Scenes.materials)
        {
            Console.WriteLine(material.name + ": _MainTex " + (material.mainTexture?.name ?? "none") + ", _BlendTex1 " +
                (material.GetTexture("_BlendTex1")?.name ?? "none"));
        }
    }

    private static void Print(GameObject go, string indent)
    {
        if (!go.activeSelf)
        {
            return;
        }
        Text text = go.GetComponent<Text>();
        Animator animator = go.GetComponent<Animator>();
        Console.WriteLine(indent + go.name + (text != null ? " \"" + text.text + "\"" : "") +
            (go.transform.position.magnitude > 0.005f ? " at " + go.transform.position : "") +
            (animator != null ? " " + animator : ""));
        foreach (Transform child in go.transform)
        {
            Print(child.gameObject, indent + "  ");
        }
    }
}
