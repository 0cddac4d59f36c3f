using System;
using System.Collections.Generic;

namespace Assets.Scripts.Extensions
{
    /// <summary>
    /// Arrays are fixed in size, so the methods that add or remove return a new array.
    /// </summary>
    public static class ArrayExtensionMethods
    {
        public static T[] Add<T>(this T[] thisArray, T item)
        {
            return thisArray.Add(new[] { item });
        }

        public static T[] Add<T>(this T[] thisArray, T[] items)
        {
            T[] result = new T[thisArray.Length + items.Length];
            thisArray.CopyTo(result, 0);
            items.CopyTo(result, thisArray.Length);
            return result;
        }

        public static int IndexOf<T>(this T[] thisArray, T item)
        {
            return Array.IndexOf(thisArray, item);
        }

        public static T[] GetRange<T>(this T[] thisArray, int index, int count)
        {
            T[] result = new T[count];
            Array.Copy(thisArray, index, result, 0, count);
            return result;
        }

        /// <summary>
        /// Picks the elements at the given indexes, in the order of the indexes.
        /// </summary>
        public static T[] GetArrayByIndexes<T>(this T[] thisArray, int[] indexes)
        {
            T[] result = new T[indexes.Length];
            for (int i = 0; i < indexes.Length; i++)
            {
                result[i] = thisArray[indexes[i]];
            }
            return result;
        }

        /// <summary>
        /// Leaves out null elements, destroyed engine objects included.
        /// </summary>
        public static T[] RemoveNullElements<T>(this T[] thisArray) where T : class
        {
            return Array.FindAll(thisArray, item => item != null && !item.Equals(null));
        }

        public static string ContentsToString<T>(this T[] thisArray)
        {
            return ContentsToString(thisArray, ", ");
        }

        public static string ContentsToString<T>(this T[] thisArray, string delimiter)
        {
            return new List<T>(thisArray).ContentsToString(delimiter);
        }

        /// <summary>
        /// Safe way to retrieve first element of an array.
        /// </summary>
        public static T First<T>(this T[] thisArray)
        {
            if (thisArray == null || thisArray.Length == 0)
            {
                return default(T);
            }
            return thisArray[0];
        }
    }
}
