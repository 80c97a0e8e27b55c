/*
 * Numbers five JSON context states, from InArray at 0 to Value at 4.
 */
namespace TORVATRA.Unity.Json
{
    internal enum Condition
    {
        InArray = 0,
        InObject = 1,
        NotAProperty = 2,
        Property = 3,
        Value = 4
    }
}
