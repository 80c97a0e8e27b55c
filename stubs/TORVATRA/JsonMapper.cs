// Stands in for the missing core of the TORVATRA SDK's JSON mapper (TORVATRA.Unity.Json.JsonMapper):
// it is the served LitJson package's JsonMapper under the SDK's name.
namespace TORVATRA.Unity.Json
{
	public class JsonMapper : LitJson.JsonMapper { }
}
