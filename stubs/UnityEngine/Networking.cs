// Stand-in for the Unity engine (UnityEngine.Networking): declared only, as the game just imports it.
namespace UnityEngine.Networking
{
    internal static class Declared { }
}
