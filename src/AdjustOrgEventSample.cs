/*
 * Test script that sends a named Adjust event and attaches a yen revenue when a price is given.
 */
using UnityEngine;

public class AdjustOrgEventSample : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	// 価格：buy=金額 / その他=0
	void sendData (string value, int price) {
		var _event = new com.adjust.sdk.AdjustEvent (value);
		// A price of zero or less sends the event with no revenue, as the Japanese comment above
		// describes for non-purchase events.
		if (price > 0) {
			_event.setRevenue (price, "JPY");
		}
		com.adjust.sdk.Adjust.trackEvent (_event);
	}
}
