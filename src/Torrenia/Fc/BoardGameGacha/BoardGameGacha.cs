/*
 * Opens the board-game prize screen. openScene builds the model, which reads the cached result,
 * fetches the sheet from the server, and only then lets the view load artwork and fill itself.
 * closeScene clears both cached board-game entries, so a later visit does not reuse the old id or
 * result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using Extensions;

namespace Torrenia.Fc.BoardGameGacha
{
	public class BoardGameGacha : MonoBehaviourBase
	{
		[SerializeField] BoardGameGachaView view;

		BoardGameGachaModel gachaModel;

		public override IEnumerator openScene()
		{
			gachaModel = new BoardGameGachaModel();
			gachaModel.Initialize();

			view.Initialize();
			// The view's Prepare reads BoardGameInfo, so it has to wait until this fetch
			// completes.
			yield return gachaModel.FetchBoardGameInfo().ToYieldInstruction();
			yield return StartCoroutine(view.Prepare(gachaModel));
		}

		public override IEnumerator openAnimation()
		{
			yield return true;
		}

		public override IEnumerator closeScene(SceneManager.Scenes nextScene)
		{
			Cache.getInstance().set(DefsCache.BoardGame.SUGOROKU_ID, null);
			Cache.getInstance().set(DefsCache.BoardGame.SUGOROKU_RESULT, null);

			yield return null;
		}
	}
}
