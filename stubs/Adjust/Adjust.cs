// Stands in for the Adjust SDK (com.adjust.sdk, an analytics service): it accepts the calls and sends nothing.
using UnityEngine;

namespace com.adjust.sdk
{
	public enum AdjustEnvironment
	{
		Sandbox,
		Production
	}

	public class AdjustEvent
	{
		public string eventToken;
		public double? revenue;
		public string currency;

		public AdjustEvent(string eventToken)
		{
			this.eventToken = eventToken;
		}

		public void setRevenue(double amount, string currency)
		{
			this.revenue = amount;
			this.currency = currency;
		}
	}

	public class Adjust : MonoBehaviour
	{
		public AdjustEnvironment environment = AdjustEnvironment.Sandbox;

		// No analytics service is reachable here: the event is accepted and goes nowhere.
		public static void trackEvent(AdjustEvent adjustEvent)
		{
		}
	}
}
