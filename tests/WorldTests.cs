/*
 * These tests check the cameras, wind zone, distance marker, trail, collectible cubes and flock by
 * running frames through Do, then reading transforms, components, or, for the flock, a private
 * field through reflection. Each test starts from the base constructor's reset statics, zero
 * floating force and a fresh Game at scene 0.
 */
using System.Reflection;
using UnityEngine;

public class WorldTests : SceneTest
{
    [Fact]
    public void TheViewsSwapFallBackFollowACrashAndCycleDuringReplay()
    {
        Do("key C");
        Assert.Equal("FPS", StateOf("view"));
        Do("key JoystickButton0");
        Assert.Equal("TPS", StateOf("view"));
        // With the active TPS object switched off, the reported view stays TPS after the next
        // frame.
        Find("TPS").SetActive(false);
        Do("run 1");
        Assert.Equal("TPS", StateOf("view"));
        PowerOn();
        // After a crash, the ChangeCamView click switches to the free camera.
        Do("run 50", "hit Wall", "click Drone ChangeCamView");
        Assert.Equal("Free", StateOf("view"));
        Do("hit Ground", "run 260", "key P");
        // Select is lazy, so the five C presses run only while Assert.Equal enumerates views, one
        // press before each reading.
        var views = Enumerable.Range(0, 5).Select(_ => { Do("key C"); return StateOf("view"); });
        Assert.Equal(new[] { "Free", "TPS", "FPS", "Free", "TPS" }, views);
    }

    [Fact]
    public void TiltPitchesTheFirstPersonCameraOnlyWhileActiveAndWithinItsLimits()
    {
        var fps = Find("FPS").transform;
        // With FPS not the active view, holding Q leaves its pitch at 0.
        Do("key Q 10");
        Assert.Equal(0, fps.eulerAngles.x, 3);
        Do("key C", "key Q 200");
        Assert.Equal(85.2, fps.eulerAngles.x, 1);
        Do("key E 400");
        // Euler angles wrap, so a pitch of -80.4 reads 279.6.
        Assert.Equal(360 - 80.4, fps.eulerAngles.x, 1);
        // Dragging the camera panel turns FreeView, here to -0.6 (359.4), and leaves the FPS pitch
        // as it was; the opposite drag brings FreeView back to 0.
        Do("drag CamPanel 0 30");
        Assert.Equal(360 - 80.4, fps.eulerAngles.x, 1);
        Assert.Equal(360 - 0.6, Find("FreeView").transform.eulerAngles.x, 1);
        Do("drag CamPanel 0 -30");
        Assert.Equal(0, Find("FreeView").transform.eulerAngles.x, 1);
    }

    [Fact]
    public void TheFreeCameraFliesOnlyAfterACrashOrLanding()
    {
        var start = Position("Free");
        PowerOn();
        Find("Free").SetActive(true);
        // Held flight axes leave the free camera in place before a crash.
        Do("axis RVertical 1", "axis LVertical 1", "axis LHorizontal -1", "run 50");
        Assert.Equal(start, Position("Free"));
        Do("hit Wall", "run 50");
        var moved = Position("Free") - start;
        // After the crash the same axes move it: a rise of 0.707 × 8 ≈ 5.66, a yaw of 0.707 × 40 ≈
        // 28.3 degrees, and more than 5 along z.
        Assert.Equal(0.707 * 8, moved.y, 1);
        Assert.True(moved.z > 5);
        Assert.Equal(0.707 * 40, Find("Free").transform.eulerAngles.y, 1);
        Do("key Q 10");
        Assert.Equal(6, Find("FreeView").transform.eulerAngles.x, 1);
    }

