// Stand-in for the Parse SDK (ParseObject, ParseQuery, ParseException): a small working replacement that keeps objects in a JSON file named by PARSE_STORE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using UnityEngine;

namespace Parse
{
    public class ParseException : Exception
    {
        public int Code { get; private set; }

        public ParseException(int code, string message) : base(message)
        {
            Code = code;
        }
    }

    public class ParseObject
    {
        static object Gate = new object();
        JsonObject fields = new JsonObject();

        public string ClassName { get; private set; }
        public string ObjectId { get; private set; }
        public DateTime? UpdatedAt { get; private set; }

        public ParseObject(string className)
        {
            ClassName = className;
        }

        public object this[string key]
        {
            // Values read back have passed through JSON, even right after a set. Numbers come back
            // as long or double, a DateTime comes back as its string, arrays come back as
            // List<object>, and nested objects come back as null, where Parse gives back DateTime
            // values and dictionaries.
            get { return Plain(Field(key).Deserialize<JsonElement>()); }
            set { fields[key] = JsonSerializer.SerializeToNode(value); }
        }

        public T Get<T>(string key)
        {
            return Field(key).Deserialize<T>();
        }

        JsonNode Field(string key)
        {
            JsonNode node;
            if (!fields.TryGetPropertyValue(key, out node))
            {
                throw new KeyNotFoundException("Key " + key + " not found in " + ClassName);
            }
            return node;
        }

        static object Plain(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
                case JsonValueKind.Array: return e.EnumerateArray().Select(Plain).ToList();
                default: return null;
            }
        }

        public static ParseQuery<ParseObject> GetQuery(string className)
        {
            return new ParseQuery<ParseObject>(className, new List<KeyValuePair<string, JsonNode>>(), null);
        }

        /// <summary>
        /// Each save or delete reads and rewrites the whole store file under one process-wide lock,
        /// instead of sending the object to a Parse server.
        /// </summary>
        public Task SaveAsync()
        {
            return Task.Run(() =>
            {
                lock (Gate)
                {
                    JsonArray store = Load();
                    JsonObject record = store.OfType<JsonObject>().FirstOrDefault(r => ObjectId != null && (string)r["objectId"] == ObjectId);
                    if (record == null)
                    {
                        ObjectId = Guid.NewGuid().ToString("N").Substring(0, 10);
                        record = new JsonObject { ["className"] = ClassName, ["objectId"] = ObjectId };
                        store.Add(record);
                    }
                    UpdatedAt = DateTime.UtcNow;
                    record["updatedAt"] = UpdatedAt.Value.ToString("o");
                    record["fields"] = fields.DeepClone();
                    Write(store);
                    Debug.Log("[Parse] saved " + ClassName + " " + ObjectId);
                }
            });
        }

        public Task DeleteAsync()
        {
            return Task.Run(() =>
            {
                lock (Gate)
                {
                    JsonArray store = Load();
                    JsonNode record = store.FirstOrDefault(r => ObjectId != null && (string)r["objectId"] == ObjectId);
                    if (record == null)
                    {
                        throw new ParseException(101, "Object not found.");
                    }
                    store.Remove(record);
                    Write(store);
                    Debug.Log("[Parse] deleted " + ClassName + " " + ObjectId);
                }
            });
        }

        internal static List<ParseObject> Find(string className, List<KeyValuePair<string, JsonNode>> where, string orderDesc)
        {
            lock (Gate)
            {
                IEnumerable<JsonObject> found = Load().OfType<JsonObject>().Where(r => (string)r["className"] == className
                    && where.All(w => JsonNode.DeepEquals(Lookup(r, w.Key), w.Value)));
                if (orderDesc != null)
                {
                    found = found.OrderByDescending(r => Lookup(r, orderDesc), Comparer<JsonNode>.Create(Compare));
                }
                return found.Select(r => new ParseObject(className)
                {
                    ObjectId = (string)r["objectId"],
                    UpdatedAt = DateTime.Parse((string)r["updatedAt"], null, System.Globalization.DateTimeStyles.RoundtripKind),
                    fields = r["fields"].DeepClone().AsObject()
                }).ToList();
            }
        }

        /// <summary>
        /// Only objectId and updatedAt are read from the record itself, so any other key, createdAt
        /// included, is looked up among the fields; the stub never stamps a creation time, so Parse
        /// queries or sorts on createdAt find nothing here.
        /// </summary>
        static JsonNode Lookup(JsonObject record, string key)
        {
            return key == "objectId" || key == "updatedAt" ? record[key] : record["fields"][key];
        }

        static int Compare(JsonNode a, JsonNode b)
        {
            double x, y;
            if (a is JsonValue && b is JsonValue && a.AsValue().TryGetValue(out x) && b.AsValue().TryGetValue(out y))
            {
                return x.CompareTo(y);
            }
            return string.CompareOrdinal(a == null ? null : a.ToJsonString(), b == null ? null : b.ToJsonString());
        }

        static string StorePath()
        {
            string path = Environment.GetEnvironmentVariable("PARSE_STORE");
            return string.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "parse-store.json") : path;
        }

        static JsonArray Load()
        {
            return File.Exists(StorePath()) ? JsonNode.Parse(File.ReadAllText(StorePath())).AsArray() : new JsonArray();
        }

        static void Write(JsonArray store)
        {
            File.WriteAllText(StorePath(), store.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    public class ParseQuery<T> where T : ParseObject
    {
        readonly string className;
        readonly List<KeyValuePair<string, JsonNode>> where;
        readonly string orderDesc;

        internal ParseQuery(string className, List<KeyValuePair<string, JsonNode>> where, string orderDesc)
        {
            this.className = className;
            this.where = where;
            this.orderDesc = orderDesc;
        }

        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            var more = new List<KeyValuePair<string, JsonNode>>(where);
            more.Add(new KeyValuePair<string, JsonNode>(key, JsonSerializer.SerializeToNode(value)));
            return new ParseQuery<T>(className, more, orderDesc);
        }

        public ParseQuery<T> OrderByDescending(string key)
        {
            return new ParseQuery<T>(className, where, key);
        }

        public Task<T> FirstAsync()
        {
            return Task.Run(() =>
            {
                T first = Find();
                if (first == null)
                {
                    throw new ParseException(101, "No results matched the query.");
                }
                return first;
            });
        }

        public Task<T> FirstOrDefaultAsync()
        {
            return Task.Run(() => Find());
        }

        T Find()
        {
            return (T)ParseObject.Find(className, where, orderDesc).FirstOrDefault();
        }
    }
}
