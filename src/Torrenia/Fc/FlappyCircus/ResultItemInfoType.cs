/*
 * Picks a result item color, either Blue at 0 or Pink at 1.
 */
namespace Torrenia.Fc.FlappyCircus {
	public enum ResultItemInfoType {
		Blue = 0,
		Pink = 1
	}
}
