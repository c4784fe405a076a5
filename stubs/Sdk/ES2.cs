// Stand-in for Easy Save 2 (ES2.Exists, Save<T>(T[]), LoadArray<T>): files in Application.persistentDataPath holding the array's type and items.
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    class Saved<T>
    {
        public string type;
        public T[] data;
    }

    static JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

    static string FullPath(string path)
    {
        return Path.Combine(Application.persistentDataPath, path);
    }

    public static bool Exists(string path)
    {
        return File.Exists(FullPath(path));
    }

    public static void Save<T>(T[] data, string path)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        var saved = new Saved<T> { type = typeof(T).FullName, data = data };
        // Writes JSON of the type name and items rather than Easy Save 2's own format, so files
        // written by one are not read by the other.
        File.WriteAllText(FullPath(path), JsonSerializer.Serialize(saved, Options));
    }

    public static T[] LoadArray<T>(string path)
    {
        var saved = JsonSerializer.Deserialize<Saved<T>>(File.ReadAllText(FullPath(path)), Options);
        if (saved == null || saved.data == null || saved.type != typeof(T).FullName)
        {
            throw new InvalidDataException("ES2: " + path + " does not hold an array of " + typeof(T).Name);
        }
        return saved.data;
    }
}
