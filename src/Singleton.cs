using UnityEngine;

/// <summary>
/// The scene's one T, found with FindObjectOfType and kept while it lives; once a scene change has
/// destroyed it, the new scene's T is found.
/// </summary>
public class Singleton<T> where T : Object
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (!instance)
            {
                instance = Object.FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
