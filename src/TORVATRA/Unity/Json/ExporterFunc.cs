/*
 * Declares callbacks that write an object, untyped or typed, to a JSON writer.
 */
using LitJson;
namespace TORVATRA.Unity.Json
{
    internal delegate void ExporterFunc (object obj, JsonWriter writer);
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
}
