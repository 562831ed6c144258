// Plays Unity's part: builds the scene, sets what the Inspector would and runs frames.
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    /// <summary>
    /// Returns the TimeManager already active, with its non-public fields filled by reflection as
    /// the Inspector would; clips also sets countdownEnabled, so 0 clips means no countdown.
    /// </summary>
    public static TimeManager Scene(int minutes, float seconds, int clips) {
        // The scene list is static, so without clearing, objects from an earlier call would remain
        // and tag lookups could return them first.
        GameObject.scene.Clear();
        GameObject gameController = new GameObject("GameController", "GameController");
        gameController.AddComponent<GameManager>();
        gameController.AddComponent<SoundManager>();
        gameController.AddComponent<AudioSource>();
        new GameObject("Player", "Player").AddComponent<ElnobexCharacterController>();

        TimeManager timeManager = new GameObject("TimeManager").AddComponent<TimeManager>();
        AudioClip[] countdownSe = new AudioClip[clips];
        for (int i = 0; i < clips; i++) {
            countdownSe[i] = new AudioClip { name = "countdownSe" + i };
        }
        // Each name must match a non-public instance field of TimeManager exactly; otherwise
        // GetField gives null and SetValue throws.
        var inspector = new (string, object)[] {
            ("timerText", new GameObject("Timer").AddComponent<Text>()),
            ("countdownText", new GameObject("Countdown").AddComponent<Text>()),
            ("minutes", minutes), ("seconds", seconds), ("countdownEnabled", clips > 0), ("countdownSe", countdownSe),
        };
        foreach (var (field, value) in inspector) {
            typeof(TimeManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(timeManager, value);
        }
        timeManager.isActive = true;
        return timeManager;
    }

    public static void Main(string[] args) {
        // Defaults are 0 minutes, 10 seconds and 4 clips; minutes and clips are truncated, so
        // "2.9" gives 2, and non-numeric text makes float.Parse throw.
        float Arg(int i, float otherwise) => args.Length > i ? float.Parse(args[i]) : otherwise;
        TimeManager timeManager = Scene((int)Arg(0, 0), Arg(1, 10), (int)Arg(2, 4));
        // Each pass advances game time by 0.02s and sleeps 20ms, roughly real time, until
        // CurrentTime reaches 0.
        do {
            MonoBehaviour.Frame(0.02f);
            Thread.Sleep(20);
        } while (timeManager.CurrentTime > 0);
    }
}
