/*
 * Stores one help entry's name, set at construction and only readable afterward.
 */
namespace Torrenia.Fc.Help {
    /// <summary>
    /// 帮助文案（help data）
    /// </summary>
    public class HelpInfo {
        private string name;
        public HelpInfo(string name) {
            // A null name is kept and later returned unchanged.
            this.name = name;
        }
        public string Name {
            get {
                return name;
            }
        }
    }
}
