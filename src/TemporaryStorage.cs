/*
 * Per-scene singleton exposing its Transform, cached on first access and then reused.
 */
using UnityEngine;

public class TemporaryStorage : SingletonPerSceneMonoBehaviour<TemporaryStorage>
{
    private Transform _transform = null;

    public Transform ThisTransform
    {
        get
        {
            if (_transform == null)
            {
                _transform = transform;
            }
            return _transform;
        }
    }
}
