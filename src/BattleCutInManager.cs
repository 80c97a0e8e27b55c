/*
 * Plays one of three cut-in animations on the attached Animator and lets a battle coroutine wait
 * for it to finish. playCutIn plays a sound effect, then fills the card sprite and a label on the
 * player or enemy side. It starts the Animator state named in the lookup table and yields until
 * layer 0 reaches the end of that state. Start must have run before playCutIn, since Start caches
 * the Animator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using JsonFx.Json;

[RequireComponent(typeof(Animator))]
public class BattleCutInManager : MonoBehaviour {
	public enum CutInAnimation {
        SUPPORT_CUTIN,
        PLAYER_SKILL_CUTIN,
        ENEMY_SKILL_CUTIN,
	}
    
    /// <summary>
    /// Maps each kind to its Animator state name; a kind without an entry would throw when looked
    /// up.
    /// </summary>
    private static readonly Dictionary<CutInAnimation, string> _animationPathList = new Dictionary<CutInAnimation, string>(){
        { CutInAnimation.SUPPORT_CUTIN, "Support_CutIn" },
        { CutInAnimation.PLAYER_SKILL_CUTIN, "Skill_CutIn_Player" },
        { CutInAnimation.ENEMY_SKILL_CUTIN, "Skill_CutIn_Enemy" },
    };
    
    [SerializeField]
    private Image _playerImage = null;
    [SerializeField]
    private Image _enemyImage = null;
    [SerializeField]
    private Text _playerText = null;
    [SerializeField]
    private Text _enemyText = null;

    private Animator _animator = null;

    private void Start(){
        _animator = gameObject.GetComponent<Animator>();
    }
    
    public IEnumerator playCutIn(CutInAnimation animationType, UserBattleAnimCardModel model){
        SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_047);
        // The support cut-in always uses the player-side image and text.
        if(animationType == CutInAnimation.SUPPORT_CUTIN){
            playSupportCutIn(model);
        } else {
            playSkillCutIn(animationType, model);
        }
        
        yield return StartCoroutine(waitAnimation());
    }
    
    private void playSkillCutIn(CutInAnimation animationType, UserBattleAnimCardModel model){
        // Looks up the skill row by the card's skill id; when there is no row, the no-skill name
        // is shown instead.
        Dictionary<string, object> skillData = CacheMasterDataManager.getSkillMasterByPrimaryKey(model._data.getId(CardStatusId.CardSkillId));

        if(animationType == CutInAnimation.PLAYER_SKILL_CUTIN){
            _playerImage.sprite = ResourceManager.getSprite(model._cardImagePath);
            if(skillData != null){
                _playerText.text = JsonObject.GetStringForKey(skillData, DefsJsonKey.Skill.NAME);
            } else {
                _playerText.text = DefsStr.Skill.NONE_SKILL_NAME;
            }
        } else {
            _enemyImage.sprite = ResourceManager.getSprite(model._cardImagePath);
            if(skillData != null){
                _enemyText.text = JsonObject.GetStringForKey(skillData, DefsJsonKey.Skill.NAME);
            } else {
                _enemyText.text = DefsStr.Skill.NONE_SKILL_NAME;
            }
        }

        _animator.Play(_animationPathList[animationType]);
    }
    
    private void playSupportCutIn(UserBattleAnimCardModel model){
        _playerImage.sprite = ResourceManager.getSprite(model._cardImagePath);
        // A fixed label; unlike skills, no master data is read.
        _playerText.text = "サポート参戦";
        
        _animator.Play(_animationPathList[CutInAnimation.SUPPORT_CUTIN]);
    }
    
    private IEnumerator waitAnimation(){
        // The do-while yields at least one frame before checking, because Play only takes effect
        // on the next Animator update and the state info would still describe the previous state.
        do{
            yield return null;
        } while(isPlayAnimation());
        yield return true;
    }
    
    private bool isPlayAnimation(){
        float time= _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
        // normalizedTime counts passes through the state: 0.5 is halfway and keeps waiting, and
        // 1.0 ends the wait even for a looping state.
        return (time < 1.0f ) ? true : false;
    }
}
