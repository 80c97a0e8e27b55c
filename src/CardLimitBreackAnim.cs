/*
 * Scene that plays the limit-break animation and then moves to the result scene. openAnimation
 * starts a coroutine that switches the animator to the "CardLimitBreackAnim" state and polls until
 * its normalized time reaches 1. A tap on onClick goes to the result scene without waiting. Two
 * methods play fixed sound effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc.Master;
using UnityEngine.UI;

public class CardLimitBreackAnim : MonoBehaviourBase {

	[SerializeField] private List<Image> _charaImageList;
	[SerializeField] private Image _charaSDImage;
	[SerializeField] private Animator _animator;

	private ExeUserCardlimitBreak _exeUserCardlimitBreak;
	private Defs.CardType _cardType;

	public override IEnumerator openAnimation ()
	{
		// The coroutine is not awaited, so openAnimation finishes at once while the animation
		// keeps running.
		StartCoroutine(startAnimation());
		yield return true;
	}

	public IEnumerator startAnimation()
	{
		_animator.CrossFade("CardLimitBreackAnim", 0f);
		// The do-while yields at least one frame before the first check, so polling starts only
		// after the animator has had a frame to enter the new state.
		do{
			yield return null;
		}while(isPlayAnimation());

		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardLimitBreackResult);
	}

	public bool isPlayAnimation()
	{
		// Reads layer 0 only; normalizedTime reaches 1.0 at the end of the state's first pass.
		return ! (_animator.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f);
	}

	public override IEnumerator closeScene (SceneManager.Scenes nextScene)
	{
		yield return true;
	}

	public void onClick(){
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardLimitBreackResult);
	}

	public void playFeatherMoveSE()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.playSE( DefsSound.SE.se_023 );
	}

	public void playSuccessSE()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.playSE( DefsSound.SE.se_010 );
	}

}
