/*
 * Fills the right-hand panel of the team-select screen with the selected team and the supporter.
 * SetModel has to be called before SetTeamData, which reads the selected team number and deck list
 * from the model. SetTeamData also keeps the left-screen deck object that onClickBattleStart and
 * EndAnimation call later. It installs a copy of the left or right animator controller. It then
 * writes thumbnails, the leader skill and the team's attack, defense and speed. OutAnimation sets
 * Animator parameters, and EndAnimation destroys this panel and asks the deck object to build a
 * new one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Torrenia.Fc.Test.Thumbnail;
using Torrenia.Fc.CardDeck;
using JsonFx.Json;

namespace Torrenia.Fc.UserBattle
{
    /// <summary>
    /// 対人戦に向かう、チーム選択時の右画面についての制御クラス
    /// </summary>
    public class BattleSelectDeck : MonoBehaviour
    {
        /// <summary> チームの名前テキスト </summary>
        [SerializeField]
        private UnityEngine.UI.Text _teamNameText;
        /// <summary> ステータスのテキスト </summary>
        [SerializeField]
        private UnityEngine.UI.Text _costText;
        /// <summary> 攻撃力のテキスト </summary>
        [SerializeField]
        private UnityEngine.UI.Text _attackNumText;
        /// <summary> 守備力のテキスト </summary>
        [SerializeField]
        private UnityEngine.UI.Text _defenseNumText;
        /// <summary> 速度のテキスト </summary>
        [SerializeField]
        private UnityEngine.UI.Text _speedNumText;
        /// <summary> コストのテキスト </summary>
        [SerializeField]
        private UnityEngine.UI.Text _costNumText;
        /// <summary> スキルネームのテキスト </summary>
        [SerializeField]
        private UnityEngine.UI.Text _skillName;
        /// <summary> スキル効果のテキスト </summary>
        [SerializeField]
        private UnityEngine.UI.Text _skillEffect;
        /// <summary> サムネイルリスト </summary>
        [SerializeField]
        private List<Test.Thumbnail.Thumbnail> _objThumbnailList;

        /// <summary> サポーターのサムネイル </summary>
        [SerializeField]
        private Test.Thumbnail.Thumbnail _objSupportThumbnail;
        /// <summary> サポーターのスキルテキスト </summary>
        [SerializeField]
        private Text _objSupportSkillText;
        /// <summary> サポーターのスキルネームテキスト </summary>
        [SerializeField]
        private Text _objSupportSkillNameText;

        /// <summary>
        /// Gets its controller replaced in SetTeamData with a copy of _leftAnimation or
        /// _rightAnimation.
        /// </summary>
        [SerializeField]
        private Animator _currentAnimator;
        [SerializeField]
        private RuntimeAnimatorController _leftAnimation;
        [SerializeField]
        private RuntimeAnimatorController _rightAnimation;

        /// <summary>現在指しているのデッキ番号</summary>
        private int _currentDeck = 0;

        /// <summary>UserBattleSelectDeckのコピー</summary>
        private UserBattleSelectDeck _cardDeck;

        /// <summary>
        /// Set through SetModel; SetTeamData reads the selected team number and deck list from it.
        /// </summary>
        private CardDeck.CardDeckModel _model;

        /// <summary> デッキのナンバー </summary>
        private string _teamNumber = "ABCDEFGHIJ";

        /// <summary>
        /// デッキの文字を取得する
        /// </summary>
        /// <param name="number">デッキの配列番号</param>
        /// <returns>変換された文字（例：0なら、Aが返却される）</returns>
        private string getNumberToString(int number)
        {
            // Returns one letter of _teamNumber by index. For example, 2 gives "C". A number
            // outside 0 to 9 makes Substring throw ArgumentOutOfRangeException.
            return _teamNumber.Substring(number, 1);
        }

        public void SetModel(CardDeck.CardDeckModel model)
        {
            _model = model;
        }

        /// <summary>
        /// チームの名前などを設定する
        /// </summary>
        /// <param name="cardDeck">左画面のデッキ情報</param>
        /// <param name="isLeft">左側のアニメーションを使うか</param>
        public void SetTeamData(UserBattleSelectDeck cardDeck, bool isLeft)
        {
            // With _nowSelectTeamNumber 0, the label reads "チームA".
            _teamNameText.text = "チーム" + getNumberToString(_model._nowSelectTeamNumber);
            _cardDeck = cardDeck;

            DeckListInfo info = _model.getDeckListInfo();

            if (isLeft) { 
                // Instantiate copies the controller asset, so this Animator gets its own instance
                // rather than sharing the asset.
                _currentAnimator.runtimeAnimatorController = Instantiate(_leftAnimation);
            } else {
                _currentAnimator.runtimeAnimatorController = Instantiate(_rightAnimation);
            }
            // The same selected number picks both the label letter and the deck entry.
            DeckInfo deck = info._getDeckInfoList[_model._nowSelectTeamNumber];
            UpdateSelectDeck(deck);
		}

        private void UpdateSelectDeck(DeckInfo info)
        {
            // Entry 0 is taken as the leader, and its card's LeaderSkillId decides the skill texts
            // below.
            ThumbnailBaseInfo leader = info._getInfoList[0]._ThumbnailBaseInfo;
            int i = 0;
            // i walks the deck's info list in step with the thumbnails, so the deck needs at least
            // as many entries as there are thumbnails.
            foreach (Test.Thumbnail.Thumbnail thumbnail in _objThumbnailList)
            {
                
                thumbnail.UpdateContents(info._getInfoList[i]._ThumbnailBaseInfo,false);
                thumbnail.OtherExpansionController.UpdateContentsCard(info._getInfoList[i]._ThumbnailBaseInfo._Card);
                thumbnail.OtherExpansionController.HideOtherthanLimitBreak();
                ++i; 
            }
            
            // When the skill master has no row for this id, fixed placeholder name and explanation
            // strings are shown instead.
            Dictionary<string, object> skillModel = CacheMasterDataManager.getSkillMasterByPrimaryKey(leader._Card._CardMaster.LeaderSkillId);
            
            if (skillModel != null)
            {
                
                _skillName.text = JsonObject.GetStringForKey(skillModel, DefsJsonKey.Skill.NAME);
                _skillEffect.text = JsonObject.GetStringForKey(skillModel, DefsJsonKey.Skill.EXPLANATION);
            }
            else
            {
                _skillName.text = DefsStr.Skill.NONE_SKILL_NAME;
                _skillEffect.text = DefsStr.Skill.NONE_SKILL_EXPLANATION;
            }
            
            // Attack, defense and speed come from values already computed on DeckInfo.
            _attackNumText.text = info._CalculationAttack.ToString();
            _defenseNumText.text = info._CalculationDefense.ToString();
            _speedNumText.text = info._CalculationSpeed.ToString();
        }

        /// <summary>
        /// バトル開始を押したときの動作
        /// </summary>
        public void onClickBattleStart()
        {
            // Relies on _cardDeck having been set by SetTeamData.
            _cardDeck.changeNextScene();
        }

        /// <summary>
        /// サポーターの情報を入れよう
        /// </summary>
        /// <param name="json"></param>
        public void SetSupportData(Dictionary<string, object> json)
        {
            ThumbnailBaseInfo info = new ThumbnailBaseInfo();
            // The supporter's card data comes from the sub-dictionary under USER_CARD_LIST in the
            // given JSON.
            info.setUserCardInformation(JsonObject.GetJsonDicForKey(json,DefsJsonKey.Thumbnail.USER_CARD_LIST));

            _objSupportThumbnail.UpdateContents(info,false);
            _objSupportThumbnail.OtherExpansionController.UpdateContentsCard(info._Card);
            _objSupportThumbnail.OtherExpansionController.HideOtherthanLimitBreak();

            // Uses the same lookup and placeholder fallback as the leader skill, written to the
            // supporter texts.
            Dictionary<string, object> skillModel = CacheMasterDataManager.getSkillMasterByPrimaryKey(info._Card._CardMaster.LeaderSkillId);
            
            if (skillModel != null)
            {
                _objSupportSkillNameText.text = JsonObject.GetStringForKey(skillModel, DefsJsonKey.Skill.NAME);
                _objSupportSkillText.text = JsonObject.GetStringForKey(skillModel, DefsJsonKey.Skill.EXPLANATION);
            }
            else
            {
                _objSupportSkillNameText.text = DefsStr.Skill.NONE_SKILL_NAME;
                _objSupportSkillText.text = DefsStr.Skill.NONE_SKILL_EXPLANATION;
            }

        }

        public void OutAnimation(bool isLeftFlag) {
            // The parameter names "IsLeft" and "Out" have to match those defined in the installed
            // controller.
            _currentAnimator.SetBool("IsLeft", isLeftFlag);
            _currentAnimator.SetBool("Out", true);
        }

        public bool isInAnimation() {
            AnimatorStateInfo animatorInfo =  _currentAnimator.GetCurrentAnimatorStateInfo(0);
            // True only while layer 0 is in a state named LeftCenterIn or RightCenterIn.
            if(animatorInfo.IsName("LeftCenterIn") || animatorInfo.IsName("RightCenterIn")) {
                return true;
            }
            return false;
        }

        public void EndAnimation() {
            // Unity destroys the object at the end of the frame, so the next line still runs. The
            // left-screen deck then builds a replacement panel.
            Destroy(this.gameObject);
            _cardDeck.CreateNewDeckView();
        }
       
    }

}
