// Loads a scene as examples/Play builds it and drives it with the example's own input lines.
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
    public static void Load(string name, int seed = 0)
    {
        Scenes.Register();
        Host.Out = System.Environment.GetEnvironmentVariable("GAME_LOG") == null ? null : System.Console.Out;
        Host.Reset(seed);
        Host.LoadScene(name);
        Host.Step();
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static void Place(string name, float x, float y) { Find(name).transform.position = new Vector3(x, y); }
    public static bool Logged(string text) => Host.Log.Any(l => l.Contains(text));
    public static int Count(string name) => Host.Objects.Count(g => g.name == name);
    public static string State(string name) => Get<Animator>(name).CurrentState;

    /// <summary>Runs frames one by one until the condition holds or the limit is reached; true if it held.</summary>
    public static bool Until(System.Func<bool> condition, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            if (condition()) return true;
            Host.Step();
        }
        return condition();
    }
}
