/*
 * Shows the full-body illustration of the character selected in the preparation model. Each
 * selection restarts UpdateIllustration, which waits for RegisterSprite to supply a sprite. The
 * first picture is set directly, and later ones are swapped in between the SlideOut and SlideIn
 * effects.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.FlappyCircus
{
	public class FullBodyView : MonoBehaviour
	{
		[SerializeField] Image fullBodyImage;
		[SerializeField] global::Modules.Effect.EffectController effectController;
		Sprite fullBodySprite;
		PreparTrainingModel model;
		readonly SerialDisposable illustrationUpdate = new SerialDisposable();

		public void Initialize(PreparTrainingModel model)
		{
			this.model = model;
			illustrationUpdate.AddTo(this);
			model.OnSelectionCharacterObservable()
				.Subscribe(x =>
				{
					// Each selection replaces any running update and waits until a sprite is registered.
					illustrationUpdate.Disposable = Observable.FromCoroutine(() => this.UpdateIllustration()).Subscribe();
				})
				.AddTo(this);
			// Starting with no sprite makes the first selection show its picture without a
			// slide-out.
			this.fullBodyImage.sprite = null;
		}

		IEnumerator UpdateIllustration()
		{
			// A null image sprite marks the first display, so there is nothing to slide out yet.
			if (this.fullBodyImage.sprite == null)
			{
				while (fullBodySprite == null)
				{
					yield return null;
				}
				this.fullBodyImage.sprite = fullBodySprite;
				// Clearing the pending sprite makes the next update wait for a fresh
				// RegisterSprite call.
				fullBodySprite = null;
			}
			else
			{
				yield return effectController.Play("SlideOut").ToYieldInstruction();
				while (fullBodySprite == null)
				{
					yield return null;
				}
				this.fullBodyImage.sprite = fullBodySprite;
				fullBodySprite = null;
				yield return effectController.Play("SlideIn").ToYieldInstruction();
			}
		}

		public void RegisterSprite(Sprite sprite)
		{
			this.fullBodySprite = sprite;
		}
	}
}
