using UnityEngine;

/// <summary>
/// A singleton that lives across scenes and is made from its prefab,
/// Resources/Prefabs/Singletons/&lt;type name&gt;, when it is first asked for and none is in a scene.
/// </summary>
public class SingletonPersistantPrefabedMonoBehaviour<T> : SingletonMonoBehaviour<T> where T : SingletonPersistantPrefabedMonoBehaviour<T>
{
    public new static T Instance
    {
        get
        {
            if (SingletonMonoBehaviour<T>.Instance == null)
            {
                T prefab = Resources.Load<T>("Prefabs/Singletons/" + typeof(T).Name);
                SingletonMonoBehaviour<T>.Instance = Instantiate(prefab);
            }
            return SingletonMonoBehaviour<T>.Instance;
        }
    }
}
