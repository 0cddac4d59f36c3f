/*
 * Keeps one lazily created shared instance of T per closed generic type in a static field.
 * Instance builds it with T's parameterless constructor on first read. IsInstantiated and
 * ExistingInstance look at it without building anything. ClearInstance drops it, so the next
 * Instance read creates a fresh object.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Tools
{
    public class Singleton<T> where T : new()
    {
        public static bool IsInstantiated
        {
            get
            {
                return !object.ReferenceEquals(_instance, null);
            }
        }

        public static T ExistingInstance
        {
            get
            {
                // This getter never creates an object; when nothing is stored, it returns
                // default(T).
                if (object.ReferenceEquals(_instance, null))
                {
                    _instance = default(T);
                }
                return _instance;
            }
        }

        public static T Instance
        {
            get
            {
                if (object.ReferenceEquals(_instance, null))
                {
                    _instance = Activator.CreateInstance<T>();
                }
                return _instance;
            }
            // Lets derived classes store their own object in place of the lazily built one.
            protected set
            {
                _instance = value;
            }
        }

        public static void ClearInstance()
        {
            if (IsInstantiated)
            {
                _instance = default(T);
            }
        }

        private static T _instance;
    }
}
