/*
 * Names communication actions; None is 0 and the rest number upward implicitly.
 */
namespace Torrenia.Fc.Communication {
    public enum ActionType
    {
        None = 0,
        UpdateInfo,
        Training,
        NormalCommunication,
        BonusCommunication,
        Talk,
        Result,
    }
}
