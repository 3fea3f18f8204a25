// Stand-in for the maker's GarmeRen package: the Singleton base and CoolTimeButton.
using UnityEngine;

namespace GarmeRen
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null) instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }
    }

    public class CoolTimeButton : MonoBehaviour { }
}
