/*
 * Mutable per-item UI state seeded from a CardInfo: lock, use and equipped copy its flags, while
 * selection and deletion start false.
 */
using UnityEngine;

namespace Torrenia.Fc.Card
{
    public class CardVariableData 
    {
        public bool     _keyLockFlg;
        public bool     _selectFlg;
        public bool     _isUse;
        public bool     _isDel;
        public bool     _equippedFlg;
        public CardVariableData (CardInfo info)
        {
            _keyLockFlg = info.getFlg(CardInfo.CardFlg.LockFlg);
            // Selection is not stored in CardInfo, so it always starts unset.
            _selectFlg  = false;
            _isUse      = info.getFlg(CardInfo.CardFlg.UseFlg);
            _isDel      = false;
            _equippedFlg= info.getFlg(CardInfo.CardFlg.EquippedFlg);
        }
    }
}
