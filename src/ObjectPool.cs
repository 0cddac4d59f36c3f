/*
 * Reuses copies of one prefab: Start creates PoolSize inactive instances, and GetPooledObject
 * hands out the first one not active in the hierarchy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectPool : MonoBehaviour
{
    public GameObject ObjectToPool;
    public int PoolSize;
    public bool Expandable;

    public List<GameObject> PooledObjects;

    // Use this for initialization
    void Start()
    {

        PooledObjects = new List<GameObject>();
        for (int i = 0; i < PoolSize; i++)
        {
            var obj = Instantiate(ObjectToPool);
            obj.SetActive(false);
            PooledObjects.Add(obj);
        }
        
    }

    /// <summary>
    /// The object is returned inactive, so the caller activates it, and deactivating it makes it
    /// reusable. When all are active, an expandable pool adds a new copy; otherwise the result is
    /// null.
    /// </summary>
    public GameObject GetPooledObject() {
        for (int i = 0; i < PooledObjects.Count; i++)
        {
            if (!PooledObjects[i].activeInHierarchy)
            {
                Debug.Log("Object taken from pool");
                return PooledObjects[i];
            }
        }

        if (Expandable)
        {
            var obj = Instantiate(ObjectToPool);
            obj.SetActive(false);
            PooledObjects.Add(obj);
            return obj;

        }
        return null;
    }

}
