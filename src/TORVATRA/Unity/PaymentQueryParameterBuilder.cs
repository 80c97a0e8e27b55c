namespace TORVATRA.Unity
{
	/// <summary>
	/// Parameter builder for Payment REST API.
	/// </summary>
	public class PaymentQueryParameterBuilder : QueryParameterBuilder
	{
	}

}
