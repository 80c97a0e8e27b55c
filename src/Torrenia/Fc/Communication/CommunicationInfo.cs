/*
 * Communication level and experience taken from one response, plus a flag for whether the level
 * rose since the previous response.
 */
namespace Torrenia.Fc.Communication
{
	public class CommunicationInfo
	{
		public int Level { get; set; }
		
		public int Exp { get; set; }
		
		public int BaseExp { get; set; }
		
		public int NextExp { get; set; }

        public bool IsLevelup { get; set; }	
    }
}
