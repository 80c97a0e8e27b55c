/*
 * Battle result panel that shows the character, background, dialogue line and name, and switches
 * the win, lose and draw objects with their effects. A button revealed later moves on to the next
 * scene. It also forwards player, support and enemy skill names to BattleInfo; SkillDirectionPanel
 * calls these record methods during the battle. OnOpen hides the button and asks BattleInfo to
 * refresh its display.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DalsaVio
{
    public class ResultPanel2 : BattleGUIBase
    {

        [SerializeField]
        private Image _charaImage;//キャラクター画像

        [SerializeField]
        private SpriteRenderer _backgroundImage;//画像の名前

        [SerializeField]
        private Text _talkText;//喋るテキスト

        [SerializeField]
        private Text _charaNameText;

        [SerializeField]
        private GameObject _winObj;//勝った時に出すオブジェクト

        [SerializeField]
        private GameObject _loseObj;//負けた時に出すオブジェクト

        [SerializeField]
        private GameObject _drawObj;//引き分けた時に出すオブジェクト

        [SerializeField]
        private Button _buttonObj;//次に進むことができるボタン

        [SerializeField]
        private GameObject _particleObject;//紙吹雪

        [SerializeField]
        private GameObject _loseEffectObj;//負けた時に出すオブジェクト

        [SerializeField]
        private BattleInfo _battleInfo;

        public override void OnOpen()
        {
            base.OnOpen();
            // The button stays hidden until enableButtonObj runs.
            this._buttonObj.gameObject.SetActive(false);

            _battleInfo.setBattleInfo();
        }

        //背景設定
        public void setBackgroundImage(Sprite sp)
        {
            _backgroundImage.sprite = sp;
        }

        //キャラクター画像設定
        public void setCharacterImage(Sprite sp)
        {
            _charaImage.sprite = sp;
        }

        //テキスト設定
        public void setTalkText(string str, string charaName)
        {
            _talkText.text = str;
            _charaNameText.text = charaName;
        }

        //勝ち負け
        public void setWinOrLose(bool isWin)
        {
            // Two-state variant: it leaves _drawObj and _loseEffectObj as they were, while
            // setWinorLoseorDraw sets all five objects.
            _winObj.SetActive(isWin);
            _loseObj.SetActive(!isWin);
            _particleObject.SetActive(isWin);
        }

        //勝ち負けと引き分け
        public void setWinorLoseorDraw(int result)
        {
            // Result codes are 0 lose, 1 win and 2 draw, and each case sets all five objects so
            // nothing from an earlier call stays visible. Any other value only logs an error and
            // changes nothing.
            switch(result)
            {
                case 0://負け
                    _winObj.SetActive(false);
                    _loseObj.SetActive(true);
                    _drawObj.SetActive(false);
                    _particleObject.SetActive(false);
                    _loseEffectObj.SetActive(true);
                    break;
                case 1://勝ち
                    _winObj.SetActive(true);
                    _loseObj.SetActive(false);
                    _drawObj.SetActive(false);
                    _particleObject.SetActive(true);
                    _loseEffectObj.SetActive(false);
                    break;
                case 2://引き分け
                    _winObj.SetActive(false);
                    _loseObj.SetActive(false);
                    _drawObj.SetActive(true);
                    _particleObject.SetActive(false);
                    _loseEffectObj.SetActive(false);
                    break;
                default:
                    Debug.LogError("判定ミス");
                    break;
            }
        }

        //ボタンを表示
        public void enableButtonObj()
        {
            this._buttonObj.gameObject.SetActive(true);
            this._buttonObj.interactable = true;
        }

        //ボタンを押した時によばれる
        public void pressButton()
        {
            // Turning interaction off first means a second tap cannot call changeNextScene again.
            this._buttonObj.interactable = false;
            SingletonMonoBehaviour<BattleMasterMgr>.Instance.changeNextScene();
        }

        //スキルと支援スキルの名前
        public void recordPlayerSkill(string skillName)
        {
            _battleInfo.addPlayerSkillNameList(skillName);
        }

        public void recordSupportSkill(string skillName)
        {
            _battleInfo.addSupportSkillNameList(skillName);
        }

        public void recordEnemySkill(string skillName)
        {
            _battleInfo.addEnemySkillNameList(skillName);
        }

        public void reRecodeSkill()
        {
            // Hands the reset to BattleInfo, which holds the names collected by the three record
            // methods above.
            _battleInfo.resetSkillNameList();
            return;
        }

    }
}
