/*
 * Outcome of one quest request: the menu chosen, spoken words, points and items dropped, level
 * data, and whether a talk was opened.
 */
namespace Torrenia.Fc.Communication
{
	public class TrainingResultInfo
	{
		public TrainingType TrainingType { get; set; }

		public bool CommunicateStart { get; set; }

		public DropItemInfo[] DropItems { get; set; }

		public string CharacterName { get; set; }

		public string Words { get; set; }

		public int AddCommunicationPoint { get; set; }

		public CommunicationInfo CommunicationInfo { get; set; }
	}
}
