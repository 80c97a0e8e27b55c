/*
 * Confirmation window for retrying that adds before and after ticket counts, plus a touch blocker
 * that follows the window's active state.
 */
using UnityEngine;
using UnityEngine.UI;

using UniRx;

using Extensions;



namespace Torrenia.Fc.FlappyCircus
{
    public class RetryConfirmView : ConfirmWindow
    {
        [SerializeField]
        private Text fromTicket = null;

        [SerializeField]
        private Text toTicket = null;

        [SerializeField]
        private GameObject touchBlock = null;

        private void Awake()
        {
            this.gameObject.ObserveEveryValueChanged(x => x.activeInHierarchy).Subscribe(x => UnityUtility.SetActive(touchBlock, x)).AddTo(this);
        }

        public void SetTicketNum(int useNum, int haveNum)
        {
            fromTicket.text = $"{haveNum}枚";
            // Shows the count left after paying; with 3 owned and 1 used, it shows 3 and 2.
            toTicket.text = $"{haveNum - useNum}枚";
        }
    }  
}
