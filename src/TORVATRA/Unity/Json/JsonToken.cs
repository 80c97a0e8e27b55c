/*
 * Lists the token kinds a JSON reader reports, with None at 0.
 */
namespace TORVATRA.Unity.Json {
    public enum JsonToken {
        None,

        ObjectStart,
        PropertyName,
        ObjectEnd,

        ArrayStart,
        ArrayEnd,

        Int,
        Long,
        Double,

        String,

        Boolean,
        Null
    }
}
