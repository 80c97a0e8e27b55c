/*
 * Names battle-screen positions as keys 0 to 5; the enum itself holds no coordinates.
 */
namespace DalsaVio {
	public enum BattlePosType {
		RightSide = 0,
		LeftEnterPosUpper = 1,
		LeftEnterPosDownner = 2,
		FasterStopPosX = 3,
		SlowerStopPosX = 4,
		HitEffectPos1 = 5,
	}
} 
