/*
 * Lets any Unity Object spawn a copy of another at a given pose; the receiver is ignored.
 */
using UnityEngine;

namespace Assets.Scripts.Extensions
{
    public static class ObjectExentionMethods
    {
        public static T Instantiate<T>(this Object thisObject, T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Object.Instantiate(original, position, rotation);
        }
    }
}
