/*
 * A generic base that gives each MonoBehaviour subclass T one shared instance, found in the scene
 * or, failing that, made on a new GameObject.
 */
namespace Common
{
    using UnityEngine;

    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T instance;
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        string instanceName = typeof(T).ToString();
                        GameObject instanceGO = new GameObject("Singleton of " + instanceName);
                        // AddComponent runs Awake at once on this new active object, so Awake
                        // assigns instance before the getter returns.
                        instanceGO.AddComponent<T>();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// The first Awake keeps its object; later copies leave instance unchanged.
        /// </summary>
        protected void Awake()
        {
            if (instance == null)
            {
                instance = this as T;
            }
        }
    }
}
