using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 親密度MAX演出
/// Shows the card and its max-friendship line, plays the animation once and then turns its own
/// object off, which is how the callers learn that it has ended.
/// </summary>
public class CardDearMaxAnim : MonoBehaviour
{
	[SerializeField]
	private Image _cardImage;

	[SerializeField]
	private Text _serifText;

	[SerializeField]
	private Animator _animator;

	public void set(Sprite sprite, string serif, int cardId)
	{
		_cardImage.sprite = sprite;
		_serifText.text = serif;
	}

	public void startAnim()
	{
		StartCoroutine(playAnim());
	}

	private IEnumerator playAnim()
	{
		_animator.Play("AnimationOpen", 0, 0);
		// At least one frame passes, so the state after Play is read rather than the previous one.
		do {
			yield return null;
		} while (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f);
		gameObject.SetActive(false);
	}
}
