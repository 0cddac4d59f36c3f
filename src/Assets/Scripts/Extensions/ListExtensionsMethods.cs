/*
 * List helpers for text output, random picking, safe first and last access, and swapping two
 * items. Random picks use UnityEngine.Random.Range with an integer upper bound that is exclusive,
 * so indices fall in 0 to Count-1. GetRandomElements builds on GetRandomElement for its shuffle
 * path.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Assets.Scripts.Extensions
{
    public static class ListExtensionsMethods
    {
        public static string ContentsToString<T>(this List<T> thisList)
        {
            return ContentsToString<T>(thisList, ", ");
        }

        public static string ContentsToString<T>(this List<T> thisList, string delimiter)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (T item in thisList)
            {
                stringBuilder.Append(item + delimiter);
            }

            // Removes the trailing delimiter, so [1, 2, 3] gives "1, 2, 3". An empty list with a
            // non-empty delimiter returns "".
            if (stringBuilder.Length >= delimiter.Length)
            {
                stringBuilder.Remove(stringBuilder.Length - delimiter.Length, delimiter.Length);
            }

            return stringBuilder.ToString();
        }

        public static T GetRandomElement<T>(this List<T> thisList)
        {
            // An empty list returns default(T): null for references, 0 for numbers.
            if (thisList.Count <= 0)
            {
                return default(T);
            }

            return thisList[Random.Range(0, thisList.Count)];
        }

        public static List<T> GetRandomElements<T>(this List<T> thisList, int numberOfElements, bool exclusivePicksOnly = true)
        {
            // When distinct picks are asked for and there are not more items than requested, the
            // whole list is returned shuffled. Its length is then Count, not numberOfElements:
            // asking for 7 from 5 items yields all 5.
            if (exclusivePicksOnly && numberOfElements >= thisList.Count)
            {
                // Picks from a copy, so the caller's list keeps its elements.
                thisList = new List<T>(thisList);
                var shuffled = new List<T>(thisList.Count);
                while (thisList.Count > 0)
                {
                    var random = thisList.GetRandomElement();
                    shuffled.Add(random);
                    
                    // Remove drops the first equal item, so duplicates still each appear once per
                    // copy in the shuffle.
                    thisList.Remove(random);
                }
                return shuffled;
            }

            var result = new List<T>(numberOfElements);
            var pickedIndices = new int[numberOfElements];
            for (int j = 0; j < numberOfElements; j++)
            {
                // Slots start at -1 rather than 0, so index 0 is not treated as already picked
                // before it is drawn.
                pickedIndices[j] = -1;
            }

            for (int i = 0; i < numberOfElements; i++)
            {
                int randomIndex = Random.Range(0, thisList.Count);
                // Redraws until it gets an index that has not been used yet. This path only runs
                // with fewer picks than items, for example 2 of 5, so an unused index always
                // exists. With exclusivePicksOnly false, repeats are allowed.
                while (exclusivePicksOnly && pickedIndices.IndexOf(randomIndex) >= 0)
                {
                    randomIndex = Random.Range(0, thisList.Count);
                }

                pickedIndices[i] = randomIndex;
                result.Add(thisList[randomIndex]);
            }

            return result;
        }

        /// <summary>
        /// Safe way to retrieve first element of a list.
        /// </summary>
        public static T First<T>(this List<T> thisCollection)
        {
            // A null or empty list yields default(T), which callers cannot tell apart from a
            // stored default value.
            if (thisCollection == null || thisCollection.Count == 0)
            {
                return default(T);
            }
            return thisCollection[0];
        }

        /// <summary>
        /// Safe way to retrieve last element of a list.
        /// </summary>
        public static T Last<T>(this List<T> thisCollection)
        {
            if (thisCollection == null || thisCollection.Count == 0)
            {
                return default(T);
            }
            return thisCollection[thisCollection.Count - 1];
        }

        public static void Swap<T>(this List<T> thisList, int index1, int index2)
        {
            // A null list does nothing. Indices out of range throw from the list indexer, and
            // equal indices leave the list unchanged.
            if (thisList == null) return;

            T item = thisList[index1];
            thisList[index1] = thisList[index2];
            thisList[index2] = item;
        }
    }
}
