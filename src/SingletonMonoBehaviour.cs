using System;
using UnityEngine;

/// <summary>
/// A singleton that lives across scenes: the first instance is kept and survives scene loads, a
/// later one destroys its own game object. NewInstance is raised when the instance is set.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
    private static T _instance;

    public static event Action<T> NewInstance;

    public static bool IsInstantiated
    {
        get { return _instance != null; }
    }

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
        set { _instance = value; }
    }

    protected virtual void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = (T)this;
        DontDestroyOnLoad(gameObject);
        if (NewInstance != null)
        {
            NewInstance(_instance);
        }
    }

    public virtual void OnApplicationQuit()
    {
    }
}
