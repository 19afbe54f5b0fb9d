/*
 * Per-type singleton base for MonoBehaviours. Instance is found lazily in the scene, or created on
 * demand through CreateInstance.
 */
using UnityEngine;

public class MonoSingletone<T> : MonoBehaviour where T : MonoSingletone<T>
{
    private static T m_instance;

    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType<T>();
            }

            return m_instance;
        }

        private set
        {
            m_instance = value;
        }
    }

    /// <summary>
    /// Registers the first instance; a second one only logs a warning and stays alive. The getter
    /// may already have found this very object through FindObjectOfType, in which case nothing is
    /// logged.
    /// </summary>
    protected virtual void Awake()
    {
        if (Instance == null)
        {
            Instance = this as T;
        }
        else if (Instance != this)
        {
            Debug.LogWarningFormat("Singletone {0} alredy exist!", typeof(T).ToString());
        }
    }

    /// <summary>
    /// When no instance exists, creates a GameObject named after T that carries a new component.
    /// </summary>
    public static void CreateInstance()
    {
        if (Instance == null)
            Instance = new GameObject(typeof(T).ToString()).AddComponent<T>();
    }
}
