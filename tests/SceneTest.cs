using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, cleared prefs and fresh static state, builds the example's
/// scene and drives it with the example's commands, a frame after each.
/// </summary>
public abstract class SceneTest
{
    private static readonly (FieldInfo, object)[] initial = new[] { typeof(GameSave), typeof(FB), typeof(AccessToken) }
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToArray();

    protected StringWriter output = new StringWriter();

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Restart();
    }

    // As a restart of the game: prefs are kept, everything else starts again.
    protected void Restart()
    {
        Engine.Clear();
        foreach ((FieldInfo field, object value) in initial)
        {
            field.SetValue(null, value);
        }
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Console.SetOut(output);
        Scene.Build();
    }

    protected void Do(params string[] commands)
    {
        foreach (string c in commands)
        {
            Scene.Command(c);
            Engine.Tick(0.02f);
        }
    }

    protected static bool On(string name)
    {
        return Scene.Find(name).activeInHierarchy;
    }

    protected static string Text(string name)
    {
        return Scene.Find(name).GetComponent<Text>().text;
    }

    protected static string Sprite(string name)
    {
        return Scene.Find(name).GetComponent<Image>().sprite?.name;
    }

    protected static float Y(string name)
    {
        return Scene.Find(name).transform.localPosition.y;
    }

    protected static void Pref(string key, int value)
    {
        GameSave.WritePlayerPrefebsInt(key, value);
    }
}
