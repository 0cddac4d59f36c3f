using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Assets.Scripts.PersistanceScripts
{
    public static class DataFilesManager
    {
        /// <summary>
        /// Saves any serializable object state into file.
        /// </summary>
        /// <typeparam name="TData">Any serialzable object type.</typeparam>
        /// <param name="filePath">The path of the file where to serilalize the object.</param>
        /// <param name="data">The data to write.</param>
        public static void SaveToFile<TData>(string filePath, TData data)
        {
            // FileMode.Create replaces any existing file at this path.
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
            {
                BinaryFormatter formater = new BinaryFormatter();
                formater.Serialize(fileStream, data);
                fileStream.Close();
            }
        }

        /// <summary>
        /// Loads an object state from file
        /// </summary>
        /// <typeparam name="TData">The type of the object to load into.</typeparam>
        /// <param name="filePath">The path of the file to load the data from.</param>
        /// <returns>Pre-existing data serialized in the file, or a default object in case file could not be read.</returns>
        public static TData LoadFromFile<TData>(string filePath)
        {
            // A missing file returns default(TData), which is null for reference types.
            if (!File.Exists(filePath))
            {
                return default(TData);
            }

            using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                TData profileData = default(TData);

                // A failed read never throws out of this method; it returns default(TData).
                // Corrupt data logs a warning, a truncated file returns silently, and anything
                // else, including a failed cast, is logged as an error. The specific catches must
                // stay above the general one.
                try
                {
                    profileData = (TData)binaryFormatter.Deserialize(fileStream);
                }
                catch (System.Runtime.Serialization.SerializationException exception)
                {
                    Debug.LogWarning(exception.Message);
                }
                catch (EndOfStreamException) { }
                catch (Exception exception)
                {
                    Debug.LogError(string.Format("Exception when reading file: {0}, exception: {1}", filePath, exception));
                }
                
                return profileData;
            }
        }
    }
}
