// Stand-in for UnityEngine.Resources: reads Resources/<path>.json beside the assembly with
// Newtonsoft. "$type" names the class; an art field (Sprite, skeleton, clip) is just its name.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            Converters = { new ObjectConverter() },
        });

        static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Read(Path.Combine(Folder, path + ".json"), typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Read(Path.Combine(Folder, path + ".json"), typeof(T)); }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Folder, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.json").OrderBy(f => f).Select(f => (T)Read(f, typeof(T))).ToArray();
        }

        static Object Read(string file, Type type)
        {
            if (!File.Exists(file)) return null;
            string text = File.ReadAllText(file);
            if (type == typeof(TextAsset))
                return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = text };
            using (JsonReader reader = new JsonTextReader(new StringReader(text)))
            {
                Object result = (Object)serializer.Deserialize(reader, type);
                result.name = Path.GetFileNameWithoutExtension(file);
                return result;
            }
        }

        class ObjectConverter : JsonConverter
        {
            public override bool CanWrite { get { return false; } }

            public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null) return null;
                if (reader.TokenType == JsonToken.String)
                {
                    // An art reference becomes a new empty object carrying only the name, so two
                    // fields naming the same art get distinct objects, while Unity would give both
                    // the one loaded asset.
                    Object art = (Object)Activator.CreateInstance(objectType);
                    art.name = (string)reader.Value;
                    return art;
                }
                JObject json = JObject.Load(reader);
                Type type = json["$type"] != null ? Type.GetType((string)json["$type"], true) : objectType;
                json.Remove("$type");
                object result = Activator.CreateInstance(type);
                serializer.Populate(json.CreateReader(), result);
                return result;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }
}
