/*
 * Base for components that exist once. The first instance to wake becomes Instance and is kept
 * across scene loads; a later copy destroys its own game object. A subclass may set Instance
 * itself before calling base.Awake.
 */
using UnityEngine;

namespace NORTEZA.Helpers
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance { get; protected set; }

        protected virtual void Awake()
        {
            if (Instance == null)
            {
                Instance = this as T;
            }

            if (Instance != this)
            {
                Destroy(gameObject);
                return;
            }

            DontDestroyOnLoad(gameObject);
        }
    }
}
