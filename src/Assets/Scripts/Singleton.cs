using UnityEngine;

/// <summary>
/// Base of the managers: one object of the type in the scene
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// The scene's object of type T; one is made only where there is none
    /// </summary>
    public static T GetInstance()
    {
        T instance = FindObjectOfType<T>();
        if (instance == null)
        {
            instance = new GameObject(typeof(T).Name).AddComponent<T>();
        }
        return instance;
    }
}
