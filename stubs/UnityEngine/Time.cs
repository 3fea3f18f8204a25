// Stand-in for the Unity engine (UnityEngine): simulated time, advanced by Player.Frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup => (float)Engine.now;
    }
}
