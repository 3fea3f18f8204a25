// Stand-in for PlayMaker: the FSM component; enabling it starts its Fsm, disabling it stops it.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    public PlayMakerFSM() { Fsm = new Fsm(this); }

    public Fsm Fsm { get; }

    public void SendEvent(string eventName) => Fsm.Event(eventName);

    void OnEnable() => Fsm.Start();

    void OnDisable() => Fsm.Stop();

    void Update() => Fsm.Update();
}
