/*
 * Drives the tactic-choice panel. startBehaviorSelection is a coroutine that resets the panel,
 * opens it through the Animator, works out both success rates from the two cards' elements,
 * animates them onto the buttons, and then waits until a tactic button clears _isWait. The button
 * handlers only set the shared fields _isDogfight, _isSupport and _isWait, and they are ignored
 * while successRateAnimation holds _isAnimation. The chosen tactic's rate, plus the bonus when
 * support is on, is rolled against a random number and written back to the model before the panel
 * closes. skipBehaviorSelection makes the same kind of roll without any UI and without support.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class BehaviorSelectionManager : MonoBehaviour {
	/// <summary>
	/// Flat bonus added to the dogfight rate when support is on, both in the value shown on the
	/// button and in the final roll; for example, 45 becomes 55.
	/// </summary>
	int _addSuccessRateSupportDogfight = 10;
	int _addSuccessRateSupportBuoyTouch = 10;
	[SerializeField] Button _selectDogfightButton;
	[SerializeField] List<Image> _selectDogfightPointList;
	[SerializeField] Button _selectBuoyTouchButton;
	[SerializeField] List<Image> _selectBuoyTouchPointList;
	[SerializeField] Button _supportButton;
	[SerializeField] Image _supportButtonCheck;
	[SerializeField] Text _supportCountText;
	[SerializeField] BehaviorSelectionButtonAnimation _selectDogfightButtonAnim;
	[SerializeField] BehaviorSelectionButtonAnimation _selectBuoyTouchButtonAnim;
	/// <summary>
	/// _isWait keeps startBehaviorSelection in its polling loop until a tactic button sets it to
	/// false; _isAnimation makes all three button handlers return early while the rates are
	/// animating.
	/// </summary>
	bool _isWait;
	bool _isSupport;
	bool _isAnimation;
	/// <summary>
	/// Holds the chosen StrategyType rather than a bool; the tactic buttons set it, and it is
	/// copied into the model once the wait ends.
	/// </summary>
	UserBattleFlyingCircusModel.StrategyType _isDogfight;
	Animator _animator;
	int _supportCount;
	int _successRateDogfight;
	int _successRateBuoyTouch;

	/// <summary>
	/// Listeners are added only once, here, while startBehaviorSelection may run every round and
	/// reuse the same handlers.
	/// </summary>
	void Start (){
		_selectDogfightButton.onClick.AddListener(selectDogfight);
		_selectBuoyTouchButton.onClick.AddListener(selectBuoyTouch);
		_supportButton.onClick.AddListener(selectSupport);
		SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_045);
	}

	public IEnumerator startBehaviorSelection(UserBattleFlyingCircusModel model, int supportCount){
		_isWait = true;
		_isSupport = false;
		_supportButtonCheck.enabled = _isSupport;
		_animator = GetComponent<Animator>();
		_supportCount = supportCount;
		// Shows the remaining support uses passed in by the caller; this class never changes the
		// count.
		_supportCountText.text = "あと" + _supportCount.ToString() + "回";
		setAssumedPoint(model);
		Sprite[] spriteList = Resources.LoadAll<Sprite>("UserBattleAnim/UserBattleAnimBattleAtlas");
		// With no support uses left, the button component is disabled and given the gray sprite,
		// so support cannot be turned on.
		if(_supportCount > 0){
			_supportButton.image.sprite = System.Array.Find(spriteList, sprite => sprite.name.Equals("btn_supporter"));
		}else{
			_supportButton.enabled = false;
			_supportButton.image.sprite = System.Array.Find(spriteList, sprite => sprite.name.Equals("btn_supporter_gray"));
		}

		gameObject.SetActive(true);
		// A transition time of zero jumps straight to the open state; waitAnimation then holds
		// until that state's normalized time reaches 1.
		_animator.CrossFade("BehaviorSelectionAnim_open", 0);
		yield return StartCoroutine(waitAnimation());
		CardData playerCard = model._playerModel._data;
		CardElement.Element playerElement = CardElement.getElementType(playerCard.getStatus(CardStatus.Element));
		CardElement.Element enemyElement = CardElement.getElementType(model._enemyModel._data.getStatus(CardStatus.Element));
		// The rates are computed only after the open animation, from the player and enemy
		// elements, and kept in fields so that the support toggle can animate them again later.
		_successRateDogfight = model._calculation.getStrategyValue(UserBattleFlyingCircusModel.StrategyType.DOGFIGHT, playerElement, enemyElement);
		_successRateBuoyTouch = model._calculation.getStrategyValue(UserBattleFlyingCircusModel.StrategyType.BUOY_TOUCH, playerElement, enemyElement);
		yield return StartCoroutine(successRateAnimation());
		// Polls once per frame until selectDogfight or selectBuoyTouch clears _isWait; the support
		// button alone never ends the wait.
		while (_isWait){
			yield return true;
		}
		model._isDogFight = _isDogfight;
		int successRate = 0;
		if (_isSupport) {
			successRate = (model._isDogFight == UserBattleFlyingCircusModel.StrategyType.DOGFIGHT)?_successRateDogfight+_addSuccessRateSupportDogfight:_successRateBuoyTouch+_addSuccessRateSupportBuoyTouch;
		} else {
			successRate = (model._isDogFight == UserBattleFlyingCircusModel.StrategyType.DOGFIGHT)?_successRateDogfight:_successRateBuoyTouch;
		}
		// Random.Range with int arguments excludes the upper bound, so the roll is 1 to 99 and
		// succeeds when the rate is at least the roll; for example, a rate of 60 succeeds on rolls
		// 1 to 60, and a rate of 99 or more always succeeds.
		model._isSuccess = (successRate < Random.Range(1,100))?false:true;
		model._isSupport = _isSupport;
		_animator.CrossFade("BehaviorSelectionAnim_closes", 0);
		yield return StartCoroutine(waitAnimation());
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Skip行動選択
	/// </summary>
	/// <param name="model">モデル</param>
	public static void skipBehaviorSelection(UserBattleFlyingCircusModel model){
		// Picks the tactic with the higher rate. On a tie, BUOY_TOUCH is chosen when
		// isComparisonSpeedPlayer returns true, and DOGFIGHT otherwise.
		UserBattleFlyingCircusModel.StrategyType isDogfight = UserBattleFlyingCircusModel.StrategyType.DOGFIGHT;
		CardData playerCard = model._playerModel._data;
		CardElement.Element playerElement = CardElement.getElementType(playerCard.getStatus(CardStatus.Element));
		CardElement.Element enemyElement = CardElement.getElementType(model._enemyModel._data.getStatus(CardStatus.Element));
		int successRateDogfight = model._calculation.getStrategyValue(UserBattleFlyingCircusModel.StrategyType.DOGFIGHT, playerElement, enemyElement);
		int successRateBuoyTouch = model._calculation.getStrategyValue(UserBattleFlyingCircusModel.StrategyType.BUOY_TOUCH, playerElement, enemyElement);
		if(successRateDogfight == successRateBuoyTouch){
			isDogfight = model.isComparisonSpeedPlayer()?UserBattleFlyingCircusModel.StrategyType.BUOY_TOUCH:UserBattleFlyingCircusModel.StrategyType.DOGFIGHT;

		}else{
			isDogfight = (successRateDogfight > successRateBuoyTouch)?UserBattleFlyingCircusModel.StrategyType.DOGFIGHT:UserBattleFlyingCircusModel.StrategyType.BUOY_TOUCH;
		}

		// 確率判定
		int successRate = 0;
		model._isDogFight = isDogfight;
		successRate = (isDogfight == UserBattleFlyingCircusModel.StrategyType.DOGFIGHT)?successRateDogfight:successRateBuoyTouch;
		// Uses the same 1 to 99 roll as the interactive path, but on the bare rate, since support
		// is never applied here.
		model._isSuccess = (successRate < Random.Range(1,100))?false:true;
		model._isSupport = false;
	}

	/// <summary>
	/// Drops every sprite reference the panel holds, including those on the two button animations
	/// and on all the point icons.
	/// </summary>
	public void clearImage(){
		_selectBuoyTouchButtonAnim.clearImage();
		_selectDogfightButtonAnim.clearImage();
		_selectDogfightButton.image.sprite = null;
		_selectBuoyTouchButton.image.sprite = null;
		_supportButton.image.sprite = null;
		_supportButtonCheck.sprite = null;
		foreach(var item in _selectDogfightPointList){
			item.sprite = null;
		}
		foreach(var item in _selectBuoyTouchPointList){
			item.sprite = null;
		}
	}

	void selectDogfight(){
		if(_isAnimation)return;
		SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound._buttonTapSe);
		_isDogfight = UserBattleFlyingCircusModel.StrategyType.DOGFIGHT;
		// Clearing _isWait lets startBehaviorSelection resume on its next frame and apply this
		// choice.
		_isWait = false;
		SingletonMonoBehaviour<SoundManager>.Instance.stopSE();
	}

	void selectBuoyTouch(){
		if(_isAnimation)return;
		SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound._buttonTapSe);
		_isDogfight = UserBattleFlyingCircusModel.StrategyType.BUOY_TOUCH;
		_isWait = false;
		SingletonMonoBehaviour<SoundManager>.Instance.stopSE();
	}

	void selectSupport(){
		if(_isAnimation)return;
		SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound._buttonTapSe);
		// Toggles support and runs the rate animation again, so both buttons show their rate with
		// or without the bonus; the handlers stay blocked until it finishes.
		_isSupport = !_isSupport;
		_supportButtonCheck.enabled = _isSupport;
		StartCoroutine(successRateAnimation());
	}

	IEnumerator successRateAnimation(){
		_isAnimation = true;
		if (_isSupport){
			// Both button animations start together and each yield waits for one of them, so
			// _isAnimation is cleared only after the slower one ends.
			Coroutine coroutine1 = StartCoroutine(_selectDogfightButtonAnim.startParameterAnimation(_successRateDogfight+_addSuccessRateSupportDogfight));
			Coroutine coroutine2 = StartCoroutine(_selectBuoyTouchButtonAnim.startParameterAnimation(_successRateBuoyTouch+_addSuccessRateSupportBuoyTouch));
			yield return coroutine1;
			yield return coroutine2;
		}else{
			Coroutine coroutine1 = StartCoroutine(_selectDogfightButtonAnim.startParameterAnimation(_successRateDogfight));
			Coroutine coroutine2 = StartCoroutine(_selectBuoyTouchButtonAnim.startParameterAnimation(_successRateBuoyTouch));
			yield return coroutine1;
			yield return coroutine2;
		}
		_isAnimation = false;
	}

	void setAssumedPoint(UserBattleFlyingCircusModel model){
		Sprite[] spriteList = Resources.LoadAll<Sprite>("UserBattleAnim/UserBattleAnimBattleAtlas");
		// Buoy touch always shows a single point icon, with the other two hidden.
		_selectBuoyTouchPointList[0].sprite = System.Array.Find(spriteList, sprite => sprite.name.Equals("point_1"));
		_selectBuoyTouchPointList[1].enabled = false;
		_selectBuoyTouchPointList[2].enabled = false;
		// Dogfight shows three icons in the battle phase, or in the fly phase when the user is in
		// front, and two icons otherwise; any other state leaves the dogfight icons as they were.
		switch(model._state){
		case UserBattleAnimState.StrategyPhaseBattle:
			_selectDogfightPointList[0].sprite = System.Array.Find(spriteList, sprite => sprite.name.Equals("point_1"));
			_selectDogfightPointList[1].sprite = System.Array.Find(spriteList, sprite => sprite.name.Equals("point_question_2"));
			_selectDogfightPointList[2].sprite = System.Array.Find(spriteList, sprite => sprite.name.Equals("point_question_3"));
			_selectDogfightPointList[2].enabled = true;
			break;
		case UserBattleAnimState.StrategyPhaseFly:
			if(model._isFrontPlayer == UserBattleFlyingCircusModel.PlayerType.USER){
				_selectDogfightPointList[0].sprite = System.Array.Find(spriteList, sprite => sprite.name.Equals("point_1"));
				_selectDogfightPointList[1].sprite = System.Array.Find(spriteList, sprite => sprite.name.Equals("point_question_2"));
				_selectDogfightPointList[2].sprite = System.Array.Find(spriteList, sprite => sprite.name.Equals("point_question_3"));
				_selectDogfightPointList[2].enabled = true;
			}else{
				_selectDogfightPointList[0].sprite = System.Array.Find(spriteList, sprite => sprite.name.Equals("point_1"));
				_selectDogfightPointList[1].sprite = System.Array.Find(spriteList, sprite => sprite.name.Equals("point_question_2"));
				_selectDogfightPointList[2].enabled = false;
			} 
			break;
		}
	}

	IEnumerator waitAnimation (){
		// The do-while yields at least one frame before testing, so the check reads the state
		// after the cross-fade rather than the one before it.
		do{
			yield return null;
		}while(isPlayAnimation());
		yield return true;
	}

	/// <summary>
	/// アニメーション再生判定
	/// </summary>
	/// <returns>true : 再生中</returns>
	bool isPlayAnimation () {
		// normalizedTime counts completed plays of layer 0's current state, so a value of 1.0 or
		// more means one full play has finished.
		return (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime>=1.0f)?false:true;
	}
}
