using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    [Fact]
    public void TheTimerShowsMinutesAndTwoDigitSeconds()
    {
        Board.Clear(5);
        GameObject clock = Host.Create("Timer");
        Timer timer = Host.Add<Timer>(clock);
        timer.timerText = Host.Add<Text>(clock);
        Host.Frame();
        Assert.Equal("0:00", timer.timerText.text);
        for (int frame = 0; frame < 65 * 64; frame++) Host.Frame();
        Assert.Equal("1:05", timer.timerText.text);
        for (int frame = 65 * 64; frame < 600 * 64; frame++) Host.Frame();
        Assert.Equal("10:00", timer.timerText.text);
    }
}
