/*
 * Exercises the effect, aim, radar, rocket, chase, animation, timer and singleton scripts: each
 * test builds objects with Make, runs the scene host for set spans and asserts positions, angles,
 * GUI draws or log lines. Expected numbers follow from the speeds, times and sizes the test sets
 * up, and Close lets vector results pass within a tolerance.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// A bare subclass, so the generic singleton base is tested on a type of its own.
/// </summary>
public class OneOnly : SingeltonBase<OneOnly> { }

public class EffectsTests : SceneTest
{
    [Fact]
    public void CameraShakeMovesAroundRestAndReturns()
    {
        GameObject cam = Make("cam");
        cam.transform.localPosition = new Vector3(1f, 2f, 3f);
        CameraShake shake = cam.AddComponent<CameraShake>();
        shake.shake = 0.5f;
        Host.Run(0.1f);
        Assert.NotEqual(new Vector3(1f, 2f, 3f), cam.transform.localPosition);
        // A shake of 0.5 keeps the camera within 0.7 of its rest point, and a further 0.6 s brings
        // it back exactly.
        Assert.True(Vector3.Distance(new Vector3(1f, 2f, 3f), cam.transform.localPosition) <= 0.7f);
        Host.Run(0.6f);
        Assert.Equal(new Vector3(1f, 2f, 3f), cam.transform.localPosition);
    }

    [Fact]
    public void MouseDragTurnsAim()
    {
        GameObject aim = Make("aim");
        aim.AddComponent<AimScript>();
        // Holding the button for one frame at (100, 100) makes the next frame see a drag of 30 px
        // right and 10 px down.
        Input.mousePosition = new Vector3(100f, 100f, 0f);
        Input.SetMouseButton(0, true);
        Host.Run(0.02f);
        Input.mousePosition = new Vector3(130f, 90f, 0f);
        Host.Run(0.02f);
        Assert.Equal(new Vector3(330f, 10f, 0f), aim.transform.eulerAngles, new Close(0.01f));
        Input.SetMouseButton(0, false);
        Host.Run(0.02f);
        Input.mousePosition = Vector3.zero;
        Host.Run(0.02f);
        Assert.Equal(new Vector3(330f, 10f, 0f), aim.transform.eulerAngles, new Close(0.01f));
    }

    [Fact]
    public void RadarDrawsItselfAndBlipsInRange()
    {
        Make("player").tag = "Player";
        Make("near").tag = Make("far").tag = "Enemy";
        // The enemy 500 away must give no blip, so two draws are expected: the radar texture, then
        // the near enemy's 5 by 5 blip, placed for a camera turned 90 degrees.
        GameObject.Find("near").transform.position = new Vector3(10f, 0f, 0f);
        GameObject.Find("far").transform.position = new Vector3(500f, 0f, 0f);
        Radar radar = Make("radar").AddComponent<Radar>();
        radar.radarCenterTag = "Player";
        radar.radarBlip1Active = true;
        radar.radarBlip1Tag = "Enemy";
        radar.PlayerCamera = Make("cam");
        radar.PlayerCamera.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        Host.Run(0.02f);
        Assert.Equal(2, GUI.drawn.Count);
        Assert.Equal((new Rect(320f, 320f, 160f, 160f), (object)radar.radarTexture), GUI.drawn[0]);
        Assert.Equal(new Rect(398.5f, 392.5f, 5f, 5f), GUI.drawn[1].rect);
    }

    [Fact]
    public void AimBoxTellsWhetherCubeIsInside()
    {
        MainCamera();
        GameObject cube = Make("cube");
        RectScript box = Make("box").AddComponent<RectScript>();
        (box.cubePos, box.width, box.height) = (cube, 100f, 100f);
        // The 100 by 100 box at (350, 190) holds the cube at the origin; once the cube is moved 30
        // along x it falls outside and the label changes.
        Host.Run(0.02f);
        Assert.Equal((new Rect(350f, 190f, 100f, 100f), (object)"Box In Rect"), Assert.Single(GUI.drawn));
        cube.transform.position = new Vector3(30f, 0f, 0f);
        Host.Run(0.02f);
        Assert.Equal("This is a title", Assert.Single(GUI.drawn).content);
    }

    [Fact]
    public void RocketsClimbThenFlyAtTargetOrStraight()
    {
        GameObject target = Make("target");
        target.transform.position = new Vector3(0f, 0f, 100f);
        ShipRocketScript ship = Make("ship").AddComponent<ShipRocketScript>();
        ship.movementSpeed = 10f;
        ship.fire(5, target.transform);
        // At speed 10 the first second climbs 10 units at 60 degrees: 10 × sin 60 ≈ 8.66 up and 10
        // × cos 60 = 5 along z. After the climb, each second closes 10 on the target.
        Host.Run(1f);
        Assert.Equal(new Vector3(0f, 8.66f, 5f), ship.transform.position, new Close(0.2f));
        Host.Run(2.2f);
        Vector3 climbed = ship.transform.position;
        Assert.Equal((target.transform.position - climbed).normalized, ship.transform.forward, new Close(0.01f));
        Host.Run(1f);
        Assert.Equal(10f, Vector3.Distance(climbed, target.transform.position) - Vector3.Distance(ship.transform.position, target.transform.position), 1);
        oldRocketScript old = Make("old").AddComponent<oldRocketScript>();
        (old.movementSpeed, old.transform.eulerAngles) = (10f, new Vector3(0f, 90f, 0f));
        // Turned 90 degrees about y, the old rocket flies straight along x, about 10 in one
        // second.
        old.fire(1);
        Host.Run(1f);
        Assert.Equal(new Vector3(10f, 0f, 0f), old.transform.position, new Close(0.3f));
    }

    [Fact]
    public void ChaserFollowsMovingTarget()
    {
        GameObject target = Make("target");
        target.transform.position = new Vector3(10f, 0f, 0f);
        GameObject chaser = Make("chaser");
        AI ai = chaser.AddComponent<AI>();
        (ai.target, ai.self) = (target.transform, chaser.AddComponent<NavMeshAgent>());
        // The chaser covers 3.5 units in the first second toward a target 10 away. The moved
        // target then lies 5 away, which two more seconds cover.
        Host.Run(1f);
        Assert.Equal(new Vector3(3.5f, 0f, 0f), chaser.transform.position, new Close(0.1f));
        target.transform.position = new Vector3(3.5f, 0f, 5f);
        Host.Run(2f);
        Assert.Equal(target.transform.position, chaser.transform.position);
    }

    [Fact]
    public void BlinkPulseSpinAndMoveAnimate()
    {
        GameObject blink = Make("blink"), pulse = Make("pulse"), spin = Make("spin"), move = Make("move");
        Host.Build(() =>
        {
            blink.AddComponent<Renderer>();
            blink.AddComponent<BlinkScript>().BlinkTime = 0.5f;
            pulse.AddComponent<ScaleAnimation>().limit = 0.2f;
            spin.AddComponent<Rotate>();
            AnimatedMoveToPosition m = move.AddComponent<AnimatedMoveToPosition>();
            (m.positionTarget, m.time, m.shouldResetOnDisable) = (new Vector3(5f, 0f, 0f), 0.5f, true);
        });
        float min = 1f, max = 1f;
        bool offAtHalf = false;
        // Sixty frames of 0.02 s make 1.2 s. Frame 29 ends at 0.6 s, when the blink is expected to
        // be off, and 120 degrees of spin over 1.2 s is 100 degrees per second.
        for (int i = 0; i < 60; i++)
        {
            Host.Run(0.02f);
            (min, max) = (Math.Min(min, pulse.transform.localScale.x), Math.Max(max, pulse.transform.localScale.x));
            if (i == 29) offAtHalf = !blink.renderer.enabled;
        }
        Assert.True(offAtHalf && blink.renderer.enabled);
        Assert.Equal(-0.1f, blink.transform.position.y);
        Assert.Equal((0.8f, 1.2f), (min, max));
        Assert.Equal(120f, spin.transform.eulerAngles.y, 1);
        Assert.Equal(new Vector3(5f, 0f, 0f), move.transform.localPosition);
        // shouldResetOnDisable makes deactivation return the mover to its start at once.
        move.SetActive(false);
        Assert.Equal(Vector3.zero, move.transform.localPosition);
    }

    [Fact]
    public void TimerGivesRoundedSeconds()
    {
        Timer timer = Make("timer").AddComponent<Timer>();
        Host.Run(0.02f);
        // Thread.Sleep waits in real time, so the timer reads the clock: about 0.7 s, logged
        // starting with 0. and returned rounded to 1.
        timer.startTime();
        Thread.Sleep(700);
        Assert.Equal(1f, timer.stopTime());
        Assert.True(Logged("Time-Elapsed::::0."));
    }

    [Fact]
    public void SingletonKeepsFirstDestroysSecondAndCreatesWhenNone()
    {
        OneOnly first = null;
        // read by another script before its Awake, it stays the one
        Host.Build(() => { first = Make("first").AddComponent<OneOnly>(); Assert.Same(first, OneOnly.Instance); });
        Assert.True(first);
        OneOnly second = Make("second").AddComponent<OneOnly>();
        // The second instance destroys its own object, which then compares as false.
        Assert.False(second.gameObject);
        Host.RegisterScene("next", () => { });
        Application.LoadLevel("next");
        // Loading another scene keeps the first instance; once it is destroyed, Instance creates a
        // new one flagged HideAndDontSave.
        Assert.Same(first, OneOnly.Instance);
        UnityEngine.Object.Destroy(first.gameObject);
        Assert.True(OneOnly.Instance && OneOnly.Instance != first);
        Assert.Equal(HideFlags.HideAndDontSave, OneOnly.Instance.gameObject.hideFlags);
    }

    class Close : System.Collections.Generic.IEqualityComparer<Vector3>
    {
        readonly float d;
        public Close(float d) { this.d = d; }
        public bool Equals(Vector3 a, Vector3 b) => Vector3.Distance(a, b) <= d;
        public int GetHashCode(Vector3 v) => 0;
    }
}
