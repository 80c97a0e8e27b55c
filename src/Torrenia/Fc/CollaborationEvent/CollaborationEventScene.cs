/*
 * Scene entry for the collaboration event. openScene creates and initializes the model, waits for
 * the event data, then waits for the view to build from it; the open animation and the close step
 * both finish at once.
 */
using UniRx;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Torrenia.Fc.CollaborationEvent
{
	public class CollaborationEventScene : MonoBehaviourBase
	{
		[SerializeField] 
		private CollaborationEventView eventView = null;//イベントビュー

		private CollaborationEventModel eventModel = null;

		public override IEnumerator openScene()
		{
			//モデル生成 初期化
			eventModel = new CollaborationEventModel();
			eventModel.Initialize();
			//データ取得
			yield return eventModel.FetchCollaborationEventData().ToYieldInstruction();

			//ビュー生成
			yield return eventView.Initialize(eventModel).ToYieldInstruction();
			
		}

		public override IEnumerator openAnimation()
		{
			yield break;
		}

		//-------------------------------------------
		// シーンが終了する前に呼ばれる
		// @params nextScene 次のシーンの列挙体
		//-------------------------------------------
		public override IEnumerator closeScene(SceneManager.Scenes nextScene)
		{
			yield break;
		}
	}
}
