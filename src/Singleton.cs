/*
 * Gives the game's singletons a global-namespace base class that adds nothing to
 * GarmeRen.Singleton.
 */
using UnityEngine;

public class Singleton<T> : GarmeRen.Singleton<T> where T : MonoBehaviour
{
}
