using UnityEngine;

/// <summary>
/// A singleton that lives across scenes: the first instance is kept and survives scene loads, a
/// later one destroys its own game object. NewInstance is raised when the instance is set.
/// </summary>
public class SingletonMonoBehaviour<T> : SingletonPerSceneMonoBehaviour<T> where T : SingletonMonoBehaviour<T>
{
    protected override void Awake()
    {
        if (IsInstantiated && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        base.Awake();
    }

    public virtual void OnApplicationQuit()
    {
    }
}
