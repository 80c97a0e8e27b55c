namespace TORVATRA.Unity
{
	/// <summary>
	/// Parameter builder for InspectionQuery REST API.
	/// </summary>
	public class InspectionQueryParameterBuilder : QueryParameterBuilder
	{
	}
}
