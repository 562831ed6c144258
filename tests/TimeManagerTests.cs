/*
 * Builds each scene anew with Program.Scene, steps it with stub frames, and checks TimeManager
 * from outside: the clock text, game over at zero, the countdown holding clock and input, and
 * times set by other scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TimeManagerTests {
    private static string Shown(string name) => GameObject.scene.Find(o => o.name == name).GetComponent<Text>().text;
    private static bool InputEnabled => GameObject.FindGameObjectWithTag("Player").GetComponent<ElnobexCharacterController>().InputEnabled;

    [Fact]
    public void ClockCountsDownInMinutesAndSeconds() {
        Program.Scene(1, 2, 0);
        // 62 seconds less 0.5 leaves 61.5, shown as 01:01; 0.6 more leaves 60.9, shown as 01:00,
        // so fractions are dropped.
        MonoBehaviour.Frame(0.5f);
        Assert.Equal("01:01", Shown("Timer"));
        MonoBehaviour.Frame(0.6f);
        Assert.Equal("01:00", Shown("Timer"));
    }

    [Fact]
    public void TimeUpEndsTheGame() {
        TimeManager timeManager = Program.Scene(0, 1, 0);
        MonoBehaviour.Frame(1.2f);
        Assert.False(timeManager.isActive);
        Assert.False(InputEnabled);
    }

    [Fact]
    public void CountdownHoldsClockAndInputUntilGo() {
        // With 4 clips, the clock and input stay held through 5.5 seconds of frames and start only
        // in the next one.
        TimeManager timeManager = Program.Scene(0, 9, 4);
        MonoBehaviour.Frame(0.5f);
        Assert.False(InputEnabled);
        for (int i = 0; i < 5; i++) {
            MonoBehaviour.Frame(1f);
        }
        Assert.Equal("GO!!", Shown("Countdown"));
        Assert.Equal(9f, timeManager.CurrentTime);
        Assert.False(timeManager.isActive);
        MonoBehaviour.Frame(1f);
        Assert.True(timeManager.isActive);
        Assert.True(InputEnabled);
    }

    [Fact]
    public void OtherScriptsSetTheTime() {
        TimeManager timeManager = Program.Scene(1, 30, 0);
        // A zero-length frame lets Start and Update run without spending time.
        MonoBehaviour.Frame(0f);
        // A negative time clamps to 0, a larger one raises TotalTime, and RemainingTime is total
        // minus current: 100 - 40 = 60.
        timeManager.CurrentTime = -5;
        Assert.Equal(0f, timeManager.CurrentTime);
        timeManager.CurrentTime = 100;
        Assert.Equal(100f, timeManager.TotalTime);
        timeManager.CurrentTime = 40;
        Assert.Equal(60f, timeManager.RemainingTime);
        MonoBehaviour.Frame(0.5f);
        Assert.Equal(39.5f, timeManager.CurrentTime);
    }
}
