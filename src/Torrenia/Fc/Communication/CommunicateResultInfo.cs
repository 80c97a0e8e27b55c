/*
 * Holds the outcome of one talk request: the talk chosen, the speaker, their words, the result
 * type and the communication level data.
 */
namespace Torrenia.Fc.Communication
{
	public class CommunicateResultInfo
	{
		public TalkType TalkType { get; set; }

		public string CharacterName { get; set; }

		public string Words { get; set; }

		public ResultType ResultType { get; set; }

		public CommunicationInfo CommunicationInfo { get; set; }	
	}
}
