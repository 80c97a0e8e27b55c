/*
 * Declares one contract for any JSON node, object or array alike, by extending the list,
 * dictionary and ordered-dictionary interfaces. The Is properties test the node's kind, the Get
 * and Set pairs read or replace its scalar value, and ToJson serializes it either to a string or
 * into a given writer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using LitJson;

namespace TORVATRA.Unity.Json {
    // Represents the base class for object and array wrappers
    // and defines the common features of both
    public interface IJsonWrapper : IList, ICollection, IDictionary,
            IEnumerable, IOrderedDictionary {
        bool IsArray { get; }
        bool IsBoolean { get; }
        bool IsDouble { get; }
        bool IsInt { get; }
        bool IsLong { get; }
        bool IsObject { get; }
        bool IsString { get; }

        bool GetBoolean ();
        double GetDouble ();
        int GetInt ();
        JsonType GetJsonType ();
        long GetLong ();
        string GetString ();

        void SetBoolean (bool val);
        void SetDouble (double val);
        void SetInt (int val);
        void SetJsonType (JsonType type);
        void SetLong (long val);
        void SetString (string val);

        string ToJson ();
        void ToJson (JsonWriter writer);
    }
}
