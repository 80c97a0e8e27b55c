/// <summary>
/// Interface for communication between Wallet View, Transaction Listing View and C#. Implement this interface in order to get callback.
/// </summary>
public interface IOnWallConversionListener
{
	/// <summary>
	/// Unity implement this function in order to get callback message from Android / iOS.
	/// </summary>
	/// <param name="message">Data sent from server</param>
	void OnWallConversion( string message );
}
