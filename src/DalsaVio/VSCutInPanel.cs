/*
 * Versus cut-in panel: set fills the leader portraits from the asset bundle manager's deck
 * collections and the backgrounds by element, setNames fills the names, and startAnim fires the
 * animation. The other methods pass steps on: displaySkipBtn shows the skip button on InfoPanel,
 * pressButton sends a tap trigger, and endAnim hands control to UserBattleMgr.backAnimStart.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DalsaVio
{
    public class VSCutInPanel : BattleGUIBase
    {

        public override void OnOpen()
        {
            base.OnOpen();

            // The Animator is fetched only here, so startAnim and pressButton need the panel to
            // have been opened first.
            _animator = GetComponent<Animator>();
        }

        //カットインを作成.
        public void set(int playerLeaderID, int playerLeaderElement, int enemyLeaderID, int enemyLeaderElement)
        {
            //スプライトのセット.
            _playerImage.sprite = SingletonMonoBehaviour<BattleAssetBundleMgr>.Instance._playerDeckCharaDic[playerLeaderID];
            // Element values are 1-based, so element 1 picks the first background sprite, and 0
            // throws IndexOutOfRangeException.
            _playerBGImage.sprite = _playerBGSprites[playerLeaderElement-1];

            _enemyImage.sprite = SingletonMonoBehaviour<BattleAssetBundleMgr>.Instance._enemyDeckCharaDic[enemyLeaderID];
            _enemyBGImage.sprite = _enemyBGSprites[enemyLeaderElement - 1];


        }

        //アニメーション開始.
        public void startAnim()
        {
            _animator.SetTrigger("VS_Start");
        }

        //SkipのButtonを表示
        public void displaySkipBtn()
        {
            SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<InfoPanel>().skipButtonActive(true);
        }

        //アニメーション終了
        public void endAnim()
        {
            // Hands control back to UserBattleMgr; this panel does nothing more itself once the
            // animation ends.
            SingletonMonoBehaviour<UserBattleMgr>.Instance.backAnimStart();
        }


        //ユーザー名をセット
        public void setNames(string playerName, string enemyName)
        {
            _playerNameText.text = playerName;
            _enemyNameText.text = enemyName;
        }

        //ボタンを押した時によばれる
        public void pressButton()
        { 
            _animator.SetTrigger("isTap");
        }

        [SerializeField]
        private Image _playerImage;
        [SerializeField]
        private Image _playerBGImage;

        [SerializeField]
        private Image _enemyImage;
        [SerializeField]
        private Image _enemyBGImage;

        [SerializeField]
        private Sprite[] _playerBGSprites;
        [SerializeField]
        private Sprite[] _enemyBGSprites;

        [SerializeField]
        private Text _playerNameText;
        [SerializeField]
        private Text _enemyNameText;

        private Animator _animator;
    }
}
