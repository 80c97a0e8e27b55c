// Stands in for the TORVATRA SDK's REST API model types (the portal's JSON entries), read and
// written by the JSON mapper by field name.
using System;
using System.Collections.Generic;

namespace TORVATRA.Unity
{
	public class Person
	{
		public string id;
		public string nickname;
		public string displayName;
		public string aboutMe;
		public DateTime? birthday;
		public Address addresses;
		public string profileUrl;
		public string thumbnailUrl;
		public string thumbnailUrlSmall;
		public string thumbnailUrlLarge;
		public string thumbnailUrlHuge;
		public string gender;
		public string age;
		public string bloodType;
		public bool? hasApp;
		public string userType;
	}

	public class Address
	{
		public string formatted;
	}

	public class Activity
	{
		public string title;
		public string url;
		public string mobileUrl;
		public string touchUrl;
	}

	public class Message
	{
		public string title;
		public string body;
		public List<string> recipients;
		public List<Url> urls;
	}

	public class Url
	{
		public string type;
		public string value;
	}

	public class Payment
	{
		public string paymentId;
		public string appId;
		public string userId;
		public int? status;
		public string callbackUrl;
		public string finishPageUrl;
		public string transactionUrl;
		public string message;
		public List<PaymentItem> paymentItems;
		public DateTime? orderedTime;
		public DateTime? executedTime;
	}

	public class PaymentItem
	{
		public string itemId;
		public string itemName;
		public int? unitPrice;
		public int? quantity;
		public string imageUrl;
		public string description;
	}

	public class Ignorelist
	{
		public string id;
		public string ignorelistId;
	}

	public class UserText
	{
		public string textId;
		public string appId;
		public string authorId;
		public string ownerId;
		public string data;
		public int? status;
		public DateTime? ctime;
		public DateTime? mtime;
	}

	public class Thumbnail
	{
		public enum Size { Small, Normal, Large, Huge }

		public string id;
		public string url;
	}

	public class MakeRequestResult
	{
		public int statusCode;
		public int rc;
		public string body;
	}
}
