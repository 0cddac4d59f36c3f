/*
 * Unity helpers that fetch a component of type T from an object and add one when none is present,
 * or search an object's descendants for the first T. The three GetOrAddComponent overloads differ
 * only in the receiver they accept. Both GetComponentInAllChildren overloads pass the receiver's
 * transform to one recursive search.
 */
using UnityEngine;

namespace Assets.Scripts.Extensions
{
    public static class ComponentExtensionMethods
    {
        public static T GetOrAddComponent<T>(this Component component) where T : Component
        {
            T result = component.GetComponent<T>();
            // When GetComponent finds nothing, a new T is added to the same GameObject, so a later
            // call finds that component and does not add a second one.
            if (result == null && component.gameObject != null)
            {
                result = component.gameObject.AddComponent<T>();
            }
            return result;
        }

        public static T GetOrAddComponent<T>(this GameObject component) where T : Component
        {
            T result = component.GetComponent<T>();
            if (result == null && component.gameObject != null)
            {
                result = component.AddComponent<T>();
            }
            return result;
        }

        public static T GetOrAddComponent<T>(this Transform component) where T : Component
        {
            T result = component.GetComponent<T>();
            if (result == null && component.gameObject != null)
            {
                result = component.gameObject.AddComponent<T>();
            }
            return result;
        }

        public static T GetComponentInAllChildren<T>(this Component component) where T : Component
        {
            return GetComponentInAllChildrenOfTransform<T>(component.transform);
        }

        public static T GetComponentInAllChildren<T>(this GameObject component) where T : Component
        {
            return GetComponentInAllChildrenOfTransform<T>(component.transform);
        }

        /// <summary>
        /// Searches depth-first: a child is checked, then that child's whole subtree, before the
        /// next sibling. A match deep under the first child therefore wins over one directly on the
        /// second child. The starting transform's own components are never checked. Null comes back
        /// when no descendant has a T.
        /// </summary>
        private static T GetComponentInAllChildrenOfTransform<T>(Transform parentTransform) where T : Component
        {
            T result = null;
            foreach (Transform child in parentTransform)
            {
                result = child.GetComponent<T>();
                if (result != null)
                {
                    return result;
                }
                result = GetComponentInAllChildrenOfTransform<T>(child);
                if (result != null)
                {
                    return result;
                }
            }
            return result;
        }
    }
}
