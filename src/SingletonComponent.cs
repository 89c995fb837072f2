/*
 * Lazy singleton per type. The first read of Instance finds an existing T in the scene, or creates
 * a GameObject named after T and adds the component. The result is cached in a static field for
 * each closed type. A destroyed instance compares equal to null, so the next read looks it up
 * again.
 */
using UnityEngine;

public class SingletonComponent<T> : MonoBehaviour
where T : MonoBehaviour
{
    // Singleton Instant 생성
    private static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                T obj = FindObjectOfType(typeof(T)) as T;
                if (obj == null)
                {
                    GameObject newObj = new GameObject();
                    obj = newObj.AddComponent<T>();
                    newObj.name = typeof(T).Name;
                }
                _instance = obj;
            }

            return _instance;
        }
    }
}
