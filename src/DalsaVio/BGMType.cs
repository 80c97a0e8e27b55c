/*
 * Numbers background music tracks; the only one defined is Battle, with value 0.
 */
namespace DalsaVio {
	//==============================================================================
	/** BGM
	 */
	public enum BGMType {
		Battle = 0,
	}
}
