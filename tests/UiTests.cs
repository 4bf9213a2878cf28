/*
 * These tests drive a level scene through text commands with Do, then check the result through
 * StateOf on the state string, through game statics, or through scene objects. Each test starts
 * from the base constructor's reset statics and a fresh Game at scene 0 on the shared server. The
 * leaderboard test instead starts its own server and swaps in new Game instances, so its later
 * commands run against those.
 */
using System.Net.Http;
using UnityEngine;

public class UiTests : SceneTest
{
    [Fact]
    public void TheLeaderboardShowsTheBestTimeAndStoresOnlyABetterOne()
    {
        // A server on a fresh port keeps this test's stored times apart from the shared server the
        // other tests use.
        var server = StartServer();
        var http = new HttpClient();
        // Seeds the board with one time of 12.5 for id 1; Wait blocks until the post completes.
        http.PostAsync(server + "/tj", new StringContent("{\"phb\":[{\"id\":1,\"time\":\"12.5\"}]}")).Wait();
        // The base constructor turns pacing off, so pacing applies only to this test.
        PlayerLoop.paced = true;
        // Scene 2 shows the empty-record text and the panel even though the board holds a time,
        // while scene 1 below shows that time.
        game = new Game(server, 2);
        Do("run 60");
        Assert.Equal("暂无记录", StateOf("record"));
        Assert.Equal("True", StateOf("panel"));
        game = new Game(server, 1);
        Do("run 60");
        Assert.Equal("12.5秒", StateOf("record"));
        // Powers on, flies 25 frames, powers off and lands on the pad, then runs one frame so the
        // landing completes the level and posts the time.
        Do("key R", "run 25", "key R", "stay Pad", "run 1");
        string Stored() => http.GetStringAsync(server + "/phb").Result;
        // The post is asynchronous, so this polls up to 50 times, 100 ms apart, until the 12.5
        // entry is gone.
        for (int i = 0; i < 50 && Stored().Contains("12.5"); i++) Thread.Sleep(100);
        // The new time replaces the entry for id 1 rather than adding a second one.
        Assert.Equal("{\"phb\":[{\"id\":1,\"time\":\".5\"}]}", Stored());
        Do("click Game LoadScene 1", "run 60");
        Assert.Equal(".5秒", StateOf("record"));
        // A longer 50-frame flight; after the fixed wait the stored .5 remains, so a worse time is
        // not written over a better one.
        Do("key R", "run 50", "key R", "stay Pad", "run 1");
        Thread.Sleep(500);
        Assert.Contains("\".5\"", Stored());
    }

    [Fact]
    public void ScenesReloadAdvanceOnlyWhenCompleteAndResetTheGame()
    {
        PowerOn();
        // M reloads the current scene, which clears the power flag and puts the drone back at (0,
        // 1, 0).
        Assert.StartsWith("loaded Level0", Do("run 5", "key M"));
        Assert.False(InputCtrl.Power_Start);
        Assert.Equal(new Vector3(0, 1, 0), Position("Drone"));
        // F leaves Level0 in place because the level is not complete yet.
        Assert.StartsWith("Level0", Do("key F"));
        Do("stay Pad");
        Assert.StartsWith("loaded Level1", Do("key JoystickButton1"));
        Assert.Equal(1, GameManager.SceneNumber);
        Assert.False(GameManager.IsComplete);
        // Leaves the game paused and crashed, so the next load must reset the time scale and the
        // collision flag.
        Do("key Escape", "hit Wall");
        Assert.StartsWith("loaded Level3", Do("click Game LoadScene 3"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(MoveCtrl.IsCollision);
        Assert.True(LucusCtrl.IsDraw);
        Assert.Equal(3, GameManager.SceneNumber);
    }

    [Fact]
    public void TheMenusShowTheirCanvasesAndTheSettingsSetTheGame()
    {
        Assert.Equal("美国手", Get<UnityEngine.UI.Text>("LayoutLabel").text);
        Do("click UI ShowSS");
        Assert.Equal("Layouts,Playing", StateOf("canvases"));
        Do("click UI SettingSS 0");
        Assert.Equal("Main,Playing", StateOf("canvases"));
        Assert.Equal(LayoutMode.中国手, GameManager.layoutMode);
        Assert.Equal("中国手", Get<UnityEngine.UI.Text>("LayoutLabel").text);
        Do("click UI ShowInput");
        Assert.Equal("Inputs,Playing", StateOf("canvases"));
        Do("click UI SettingInpout 0", "click UI ShowParam");
        Assert.Equal("键盘", Get<UnityEngine.UI.Text>("InputLabel").text);
        Assert.Equal("Params,Playing", StateOf("canvases"));
        Do("click UI FlyMode 1", "click UI ShowMain", "click UI ShowGK");
        Assert.Equal(FlyModel.姿态模式, GameManager.flyModel);
        Assert.Equal("姿态模式", Get<UnityEngine.UI.Text>("ModeLabel").text);
        Assert.Equal("Levels,Playing", StateOf("canvases"));
        Do("click UI ShowMain");
        Assert.Equal("Main,Playing", StateOf("canvases"));
        // These slider positions give speed 15 at 1, vertical speed 4 at 0, rotation 30 at 0.5 and
        // floating force 15 at 1.
        Do("click UI SpeedSlider 1", "click UI UDSlider 0", "click UI RotateSlider 0.5", "click UI FloatingSlider 1");
        Assert.Equal(new[] { 15f, 4f, 30f, 15f }, new[] { MoveCtrl.speed, MoveCtrl.up_down_speed, MoveCtrl.rotate_speed, FloatingCtrl.force });
    }

    [Fact]
    public void EscapePausesAndShowPlayingResumesWithTheTouchSticksInPhoneMode()
    {
        PowerOn();
        // RVertical stays held from here on, so the drone would move on every unpaused frame.
        Do("axis RVertical 1", "run 10", "key Escape");
        Assert.Equal("Main,Pause", StateOf("canvases"));
        Assert.Equal(0, Time.timeScale);
        var paused = Position("Drone");
        Do("run 10");
        Assert.Equal(paused, Position("Drone"));
        Do("click UI ShowPlaying");
        Assert.Equal("Main,Playing", StateOf("canvases"));
        // Input choice 2 adds the Touch canvas when play resumes.
        Do("key Escape", "click UI SettingInpout 2", "click UI ShowPlaying", "run 1");
        Assert.Equal("Main,Playing,Touch", StateOf("canvases"));
        Assert.Equal(1, Time.timeScale);
        Assert.NotEqual(paused, Position("Drone"));
    }

    [Fact]
    public void TheHudTimesFromPowerOnUntilACrashAndTellsTheFlightsState()
    {
        Do("run 5");
        Assert.Equal("", StateOf("timer"));
        Assert.Equal("根据指示，飞往红色地标", StateOf("message"));
        PowerOn();
        Do("run 50");
        // Fifty frames after power-on the timer reads 1; fifty more frames after the crash still
        // read 1, so the crash stops it.
        Assert.Equal("1", StateOf("timer"));
        Do("hit Wall", "run 50");
        Assert.Equal("1", StateOf("timer"));
        Assert.Equal("飞机坠毁，可以选择回放或重新开始", StateOf("message"));
        // After a crash the next-level button stays hidden.
        Assert.False(Find("NextButton").activeSelf);
    }
}
