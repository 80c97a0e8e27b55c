/*
 * Shows the support character cut-in when the panel opens, and calls BattleMasterMgr.supportApply
 * through endCutIn when it ends. With skip set, the cut-in is bypassed and support is applied
 * straight away.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DalsaVio
{
    public class SupportPanel : BattleGUIBase
    {

        public override void OnOpen()
        {
            base.OnOpen();
            if(!SingletonMonoBehaviour<BattleMasterMgr>.Instance._isSkip)
            { 
            //初期化.
            _animator = GetComponent<Animator>();
            //支援キャラの設定.
            _supportCharaImg.sprite = SingletonMonoBehaviour<BattleMasterMgr>.Instance._supportUnitSkill._charaSprite;

            //背景テキストの設定.
                _supportBGImg.sprite = _supportBGSprites[(int)SingletonMonoBehaviour<BattleMasterMgr>.Instance._support_deck_data[0]._element - 1];
                // Both sprites come from the first support deck entry's element minus one, so
                // element 1 selects index 0 in each array.
                _supportTextImg.sprite = _supportTextSprites[(int)SingletonMonoBehaviour<BattleMasterMgr>.Instance._support_deck_data[0]._element - 1];

            _animator.SetTrigger("CutInStart");
            }
            else
            {
                // Skipping goes straight to endCutIn, so supportApply runs during OnOpen itself.
                endCutIn();
            }
        }

        //演出終了.
        public void endCutIn()
        {
            SingletonMonoBehaviour<BattleMasterMgr>.Instance.supportApply();
        }

        [SerializeField]
        private Image _supportCharaImg;

        [SerializeField]
        private Image _supportBGImg;
        [SerializeField]
        private Image _supportTextImg;

        [SerializeField]
        private Sprite[] _supportBGSprites;
        [SerializeField]
        private Sprite[] _supportTextSprites;

        /// <summary>
        /// Fetched on each open that is not skipped; it stays null if every open so far has been
        /// skipped.
        /// </summary>
        private Animator _animator;


    }
}
