/*
 * Grades communication results 1 to 4, each labeled with its own English name.
 */
using Extensions;

namespace Torrenia.Fc.Communication {
	public enum ResultType {
		[LabelAttribute("Normal"		, 0)] Normal	 = 1,
		[LabelAttribute("Success"		, 0)] Success	 = 2,
		[LabelAttribute("GreatSuccess"	, 0)] GreatSuccess  = 3,
		[LabelAttribute("Failured"	, 0)] Failured  = 4,
		
	
	}
}
