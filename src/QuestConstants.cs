/// <summary>
/// Values shared by the quest screens.
/// </summary>
public static class QuestConstants
{
	/// <summary>
	/// Stage status from the quest list (StageList.STATUS), as CreateStageNode shows it.
	/// </summary>
	public enum NewFlgType
	{
		NEW = 0,
		OPEN = 1,
		CLEAR = 2,
	}
}
