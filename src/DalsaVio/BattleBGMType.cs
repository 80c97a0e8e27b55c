/*
 * Picks between normal battle music, value 0, and event battle music, value 1.
 */
namespace DalsaVio {
	internal enum BattleBGMType {
		Normal = 0,
		Event = 1
	}
} 
