/*
 * Names talk kinds; None is 0, and Talk, Manual and ManualSet follow as 1 to 3.
 */
namespace Torrenia.Fc.Communication {
    public enum TalkType
    {
        //コミュニケーション不完全
        None = 0,
        Talk,
        Manual,
        ManualSet,
    }
}
