using UnityEngine;

public class FlightTests : SceneTest
{
    [Fact]
    public void PowerTogglesOnEachPressNotEachFrame()
    {
        var rb = Get<Rigidbody>("Drone");
        var model = Get<Animator>("UAV");
        // The 3 is a frame count: one press held for three frames must toggle power only once.
        Do("key R 3");
        Assert.True(InputCtrl.Power_Start);
        Assert.False(rb.useGravity);
        Assert.True(model.GetBool("Start"));
        Do("key JoystickButton3");
        Assert.True(rb.useGravity);
        Assert.False(model.GetBool("Start"));
        Do("click Drone PowerStarSetting", "run 1");
        Assert.False(rb.useGravity);
    }

    [Fact]
    public void AFlightClimbsFliesAndLandsOnThePadOnlyWithPowerOff()
    {
        var start = Position("Drone");
        // Full sticks for 100 frames must raise the drone and move it forward by more than 5 each.
        Do("key R", "axis LVertical 1", "axis RVertical 1", "run 100");
        Assert.True(Position("Drone").y > start.y + 5 && Position("Drone").z > start.z + 5);
        Do("stay Pad");
        Assert.False(GameManager.IsComplete);
        // The sticks are centred and R cuts the power; only then does the pad complete the level.
        Do("axis LVertical 0", "axis RVertical 0", "key R", "stay Pad", "run 1");
        Assert.True(GameManager.IsComplete);
        Assert.False(Get<RecordCtrl>("Drone").isRecord);
        Assert.False(LucusCtrl.IsDraw);
        Assert.Equal("完成任务，可以选择回放或进入下一关卡", StateOf("message"));
        Assert.True(Find("NextButton").activeSelf);
    }

    [Fact]
    public void ADiagonalKeyboardInputIsScaledToTheCircleOnBothAxes()
    {
        // In keyboard mode with both axes at 1, each is scaled to 1/√2 ≈ 0.707 so the diagonal has
        // length 1.
        Do("click UI SettingInpout 0", "axis WSVertical 1", "axis ADHorizontal 1", "axis UDVertical 1", "axis RLHorizontal 1", "run 1");
        var input = Get<InputCtrl>("Drone");
        Assert.Equal(0.707, input.key_vertical_intensity, 3);
        Assert.Equal(0.707, input.key_horizontal_intensity, 3);
        Assert.Equal(0.707, input.key_R_vertical_intensity, 3);
        Assert.Equal(0.707, input.key_R_horizontal_intensity, 3);
    }

    [Fact]
    public void EachInputTypeReadsItsOwnAxes()
    {
        var input = Get<InputCtrl>("Drone");
        // In the default input type both L axes give 0.707 with horizontal negated, RHorizontal is
        // negated, and WSVertical is not read.
        Do("axis LVertical 1", "axis LHorizontal 1", "axis RHorizontal -1", "axis WSVertical 0.5", "run 1");
        Assert.Equal(0.707, input.key_vertical_intensity, 3);
        Assert.Equal(-0.707, input.key_horizontal_intensity, 3);
        Assert.Equal(1, input.key_R_horizontal_intensity, 3);
        Do("click UI SettingInpout 0", "run 1");
        Assert.Equal(0.5, input.key_vertical_intensity, 3);
        Assert.Equal(0, input.key_horizontal_intensity);
        // In phone mode the stick's rim is 40, so a drag of 20 reads 0.5 and a drag of −40 reads
        // −1.
        Do("click UI SettingInpout 2", "click UI ShowPlaying", "run 1", "drag LeftStick 0 20", "drag RightStick -40 0", "run 1");
        Assert.Equal(0.5, input.key_vertical_intensity, 3);
        Assert.Equal(-1, input.key_R_horizontal_intensity, 3);
    }

    [Fact]
    public void TheTouchStickClampsAtItsRimAndReleaseZeroesIt()
    {
        // A drag to (300, 400), length 500, stops at the rim 40 out, pointing along (0.6, 0.8).
        Do("click UI SettingInpout 2", "click UI ShowPlaying", "run 1", "drag LeftStick 300 400");
        var stick = Get<RockerCtrl>("LeftStick");
        Assert.Equal(40, stick.content.anchoredPosition.magnitude, 3);
        Assert.Equal(1, stick.m_rocker_intensity, 3);
        Assert.Equal(0.6, stick.GetIntensityDir().x, 3);
        Do("release LeftStick");
        Assert.Equal(0, stick.GetIntensityDir().magnitude);
    }

    [Fact]
    public void FlightKeepsTheSticksMagnitude()
    {
        PowerOn();
        var rb = Get<Rigidbody>("Drone");
        // After 150 frames the speed settles at the stick value times 10, so 0.3 gives 3.
        Do("axis RVertical 0.3", "run 150");
        Assert.Equal(3, rb.velocity.z, 1);
        Do("axis RVertical 1", "run 150");
        Assert.Equal(10, rb.velocity.z, 1);
    }

