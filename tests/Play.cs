using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, as in Unity, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays on fresh PlayerPrefs, with the head looking straight ahead and a seeded Random,
/// and reads what the player prints.
/// </summary>
public abstract class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
        Console.SetOut(output);
        Look(0, 0, 0);
        UnityEngine.Random.InitState(1);
    }

    protected string Output
    {
        get { return output.ToString(); }
    }

    protected static void Look(float pitch, float yaw, float roll)
    {
        Cardboard.user.Orientation = Quaternion.Euler(pitch, yaw, roll);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
