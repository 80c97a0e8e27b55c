/*
 * Plays the skill cut-in animations for the player, enemy and support units, and records each
 * skill name shown on ResultPanel2. startDirection counts how many sides have a skill, opens the
 * panel and runs the player side first. onEndSkillDirection decrements that count and either
 * starts the enemy cut-in or calls the stored callback. When BattleMasterMgr's skip flag is set,
 * the animations are bypassed, but names are still recorded and skills applied directly. Unit data
 * is looked up by the current deck index held in UserBattleMgr.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace DalsaVio
{
    public class SkillDirectionPanel : BattleGUIBase
    {

        /// <summary>
        /// Callback set by startDirection or playSupportSkillAnim, cleared right after it runs so
        /// it fires at most once per start.
        /// </summary>
        System.Action _animEndCallBack;
        /// <summary>
        /// Cut-ins still pending: 0, 1 or 2, set from the two skill flags.
        /// </summary>
        int _animCount;

        //技の表示オブジェクト
        [SerializeField]
        private Text _playerSkillImgText;
        [SerializeField]
        private Text _enemySkillImgText;

        //技背景
        [SerializeField]
        private Sprite[] _skillBackSprites;
        [SerializeField]
        private Image _playerSkillBack;
        [SerializeField]
        private Image _enemySkillBack;

        //属性
        private int _playerElement;
        private int _enemyElement;


        //キャラ画像
        [SerializeField]
        private Image _playerCharaRealImg;
        [SerializeField]
        private Image _playerCharaInvisibleImg;

        [SerializeField]
        private Image _enemyCharaRealImg;
        [SerializeField]
        private Image _enemyCharaInvisibleImg;


        //スキル演出開始.
        public void startDirection(bool isPlayerSkill, int PlayerElement,
            bool isEnemySkill, int EnemyElement, System.Action callBack = null)
        {
            //プレイヤー側、敵側ともにスキルがない場合
            _animCount = Convert.ToInt32(isPlayerSkill) + Convert.ToInt32(isEnemySkill);
            // Convert.ToInt32 maps true to 1, so two skills give 2 and one gives 1; with neither,
            // the callback runs at once and the panel is never opened.
            if (_animCount <= 0)
            {
                if (callBack != null)
                {
                    callBack();
                    callBack = null;
                }
                return;
            }
            // The elements are kept for the cut-in methods, which may run later from
            // onEndSkillDirection.
            _playerElement = PlayerElement;
            _enemyElement = EnemyElement;
            SingletonMonoBehaviour<BattleGUIMgr>.Instance.open<SkillDirectionPanel>();
            _animEndCallBack = callBack;
            // With a player skill the player cut-in goes first and the enemy one, if any, follows
            // from onEndSkillDirection; otherwise only the enemy side runs here.
            if (isPlayerSkill)
            {
                if(!SingletonMonoBehaviour<BattleMasterMgr>.Instance._isSkip)
                 onPlayerSkillAnimation();
                else
                {
                    // Even on skip the name is recorded so the result panel's list stays complete,
                    // and the skill is then applied without animation.
                    SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<ResultPanel2>().recordPlayerSkill(
                    SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList[SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum]._skill_name);
                    onPlayerSkillAnimationEnd();
                }

            }
            else
            {
                if (!SingletonMonoBehaviour<BattleMasterMgr>.Instance._isSkip)
                    onEnemySkillAnimation();
                else
                {
                    SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<ResultPanel2>().recordEnemySkill(
                    SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList[SingletonMonoBehaviour<UserBattleMgr>.Instance._battleEnemyDeckNum]._skill_name);
                    onEnemySkillAnimationEnd();
                }
            }
        }

        //プレイヤー
        public void onPlayerSkillAnimation()
        {
            SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_032);

            _playerCharaRealImg.sprite = SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList[
                SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum]._charaSprite;
            _playerCharaInvisibleImg.sprite = SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList[
                SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum]._charaSprite;
            // Element values are 1-based: element 1 picks the first background sprite, and 0 or a
            // value above the array length throws IndexOutOfRangeException.
            _playerSkillBack.sprite = _skillBackSprites[_playerElement - 1];
            _playerSkillImgText.text = SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList[
                SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum]._skill_name;

            SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<ResultPanel2>().recordPlayerSkill(
                SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList[
                SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum]._skill_name);
            // The method returns right after setting the trigger; only onEndSkillDirection
            // decrements _animCount.
            GetComponent<Animator>().SetTrigger("PlayerSkillInOut");
        }

        //プレイヤー演出おわる
        private void onPlayerSkillAnimationEnd()
        {
            //技演出
            if (SingletonMonoBehaviour<UserBattleMgr>.Instance._state == UserBattleState.SkillActivate)
            {
                // In the skill-activation state the skill is applied for the player side; in the
                // support-activation state the callback runs and the panel closes instead; in any
                // other state nothing happens.
                SingletonMonoBehaviour<BattleMasterMgr>.Instance.applyUnitSkill(true);
            }
            //支援演出
            else if (SingletonMonoBehaviour<UserBattleMgr>.Instance._state == UserBattleState.SupportActivate)
            {
                //技CBを渡して終了
                if (_animEndCallBack != null)
                {
                    // Cleared after running so that a later end call cannot fire it a second time.
                    _animEndCallBack();
                    _animEndCallBack = null;
                }
                SingletonMonoBehaviour<BattleGUIMgr>.Instance.close<SkillDirectionPanel>();
            }
        }

        //敵
        public void onEnemySkillAnimation()
        {
            SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_031);

            _enemyCharaRealImg.sprite = SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList[
                SingletonMonoBehaviour<UserBattleMgr>.Instance._battleEnemyDeckNum]._charaSprite;
            _enemyCharaInvisibleImg.sprite = SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList[
                SingletonMonoBehaviour<UserBattleMgr>.Instance._battleEnemyDeckNum]._charaSprite;
            _enemySkillBack.sprite = _skillBackSprites[_enemyElement - 1];
            _enemySkillImgText.text = SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList[
                SingletonMonoBehaviour<UserBattleMgr>.Instance._battleEnemyDeckNum]._skill_name;
            SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<ResultPanel2>().recordEnemySkill(
                SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList[
                SingletonMonoBehaviour<UserBattleMgr>.Instance._battleEnemyDeckNum]._skill_name);

            GetComponent<Animator>().SetTrigger("EnemySkillInOut");
        }

        //敵演出おわる
        private void onEnemySkillAnimationEnd()
        {
            //技演出
            SingletonMonoBehaviour<BattleMasterMgr>.Instance.applyUnitSkill(false);
        }


        //戦闘アニメーションが終了したとき.
        public void onEndSkillDirection()
        {
            // Each finished cut-in lowers the count: with both skills it goes from 2 to 1 after
            // the player cut-in, which starts the enemy side, then from 1 to 0, which runs the
            // callback.
            _animCount--;
            if (_animCount <= 0)
            {
                //技CBを渡して終了
                if (_animEndCallBack != null)
                {
                    _animEndCallBack();
                    _animEndCallBack = null;
                }
            }
            //まだ技アニメーションが残っている.
            else
            {
                // The remaining cut-in is the enemy one, because the player side is started first
                // whenever it is present.
                if (!SingletonMonoBehaviour<BattleMasterMgr>.Instance._isSkip)
                    onEnemySkillAnimation();
                else
                {
                    SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<ResultPanel2>().recordEnemySkill(
                SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList[SingletonMonoBehaviour<UserBattleMgr>.Instance._battleEnemyDeckNum]._skill_name);
                    onEnemySkillAnimationEnd();
                }

            }
        }

        //支援アニメーション.
        public void playSupportSkillAnim(int supportElement, System.Action callBack)
        {
            // On skip the callback runs at once without opening the panel, and callBack is invoked
            // with no null check, unlike in startDirection.
            if (SingletonMonoBehaviour<BattleMasterMgr>.Instance._isSkip)
            {
                SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<ResultPanel2>().recordSupportSkill(
                SingletonMonoBehaviour<BattleMasterMgr>.Instance._supportUnitSkill._skill_name);
                callBack();
            }
            else
            {
                SingletonMonoBehaviour<BattleGUIMgr>.Instance.open<SkillDirectionPanel>();
                _animEndCallBack = callBack;
                // The support cut-in reuses the player-side images and the player animation
                // trigger.
                _playerCharaRealImg.sprite = SingletonMonoBehaviour<BattleMasterMgr>.Instance._supportUnitSkill._charaSprite;
                _playerCharaInvisibleImg.sprite = SingletonMonoBehaviour<BattleMasterMgr>.Instance._supportUnitSkill._charaSprite;
                // supportElement is 1-based like the other element values.
                _playerSkillBack.sprite = _skillBackSprites[supportElement - 1];
                _playerSkillImgText.text = SingletonMonoBehaviour<BattleMasterMgr>.Instance._supportUnitSkill._skill_name;
                SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<ResultPanel2>().recordSupportSkill(
                SingletonMonoBehaviour<BattleMasterMgr>.Instance._supportUnitSkill._skill_name);

                GetComponent<Animator>().SetTrigger("PlayerSkillInOut");
            }
        }

    }
}