    [Theory]
    [InlineData(0, "LVertical", 0, 0, 1)]
    [InlineData(1, "RHorizontal", -1, 0, 0)]
    [InlineData(2, "LVertical", 0, 1, 0)]
    public void EachLayoutFliesAlongTheAxisItsMappingNames(int layout, string axis, int x, int y, int z)
    {
        Do($"click UI SettingSS {layout}");
        PowerOn();
        Do($"axis {axis} 1", "run 100");
        Assert.True(Vector3.Distance(Get<Rigidbody>("Drone").velocity.normalized, new Vector3(x, y, z)) < 0.01f);
    }

    [Fact]
    public void TheYawStickTurnsAtRotateSpeedAndTheModelTiltsWithTheStick()
    {
        PowerOn();
        // A yaw of 29.4 over 49 frames is 0.6° a frame.
        Do("axis LHorizontal -1", "axis RVertical 1", "run 50");
        // The body takes the yaw in the next physics step, so 49 of the 50 frames show.
        Assert.Equal(29.4, Find("Drone").transform.eulerAngles.y, 1);
        Assert.Equal(3, Find("UAV").transform.eulerAngles.x, 1);
    }

    [Theory]
    [InlineData(0, 0.2)]
    [InlineData(1, 0.6)]
    public void HoverDriftPushesThreeTimesHarderInAttitudeMode(int mode, double speed)
    {
        FloatingCtrl.force = 10;
        Do($"click UI FlyMode {mode}");
        PowerOn();
        var rb = Get<Rigidbody>("Drone");
        rb.velocity = Vector3.zero;
        Do("run 1");
        Assert.Equal(speed, rb.velocity.magnitude, 3);
    }

    [Fact]
    public void AnObstacleCrashesTheDroneAndTheGroundAfterItExplodes()
    {
        var rb = Get<Rigidbody>("Drone");
        PowerOn();
        // At hover speed the ground does no harm; the wall crashes the drone and throws it back
        // faster than 90.
        Do("hit Ground");
        Assert.False(MoveCtrl.IsCollision);
        Do("hit Wall");
        Assert.True(MoveCtrl.IsCollision);
        Assert.True(rb.useGravity);
        Assert.True(rb.velocity.z < -90);
        var spin = Find("UAV").transform.rotation;
        Do("run 1");
        Assert.NotEqual(spin, Find("UAV").transform.rotation);
        Do("hit Ground");
        Assert.False(Find("UAV").activeSelf);
        Assert.True(Get<ParticleSystem>("Explosion").isPlaying);
    }

    [Fact]
    public void OnlyAHardLandingExplodes()
    {
        Do("run 10", "hit Ground");
        Assert.True(Find("UAV").activeSelf);
        Do("run 80", "hit Ground");
        Assert.False(Find("UAV").activeSelf);
        Assert.True(MoveCtrl.IsCollision);
    }

    [Fact]
    public void ALandingReplaysFromItsOldestSampleAndRewinds()
    {
        PowerOn();
        var record = Get<RecordCtrl>("Drone");
        // The drone flies 50 frames forward, powers off and lands; P then replays from the first
        // sample at z = 0.
        Do("axis RVertical 1", "run 50", "axis RVertical 0", "key R", "stay Pad", "key P");
        Assert.True(record.isPlaying);
        Assert.Equal(0, Position("Drone").z, 3);
        Do("run 10");
        Assert.True(Position("Drone").z > 0.1f);
        Do("key P");
        Assert.Equal(0, Position("Drone").z, 3);
        Do("run 60");
        Assert.False(record.isPlaying);
    }

    [Fact]
    public void AReplayAfterTheRingOfSamplesClosesStartsFromItsOldestSample()
    {
        PowerOn();
        var record = Get<RecordCtrl>("Drone");
        // 10000 idle frames fill the ring, so the oldest sample kept is from the hover at z = 0.
        Do("run 10000", "axis RVertical 1", "run 50", "axis RVertical 0", "key R", "stay Pad", "key P", "run 100");
        Assert.True(record.isPlaying);
        Assert.Equal(0, Position("Drone").z, 3);
    }

    [Fact]
    public void ACrashReplayWaitsForTheExplosionAndEndsInIt()
    {
        PowerOn();
        var record = Get<RecordCtrl>("Drone");
        // P during the explosion is ignored; after 260 more frames it starts the replay.
        Do("run 20", "hit Wall", "run 5", "hit Ground", "key P");
        Assert.False(record.isPlaying);
        Do("run 260", "key P");
        Assert.True(record.isPlaying);
        Assert.True(Find("UAV").activeSelf);
        Do("run 40");
        Assert.False(record.isPlaying);
        Assert.False(Find("UAV").activeSelf);
        Assert.True(Get<ParticleSystem>("Explosion").isPlaying);
    }
}
