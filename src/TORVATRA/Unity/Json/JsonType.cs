/*
 * Lists the JSON value kinds a node can hold, with None at 0.
 */
namespace TORVATRA.Unity.Json {
    public enum JsonType {
        None,

        Object,
        Array,
        String,
        Int,

        Long,
        Double,
        Boolean
    }
}
