/*
 * Declares a parameterless factory that returns an IJsonWrapper.
 */
namespace TORVATRA.Unity.Json
{
    public delegate IJsonWrapper WrapperFactory ();
}
