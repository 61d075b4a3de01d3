/*
 * Persists objects as BinaryFormatter files under Application.persistentDataPath. Save serializes
 * to memory and writes the whole file, and Load reads it back through a binder that accepts only
 * this assembly's types. The remaining helpers build the path by joining that directory and the
 * file name with a slash, and check for or delete the file.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;

public class DataSerialization
{

    public static void Save(string fileName, object obj)
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream stream = new MemoryStream();
        // A null object leaves the stream empty and writes a zero-byte file, which Load answers
        // with default(T).
        if(obj != null) {
            bf.Serialize(stream, obj);
        }
        File.WriteAllBytes(FilePath(fileName), stream.ToArray());
    }

    public static T Load<T>(string fileName)
    {
        // Both checks are needed, because Deserialize throws on a missing file or an empty stream
        // instead of returning.
        if (IsFileExists(fileName) && new FileInfo(FilePath(fileName)).Length > 0) {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new GameTypesBinder();
            using (FileStream file = File.Open(FilePath(fileName), FileMode.Open)) {
                return (T)bf.Deserialize(file);
            }
        }
        else {
            return default(T);
        }
    }

    public static void Delete(string fileName)
    {
        DeleteFile(fileName);
    }

    public static void DeleteFile(string fileName)
    {
        if (IsFileExists(fileName)) {
            File.Delete(FilePath(fileName));
        }
    }

    public static bool IsFileExists(string fileName)
    {
        return File.Exists(Application.persistentDataPath + "/" + fileName);
    }

    public static string FilePath(string fileName)
    {
        return Application.persistentDataPath + "/" + fileName;
    }

    private class GameTypesBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // assemblyName is ignored, and the type name is looked up only in the assembly holding
            // DataSerialization. Any name not found there raises SerializationException.
            Type type = typeof(DataSerialization).Assembly.GetType(typeName);
            if (type == null) {
                throw new SerializationException("Not a game type: " + typeName);
            }
            return type;
        }
    }
}
