// Stand-in for PlayMaker: events, variables, owner choice and time.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class FsmEvent
    {
        public FsmEvent(string name) { Name = name; }

        public string Name { get; }
    }

    public class FsmFloat
    {
        public float Value { get; set; }

        public static implicit operator FsmFloat(float value) => new FsmFloat { Value = value };
    }

    public class FsmVector3
    {
        public Vector3 Value { get; set; }

        /// <summary>
        /// UseVariable is only a flag here and links to no named variable. In PlayMaker it means
        /// the value comes from an FSM variable.
        /// </summary>
        public bool UseVariable { get; set; }
    }

    public class FsmGameObject
    {
        public GameObject Value { get; set; }
    }

    public enum OwnerDefaultOption { UseOwner, SpecifyGameObject }

    public class FsmOwnerDefault
    {
        public OwnerDefaultOption OwnerOption { get; set; }

        public FsmGameObject GameObject { get; } = new FsmGameObject();
    }

    public static class FsmTime
    {
        public static float RealtimeSinceStartup => Time.realtimeSinceStartup;
    }
}
