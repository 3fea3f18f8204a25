// Stand-in for Easy Save 2 (ES2): a file under Application.persistentDataPath holds one JSON object of tag -> value ("" when untagged); values are JSON of their public fields.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES2
{
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    // "file.txt?tag=name" -> the file's path and the tag (null when the identifier has none).
    static string PathOf(string identifier, out string tag)
    {
        tag = null;
        int q = identifier.IndexOf('?');
        if (q < 0) return Path.Combine(Application.persistentDataPath, identifier);
        foreach (string part in identifier.Substring(q + 1).Split('&'))
            if (part.StartsWith("tag=")) tag = part.Substring(4);
        return Path.Combine(Application.persistentDataPath, identifier.Substring(0, q));
    }

    static JsonObject Read(string path)
    {
        return File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsObject() : new JsonObject();
    }

    public static void Save<T>(T value, string identifier)
    {
        string path = PathOf(identifier, out string tag);
        JsonObject entries = Read(path);
        // System.Text.Json serializes the value from its public fields and properties, so a custom
        // class needs no ES2 type registration here. Easy Save 2 requires one for custom classes.
        entries[tag ?? ""] = JsonSerializer.SerializeToNode(value, options);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, entries.ToJsonString());
    }

    public static T Load<T>(string identifier)
    {
        string path = PathOf(identifier, out string tag);
        if (!Read(path).TryGetPropertyValue(tag ?? "", out JsonNode node))
            throw new IOException("ES2: no data for " + identifier);
        return node.Deserialize<T>(options);
    }

    public static List<T> LoadList<T>(string identifier)
    {
        return Load<List<T>>(identifier);
    }

    public static bool Exists(string identifier)
    {
        string path = PathOf(identifier, out string tag);
        return File.Exists(path) && Read(path).ContainsKey(tag ?? "");
    }

    public static void Delete(string identifier)
    {
        string path = PathOf(identifier, out string tag);
        if (!File.Exists(path)) return;
        if (tag != null)
        {
            JsonObject entries = Read(path);
            entries.Remove(tag);
            if (entries.Count > 0)
            {
                File.WriteAllText(path, entries.ToJsonString());
                return;
            }
        }
        File.Delete(path);
    }
}
