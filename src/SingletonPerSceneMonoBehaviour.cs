using System;
using UnityEngine;

/// <summary>
/// A singleton of one scene: the newest instance replaces the previous one and goes with its scene.
/// NewInstance is raised when the instance is set. SingletonMonoBehaviour keeps its instance across
/// scenes on top of this.
/// </summary>
public class SingletonPerSceneMonoBehaviour<T> : MonoBehaviour where T : SingletonPerSceneMonoBehaviour<T>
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
        _instance = (T)this;
        if (NewInstance != null)
        {
            NewInstance(_instance);
        }
    }
}
