using UnityEngine;

namespace Assets.Scripts.Extensions
{
    /// <summary>
    /// Various custom extension methods for MonoBehaviour class.
    /// </summary>
    public static class MonoBehaviourExtensionMethods
    {
        /// <summary>
        /// Returns a Component of Type T. If a component is available on this MonoBehaviour instance already,
        /// that one is returned. Otherwise a component of said type is added to the game object and returned.
        /// </summary>
        /// <param name="behaviour">This behaviour's instance.</param>
        /// <returns>Previously existing or newly created component of type T associated with this MonoBehaviour.</returns>
        public static T GetOrAddComponent<T>(this MonoBehaviour behaviour) where T : Component
        {
            T result = behaviour.GetComponent<T>();
            // For MonoBehaviour receivers the compiler picks this overload over the Component one,
            // as the more specific type.
            if (result == null)
            {
                result = behaviour.gameObject.AddComponent<T>();
            }
            return result;
        }
    }
}
