using System;
using UnityEngine;

/// <summary>
/// A singleton that lives across scenes and is made from its prefab,
/// Resources/Prefabs/Singletons/&lt;type name&gt;, when it is first asked for and none is in a scene.
/// </summary>
public class SingletonPersistantPrefabedMonoBehaviour<T> : MonoBehaviour where T : SingletonPersistantPrefabedMonoBehaviour<T>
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
            if (_instance == null)
            {
                T prefab = Resources.Load<T>("Prefabs/Singletons/" + typeof(T).Name);
                _instance = Instantiate(prefab);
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
}
