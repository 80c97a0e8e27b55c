/// <summary>
/// A reward request ends in success, no conversion, or error.
/// </summary>
public interface IOnGetIncentiveListener
{
	void OnGetIncentiveSuccess(string message);

	void OnGetIncentiveNoConversion(string message);

	void OnGetIncentiveError(string message);
}
