/*
 * Types out one line of character dialogue. The training and communication result events store the
 * speaker and the words. The communication event also stores a sprite label. Execute then applies
 * these values, queues the characters and returns the UpdateTalk coroutine as an observable. The
 * coroutine shows one character per textUpdateInterval. The talk button works in two steps: a
 * click during typing shows the full text at once, and a click after that lets the coroutine call
 * model.TalkFinish and complete. Execute needs one of the events to have run first, because
 * Replace is called on message.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Extensions;

namespace Torrenia.Fc.Communication {

	public class CharacterTalkView : View<CommunicationQuestModel> {
		[SerializeField]
		private Text characterName;

		[SerializeField]
		private float textUpdateInterval = 0.02f;

		[SerializeField]
		private Text talkText;

		[SerializeField]
		private Button talkButton;

		/// <summary>
		/// The text shown so far; UpdateText rebuilds it one character at a time.
		/// </summary>
		private string currentText;

		private string resultText;

		/// <summary>
		/// This is true while characters are still being typed, and it decides what a click does.
		/// </summary>
		private bool talking;

		/// <summary>
		/// Set by the second click; UpdateTalk waits on it before it finishes.
		/// </summary>
		private bool talkFinish;

		private string characterSpriteName;

		private string character;

		private string message;

		private Queue<char> textQueue = new Queue<char>();

		public override void Initialize (CommunicationQuestModel model) {
			base.Initialize(model);

			this.model.OnAfterTrainingAsObservable()
				.Subscribe(x => {
					this.character = x.CharacterName;
					this.message = x.Words;
				})
				.AddTo(this);

			this.model.OnAfterCommunicationAsObservable()
				.Subscribe(x => {
					// Only communication results set a sprite label; training results keep the
					// current character sprite.
					this.characterSpriteName = x.ResultType.ToLabelName();
					this.character = x.CharacterName;
					this.message = x.Words;
				})
				.AddTo(this);

			talkButton.OnClickAsObservable()
				.Subscribe(_ => OnClickTalkButton())
				.AddTo(this);
		}

		public override IObservable<Unit> Prepar() {
			return Observable.ReturnUnit();
		}

		public override IObservable<Unit> Open() {
			UnityUtility.SetActive(this.gameObject, true);
			UnityUtility.SetActive(talkButton.gameObject, true);
			return Observable.ReturnUnit();
		}

		public override IObservable<Unit> Close() {
			UnityUtility.SetActive(this.gameObject, false);
			UnityUtility.SetActive(talkButton.gameObject, false);
			return Observable.ReturnUnit();
		}

		public override IObservable<Unit> Execute() {
			// The sprite is applied once and then cleared, so a later Execute after a training
			// result does not apply it again.
			if (true == !string.IsNullOrEmpty(characterSpriteName)) {
				model.SetCharacter(characterSpriteName);
				characterSpriteName = null;
			}
			characterName.text = character;
			// Each literal backslash-n pair becomes a real line break; for example, "Hi\\nthere"
			// is shown on two lines.
			resultText = message.Replace("\\n", "\n");
			UpdateText(string.Empty);

			var text = resultText.ToCharArray();
			textQueue.Clear();

			foreach (var i in text)
				textQueue.Enqueue(i);

			talking = true;
			talkFinish = false;

			// The observable completes only after the coroutine ends, which means after the final
			// click and TalkFinish.
			return UpdateTalk().ToObservable();
		}

		private IEnumerator UpdateTalk()
		{	
			// Each pass adds one character and then waits textUpdateInterval seconds (0.02 by
			// default).
			while (textQueue.Any()) {
				UpdateText(currentText + textQueue.Dequeue());
				yield return new WaitForSeconds(textUpdateInterval);
			}

			talking = false;

			currentText = resultText;

			// Checks once per frame until the player clicks to close the line.
			while (!talkFinish)
				yield return null;

			model.TalkFinish();
		}

		private void OnClickTalkButton() {
			// The first click during typing shows the whole text and empties the queue, so the
			// typing loop stops at its next check.
			if (talking) {
				talking = false;
				UpdateText(resultText);
				textQueue.Clear();
				return;
			}
			talkFinish = true;
		}

		private void UpdateText(string text) {
			currentText 		= text;
			talkText.text 		= currentText;
		}
	}
}
