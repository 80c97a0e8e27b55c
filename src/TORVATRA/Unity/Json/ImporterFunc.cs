/*
 * Declares converters from an input value to an output, untyped or typed.
 */
using TORVATRA.Unity;

namespace TORVATRA.Unity.Json
{
    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson,TValue> (TJson input);
}
