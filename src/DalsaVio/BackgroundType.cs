/*
 * Names three background times of day, numbered 0 to 2 in daily order.
 */
namespace DalsaVio {
	internal enum BackgroundType {
		Day = 0,
		Evening = 1,
		Night = 2,
	}
}
