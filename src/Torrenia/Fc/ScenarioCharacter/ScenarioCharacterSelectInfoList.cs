namespace Torrenia.Fc.ScenarioCharacter
{
    /// <summary>
    /// The characters of one row of the character picker.
    /// </summary>
    public class ScenarioCharacterSelectInfoList
    {
        private ScenarioCharacterInfo[] _infoList = new ScenarioCharacterInfo[0];

        public ScenarioCharacterInfo[] _getInfoList
        {
            get { return _infoList; }
        }

        public void setInfo(ScenarioCharacterInfo[] infoList)
        {
            _infoList = infoList;
        }
    }
}
