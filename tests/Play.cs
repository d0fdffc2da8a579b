using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh save and plays the example's scenes and steps, as the program does.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.DeleteAll();
        foreach (var field in typeof(GlobalStack).GetFields())
            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
    }

    protected static void Steps(params string[] steps)
    {
        foreach (string step in steps)
            Assert.True(Program.Step(step), step);
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static int Money { get { return PlayerPrefs.GetInt("money"); } }

    /// <summary>How many ads are shown while the steps run.</summary>
    protected static int AdsShown(params string[] steps)
    {
        TextWriter output = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Steps(steps);
        }
        finally
        {
            Console.SetOut(output);
        }
        return log.ToString().Split('\n').Count(line => line.Contains("ad is shown"));
    }
}
