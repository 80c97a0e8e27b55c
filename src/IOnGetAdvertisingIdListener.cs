/// <summary>
/// Callback that receives the advertising id as a string.
/// </summary>
public interface IOnGetAdvertisingIdListener
{
	void OnGetAdvertisingId(string advertisingId);
}
