/*
 * Builds small PlayMaker state machines in code, runs them with simulated frames, and checks what
 * single actions do to FSM variables, rigidbodies and the active state. Each test keeps a
 * reference to the FsmVector3 or Rigidbody it passes to an action and reads the action's effect
 * from it. Vector creates those variables, and AssertNear accepts vectors whose difference is
 * shorter than 0.001.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class PlayMakerActionTests : GameTest
{
    /// <summary>
    /// Builds the graph on an inactive object, then activates it so the FSM starts in its first
    /// state.
    /// </summary>
    static PlayMakerFSM Run(GameObject go, System.Action<Fsm> build)
    {
        go.SetActive(false);
        var fsm = go.AddComponent<PlayMakerFSM>();
        build(fsm.Fsm);
        go.SetActive(true);
        return fsm;
    }

    static FsmVector3 Vector(float x, float y, float z)
    {
        return new FsmVector3 { Value = new Vector3(x, y, z) };
    }

    static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.001f, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void Vector3NormalizeOnEnter()
    {
        var vector = Vector(3f, 0f, 4f);
        Run(new GameObject("fsm"), fsm => fsm.AddState("Normalize", new Vector3Normalize { vector3Variable = vector }));

        // Normalizing (3, 0, 4), whose length is 5, gives (0.6, 0, 0.8).
        AssertNear(new Vector3(0.6f, 0f, 0.8f), vector.Value);
    }

    [Fact]
    public void WaitFinishesAfterItsTimeThenVector3PerSecondScalesEachFrame()
    {
        var vector = Vector(60f, 0f, 0f);
        var fsm = Run(new GameObject("fsm"), f =>
        {
            f.AddState("Wait", new Wait { time = 0.5f });
            f.AddState("PerSecond", new Vector3PerSecond { vector3Variable = vector, everyFrame = true });
            f.AddTransition("Wait", "FINISHED", "PerSecond");
        });

        // The Wait state lasts 0.5 s: after one 0.25 s frame it is still active, and after the
        // second it finishes and moves to PerSecond.
        Player.Frame(0.25f);
        Assert.Equal("Wait", fsm.Fsm.ActiveStateName);
        Player.Frame(0.25f);
        Assert.Equal("PerSecond", fsm.Fsm.ActiveStateName);
        // PerSecond runs in that same frame and scales 60 by the 0.25 s frame time to 15; the next
        // frame scales again, 15 × 0.25 = 3.75.
        Assert.Equal(15f, vector.Value.x, 3);
        Player.Frame(0.25f);
        Assert.Equal(3.75f, vector.Value.x, 3);
    }

    [Fact]
    public void WaitSendsItsFinishEvent()
    {
        var fsm = Run(new GameObject("fsm"), f =>
        {
            // A named finish event replaces the default FINISHED, so only the "Go" transition
            // leads to Done.
            f.AddState("Wait", new Wait { time = 1f, finishEvent = new FsmEvent("Go") });
            f.AddState("Done");
            f.AddTransition("Wait", "Go", "Done");
        });

        // 0.9 s is short of the 1 s wait, and 0.2 s more passes it.
        Player.Run(0.9f);
        Assert.Equal("Wait", fsm.Fsm.ActiveStateName);
        Player.Run(0.2f);
        Assert.Equal("Done", fsm.Fsm.ActiveStateName);
    }

    [Fact]
    public void Vector3RotateTowardsTurnsAtItsSpeed()
    {
        var current = Vector(1f, 0f, 0f);
        Run(new GameObject("fsm"), fsm => fsm.AddState("Rotate", new Vector3RotateTowards
        {
            currentDirection = current, targetDirection = Vector(0f, 1f, 0f), rotateSpeed = 90f
        }));

        // At 90 degrees per second, two 0.25 s frames turn 45 degrees, from the x axis to (0.7071,
        // 0.7071, 0). A further second reaches the target and stops there rather than
        // overshooting.
        Player.Frame(0.25f);
        Player.Frame(0.25f);
        AssertNear(new Vector3(0.7071f, 0.7071f, 0f), current.Value);
        Player.Run(1f);
        AssertNear(new Vector3(0f, 1f, 0f), current.Value);
    }

    /// <summary>
    /// Makes a new object whose Rigidbody is put to sleep, so a test can see whether an action woke
    /// it.
    /// </summary>
    static Rigidbody SleepingBody(string name)
    {
        var body = new GameObject(name).AddComponent<Rigidbody>();
        body.Sleep();
        return body;
    }

    [Fact]
    public void WakeAllRigidBodiesWakesEveryBody()
    {
        var first = SleepingBody("first");
        var second = SleepingBody("second");
        // Entering the state wakes both bodies; with everyFrame set, a body put back to sleep is
        // woken again on the next frame.
        Run(new GameObject("fsm"), fsm => fsm.AddState("Wake", new WakeAllRigidBodies { everyFrame = true }));

        Assert.False(first.IsSleeping());
        Assert.False(second.IsSleeping());

        first.Sleep();
        Player.Frame();
        Assert.False(first.IsSleeping());
    }

    [Fact]
    public void WakeUpWakesTheOwnerOrTheGivenObject()
    {
        var owner = SleepingBody("owner");
        var other = SleepingBody("other");
        // An FsmOwnerDefault left at its default targets the FSM's own object, so only the owner
        // wakes; setting SpecifyGameObject targets the given object instead.
        Run(owner.gameObject, fsm => fsm.AddState("Wake", new WakeUp { gameObject = new FsmOwnerDefault() }));

        Assert.False(owner.IsSleeping());
        Assert.True(other.IsSleeping());

        var given = new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject };
        given.GameObject.Value = other.gameObject;
        Run(new GameObject("fsm"), fsm => fsm.AddState("Wake", new WakeUp { gameObject = given }));

        Assert.False(other.IsSleeping());
    }
}
