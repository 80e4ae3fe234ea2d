// Stands in for Unity's UnityEngine: the members src/ uses, and RunFrame for the host's frame loop.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class MonoBehaviour
{
    private readonly List<IEnumerator> routines = new List<IEnumerator>();
    private bool started;

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add(routine);
    }

    // Awake and Start on the first frame, Update on each, then the coroutines whose wait is over.
    public void RunFrame()
    {
        if (!started)
        {
            started = true;
            Call("Awake");
            Call("Start");
        }
        Call("Update");
        foreach (IEnumerator routine in routines.ToArray())
            if (!(routine.Current is CustomYieldInstruction wait && wait.keepWaiting) && !routine.MoveNext())
                routines.Remove(routine);
    }

    private void Call(string name) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
}

public abstract class CustomYieldInstruction
{
    public abstract bool keepWaiting { get; }
}

public class WaitForSeconds(float seconds) : CustomYieldInstruction
{
    private readonly DateTime until = DateTime.UtcNow.AddSeconds(seconds);

    public override bool keepWaiting => DateTime.UtcNow < until;
}

public class GameObject
{
    public bool activeSelf { get; private set; } = true;

    public void SetActive(bool value) => activeSelf = value;
}

public static class Application
{
    // Set by the start, as player settings do.
    public static string bundleIdentifier { get; set; }

    // No store app here: the url is printed.
    public static void OpenURL(string url) => Console.WriteLine(url);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public record Texture2D(int width, int height);

public record Sprite(Rect rect)
{
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite(rect);
}

public record struct Rect(float x, float y, float width, float height);

public record struct Vector2(float x, float y);

public record struct Color(float r, float g, float b, float a);
