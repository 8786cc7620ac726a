using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game started through the host, as a player starts it, with saved data of its own.
/// </summary>
public class Play : IDisposable {
    readonly StringWriter log = new StringWriter();
    readonly string prefs = Path.GetTempFileName();
    readonly Host host;

    public Play(string savedData = "") {
        File.WriteAllText(prefs, savedData);
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        host = new Host(log);
    }

    /// <summary>
    /// The splash is over and the start button pressed; with run, a tap has started the run.
    /// </summary>
    public static Play Started(bool run = true, string savedData = "") {
        var play = new Play(savedData);
        play.Do("wait 6", "click UI/Start/btnStart", "wait 1");
        if(run) {
            play.Do("tap 500 900");
        }
        return play;
    }

    /// <summary>
    /// Runs the lines and returns what the game and the host wrote meanwhile.
    /// </summary>
    public string Do(params string[] lines) {
        int start = log.GetStringBuilder().Length;
        foreach(string line in lines) {
            host.Execute(line);
        }
        return log.ToString().Substring(start);
    }

    public static T At<T>(string path) {
        string[] parts = path.Split(new[] { '/' }, 2);
        GameObject root = GameObject.Find(parts[0]);
        return (parts.Length == 1 ? root.transform : root.transform.Find(parts[1])).GetComponent<T>();
    }

    public static GameModel Model { get { return MVC.GetModel<GameModel>(); } }
    public static Vector3 Player { get { return GameObject.Find("Player").transform.position; } }
    public static Vector3 Chaser { get { return GameObject.Find("Pursuit").transform.position; } }

    public void Dispose() {
        File.Delete(prefs);
    }
}