    [Fact]
    public void TheWindZonePushesThePlayerAndCanTurnEveryTwoSeconds()
    {
        PowerOn();
        var rb = Get<Rigidbody>("Drone");
        // Zeroing the velocity leaves only the wind's push to measure.
        rb.velocity = Vector3.zero;
        Do("stay Wind", "run 1");
        Assert.Equal(0.4, rb.velocity.x, 3);
        var wind = Get<WindCtrl>("Wind");
        wind.IsRandom = true;
        // IsRandom is set after the scene's own Awake ran, so Awake is delivered again to pick a
        // unit direction.
        PlayerLoop.Send(Find("Wind"), "Awake");
        var first = wind.dir;
        Assert.Equal(1, first.magnitude, 3);
        Do("run 95");
        Assert.Equal(first, wind.dir);
        // The direction holds through 95 frames and changes within the next 10.
        Do("run 10");
        Assert.NotEqual(first, wind.dir);
    }

    [Fact]
    public void TheDistanceMarkerHidesNearbyAndScalesItsTextFarther()
    {
        // Font size is two thirds of the shown distance in both cases: 60 gives 40, 120 gives 80.
        // Since 120 = 60 + 60, the target lies about 60 ahead on z, so at z = 45 it is about 15
        // away, and the text clears and the particles stop.
        PowerOn();
        var text = Get<TextMesh>("Target");
        var particles = Get<ParticleSystem>("Target");
        Assert.Equal("60", text.text);
        Assert.Equal(40, text.fontSize);
        Assert.True(particles.isPlaying);
        Find("Drone").transform.position = new Vector3(0, 1, -60);
        Do("run 1");
        Assert.Equal("120", text.text);
        Assert.Equal(80, text.fontSize);
        Assert.Equal(180, Find("Target").transform.eulerAngles.y, 3);
        Find("Drone").transform.position = new Vector3(0, 1, 45);
        Do("run 1");
        Assert.Equal("", text.text);
        Assert.True(particles.isStopped);
    }

    [Fact]
    public void TheTrailFollowsTheDroneUntilTheExplosion()
    {
        PowerOn();
        // During the crash the trail sits on the drone; after the ground hit it stays at the last
        // spot while the drone keeps moving.
        Do("axis RVertical 1", "run 20", "hit Wall", "run 5");
        Assert.Equal(Position("Drone"), Position("Trail"));
        var end = Position("Drone");
        Do("hit Ground", "run 5");
        Assert.Equal(end, Position("Trail"));
        Assert.NotEqual(end, Position("Drone"));
    }

    [Fact]
    public void EachCubeCountsOnceAndTheLastShowsTheEnd()
    {
        var cubes = Get<FourSceneCtrl>("Cubes");
        // A second stay on Cube1 does not count again, since the first one turns the cube off, so
        // the count drops only to 3.
        Do("stay Cube1", "stay Cube1");
        Assert.Equal(3, cubes.count);
        Assert.False(Find("Cube1").activeSelf);
        Assert.False(Find("End").activeSelf);
        Do("stay Cube2", "stay Cube3", "stay Cube4");
        Assert.True(Find("End").activeSelf);
        Assert.Equal("收集完毕，前往红色地标", cubes.message.text);
    }

    [Fact]
    public void TheFlockFliesForwardAndTurnsTowardTargetsWithinBoundOfItsStart()
    {
        var flock = Get<UnityFlockController>("Flock");
        var target = typeof(UnityFlockController).GetField("nextMovementPoint", BindingFlags.NonPublic | BindingFlags.Instance);
        var start = Position("Flock");
        var targets = new HashSet<Vector3>();
        for (int i = 0; i < 1500; i++)
        {
            var step = flock.transform.forward * 0.2f + Position("Flock");
            Do("run 1");
            // Each frame the flock moves 0.2 along the forward it had before that frame.
            Assert.True(Vector3.Distance(step, Position("Flock")) < 1e-3f);
            targets.Add((Vector3)target.GetValue(flock));
        }
        Assert.True(targets.Count > 1);
        // Every target chosen over 1500 frames lies within 30 of the start on x and z and within
        // 10 on y.
        Assert.All(targets, t => Assert.True(Mathf.Abs(t.x - start.x) <= 30 && Mathf.Abs(t.y - start.y) <= 10 && Mathf.Abs(t.z - start.z) <= 30));
        Assert.NotEqual(0, flock.transform.eulerAngles.y);
    }
}
