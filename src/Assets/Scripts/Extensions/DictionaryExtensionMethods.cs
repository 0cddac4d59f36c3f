/*
 * Extension helpers that turn a dictionary into text and copy its keys or values into arrays, each
 * in the dictionary's enumeration order.
 */
using System.Collections.Generic;
using System.Text;

namespace Assets.Scripts.Extensions
{
    public static class DictionaryExtensionMethods
    {
        public static string ContentsToString<TKey, TValue>(this Dictionary<TKey, TValue> thisDictionary)
        {
            return ContentsToString<TKey, TValue>(thisDictionary, ", ");
        }

        public static string ContentsToString<TKey, TValue>(this Dictionary<TKey, TValue> thisDictionary, string delimiter)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (KeyValuePair<TKey, TValue> item in thisDictionary)
            {
                stringBuilder.Append(item.Key + ": " + item.Value + delimiter);
            }

            // Trims the delimiter left after the last pair: {a:1, b:2} builds "a: 1, b: 2, " and
            // ends as "a: 1, b: 2". An empty dictionary with a non-empty delimiter skips the trim
            // and returns an empty string.
            if (stringBuilder.Length >= delimiter.Length)
            {
                stringBuilder.Remove(stringBuilder.Length - delimiter.Length, delimiter.Length);
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Keys and values are gathered by separate enumerations, so index i of this array pairs
        /// with index i of GetValuesArray only while the dictionary is not changed between the two
        /// calls.
        /// </summary>
        public static TKey[] GetKeysArray<TKey, TValue>(this Dictionary<TKey, TValue> thisDictionary)
        {
            List<TKey> result = new List<TKey>();
            foreach (KeyValuePair<TKey, TValue> item in thisDictionary)
            {
                result.Add(item.Key);
            }

            return result.ToArray();
        }

        public static TValue[] GetValuesArray<TKey, TValue>(this Dictionary<TKey, TValue> thisDictionary)
        {
            List<TValue> result = new List<TValue>();
            foreach (KeyValuePair<TKey, TValue> item in thisDictionary)
            {
                result.Add(item.Value);
            }

            return result.ToArray();
        }
    }
}
