/// <summary>
/// Callback receiving the result message of an offer-wall check.
/// </summary>
public interface IOnCheckOfferWallListener
{
	void OnCheckOfferWall(string message);
}
