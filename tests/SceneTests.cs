/*
 * Tests the menu and game pieces one at a time. Each test first calls Board.Clear with a scene
 * number, then builds only the objects it needs and runs frames through Host. The timer and
 * movement figures work out only if a frame lasts 1/64 s.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    [Fact]
    public void EachMenuButtonLoadsItsSceneAndQuitEndsTheProgram()
    {
        (string, int)[] buttons =
        {
            ("play", 1), ("backToMain", 0), ("instructions", 3), ("board", 4), ("highscore", 8),
            ("easy", 5), ("medium", 6), ("hard", 7),
        };
        foreach ((string button, int scene) in buttons)
        {
            // A fresh canvas per button, because each press loads another scene.
            Board.Clear(2);
            GameObject canvas = Host.Create("Canvas");
            Host.Add<playscene>(canvas);
            canvas.SendMessage(button, null);
            Host.Frame();
            Assert.Equal(scene, Host.Scene);
        }
        bool ended = false;
        System.Action end = () => ended = true;
        // The handler is removed again right after quit, so quits in other tests cannot set this
        // flag.
        Host.Quit += end;
        Host.Add<playscene>(Host.Create("Canvas")).quit();
        Host.Quit -= end;
        Assert.True(ended);
    }

    [Fact]
    public void TheAxesRollTheBallAndSpaceJumpsItOnce()
    {
        Board.Clear(5);
        GameObject ball = Object.Instantiate((GameObject)Resources.Load("Character"));
        ball.transform.position = new Vector3(0, 2, 0);
        Rigidbody body = Object.FindObjectOfType<Rigidbody>();
        Host.SetAxis("Horizontal", 1);
        Host.SetAxis("Vertical", -0.5f);
        Host.Frame();
        Host.SetAxis("Horizontal", 0);
        Host.SetAxis("Vertical", 0);
        // Axes of 1 and -0.5 give a velocity of 2 and -1, so the input is scaled by 2.
        Assert.Equal((2f, 0f, -1f), (body.velocity.x, body.velocity.y, body.velocity.z));
        // One frame at that velocity moves the ball 2/64 on x and -1/64 on z, with its height
        // unchanged.
        Assert.Equal((2 / 64f, 2f, -1 / 64f), (ball.transform.position.x, ball.transform.position.y, ball.transform.position.z));
        Host.PressKey("space");
        Host.Frame();
        Assert.Equal(5f, body.velocity.y);
        Host.Frame();
        // The y velocity is still 5 on the next frame, so the single press does not jump the ball
        // a second time.
        Assert.Equal(5f, body.velocity.y);
    }

    [Fact]
    public void TheTimerShowsMinutesAndTwoDigitSeconds()
    {
        Board.Clear(5);
        GameObject clock = Host.Create("Timer");
        Timer timer = Host.Add<Timer>(clock);
        timer.timerText = Host.Add<Text>(clock);
        Host.Frame();
        Assert.Equal("0:00", timer.timerText.text);
        // 65 × 64 frames of 1/64 s are 65 seconds, shown as "1:05".
        for (int frame = 0; frame < 65 * 64; frame++) Host.Frame();
        Assert.Equal("1:05", timer.timerText.text);
        // At 600 seconds the minutes reach two digits, "10:00", with no padding on the minutes.
        for (int frame = 65 * 64; frame < 600 * 64; frame++) Host.Frame();
        Assert.Equal("10:00", timer.timerText.text);
    }

    [Fact]
    public void MuteFlipsAllAudioBetweenPausedAndPlaying()
    {
        Board.Clear(0);
        AudioListener.pause = false;
        GameObject canvas = Host.Create("Canvas");
        Host.Add<muteBtn>(canvas);
        Host.Frame();
        canvas.SendMessage("MutePressed", null);
        Assert.True(AudioListener.pause);
        canvas.SendMessage("MutePressed", null);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void OneExplosionAppearsTwoSecondsAfterTheSceneStarts()
    {
        Board.Clear(2);
        Host.Add<explosion>(Host.Create("Explosion")).explosionEffect = (GameObject)Resources.Load("ExplosionEffect");
        Host.Frame();
        float start = Time.time;
        while (Time.time - start < 1.9f) Host.Frame();
        Assert.Empty(Effects());
        while (Time.time - start < 2.1f) Host.Frame();
        Assert.Single(Effects());
        while (Time.time - start < 5f) Host.Frame();
        Assert.Single(Effects());
    }

    static GameObject[] Effects() => Host.Objects.Where(o => o.name == "ExplosionEffect(Clone)").ToArray();
}
