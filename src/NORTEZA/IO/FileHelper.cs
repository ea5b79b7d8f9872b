/*
 * Saves and loads data objects as files named after them under Application.persistentDataPath.
 * DataContractSerializer keeps the fields of [Serializable] classes and runs their
 * [OnDeserializing] methods. Loading a name that has no file gives null.
 */
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;

namespace NORTEZA.IO
{
    public static class FileHelper
    {
        public static T LoadData<T>(string name) where T : class
        {
            string path = GetPath(name);

            if (!File.Exists(path))
            {
                return null;
            }

            using (FileStream stream = File.OpenRead(path))
            {
                return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
            }
        }

        public static void SaveData<T>(T data, string name)
        {
            Directory.CreateDirectory(Application.persistentDataPath);

            using (FileStream stream = File.Create(GetPath(name)))
            {
                new DataContractSerializer(typeof(T)).WriteObject(stream, data);
            }
        }

        private static string GetPath(string name)
        {
            return Path.Combine(Application.persistentDataPath, name + ".dat");
        }
    }
}
