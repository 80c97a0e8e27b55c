/*
 * Runs the flight training screen's setup and teardown. openScene creates the model, subscribes to
 * its game status, requests game data, loads the stage background and BGM and then the sound
 * effects, initializes the field and view with the model, and finally sets up the stage. Each step
 * is awaited in turn, so the stage asset bundle URL is read from the model only after the game
 * data request finishes. closeScene saves results and releases the audio clip cache and the effect
 * manager that openScene and LoadSE filled. Application focus and pause changes are passed to the
 * model as its pause status.
 */
using System;
using System.Collections;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.FlappyCircus
{

	/// <summary>
	/// フライトトレーニング画面クラス
	/// </summary>
	public class FlightTrainingScene : MonoBehaviourBase
	{
		[SerializeField] FlightTrainingField field = default;
		[SerializeField] FlightTrainingView view = default;
		[SerializeField] GameEditParams gameEditParams = default;
		[SerializeField] PlayerEditParams playerEditParams = default;
		[SerializeField] StageEditParams stageEditParams = default;

		/// <summary>
		/// Created in openScene, and the other methods here read it, so they rely on openScene
		/// having run first.
		/// </summary>
		private FlightTrainingModel model;

		/// <summary>
		/// シーンを開く処理
		/// </summary>
		public override IEnumerator openScene()
		{
			EffectManager.CreateInstance();
			this.model = new FlightTrainingModel();

			SceneManager.Instance.slideOutMainMenu(true, true);

			this.model.Initialize( this.gameEditParams, this.playerEditParams, this.stageEditParams );
			// AddTo ties the subscription to this object's lifetime, so it ends when the scene
			// object is destroyed.
			this.model.OnChangeGameStatusAsObservable()
				.Subscribe( x => this.OnGameStatusChange( x ) )
				.AddTo( this );

			var userCardId = CacheInstance.selectionUserCardId;
			var userEquipmentId = CacheInstance.selectionUserEquipmentId;
			// ToYieldInstruction makes the coroutine wait for each observable to complete, so
			// these loads run strictly one after another.
			yield return this.model.RequestGameData( userCardId, userEquipmentId ).ToYieldInstruction();
			yield return LoadStageAssetBundleAssets().ToYieldInstruction();
			yield return this.LoadAssetBundleAssets().ToYieldInstruction();
			yield return this.field.Initialize( this.model ).ToYieldInstruction();
			yield return this.view.Initialize( this.model ).ToYieldInstruction();

			this.model.SetupStage();
			yield break;
		}

		/// <summary>
		/// シーンを閉じる処理
		/// </summary>
		/// <param name="nextScene"></param>
		/// <returns></returns>
		public override IEnumerator closeScene( SceneManager.Scenes nextScene )
		{
			// ハッシュを保存する
			CacheInstance.game_edit_hash = this.gameEditParams.Hash;
			CacheInstance.player_edit_hash = this.playerEditParams.Hash;

			this.model.SaveResultData();
			this.field.SaveResultData();
			AudioClipCache.Release();
			EffectManager.ReleaseInstance();
			yield break;
		}

		/// <summary>
		/// アプリ状態切り替え時のイベントハンドラー
		/// </summary>
		/// <param name="status"></param>
		private void OnGameStatusChange( GameStatus status )
		{
			// Only Pause and Resume reach the effect manager; every other status is ignored here.
			switch ( status )
			{
				case GameStatus.Pause:
					EffectManager.Pause();
					break;
				case GameStatus.Resume:
					EffectManager.Resume();
					break;
			}
		}



		/// <summary>
		/// アセットバンドルを使用しているアセットを読み込みます
		/// </summary>
		private IObservable<Unit> LoadAssetBundleAssets()
		{
			// Observable.Defer keeps each LoadSE call from starting until WhenAll subscribes. All
			// eight loads then run together, and the result completes once every one has finished.
			IObservable<Unit>[] observable = new IObservable<Unit>[]
			{
				Observable.Defer( () => LoadSE( DefsSound.SE.se_009 ) ),
				Observable.Defer( () => LoadSE( DefsSound.SE.se_010 ) ),
				Observable.Defer( () => LoadSE( DefsSound.SE.se_011 ) ),
				Observable.Defer( () => LoadSE( DefsSound.SE.se_015 ) ),
				Observable.Defer( () => LoadSE( DefsSound.SE.se_017 ) ),
				Observable.Defer( () => LoadSE( DefsSound.SE.se_029 ) ),
				Observable.Defer( () => LoadSE( DefsSound.SE.se_044 ) ),
				Observable.Defer( () => LoadSE( DefsSound.SE.se_046 ) ),
			};
			return Observable.WhenAll( observable ).AsUnitObservable();
		}

		/// <summary>
		/// 効果音を読み込む
		/// </summary>
		/// <param name="se"></param>
		/// <returns></returns>
		private IObservable<Unit> LoadSE( DefsSound.SE se )
		{
			// The enum's integer value selects the bundle, and its name is both the asset name
			// inside it and the key under which the clip is registered in AudioClipCache.
			var url = AssetBundleCache.getCacheUrl( AssetBundleUseBase.AssetBundleDataKey.Se, (int)se );
			return AssetBundleLoader.Load<AudioClip>( url, se.ToString(), true )
				.Do( x =>
				{
					AudioClipCache.Register( se.ToString(), x );
				} )
				.AsUnitObservable();
		}

		/// <summary>
		/// ステージのアセットバンドルから背景とBGMを読み込みます
		/// </summary>
		private IObservable<Unit> LoadStageAssetBundleAssets()
		{
			var assetUrl = this.model.StageAssetBundleUrl;
			// The background loads first, then the BGM from the same bundle. The bundle is
			// released once loading ends, whether it succeeds or fails.
			return AssetBundleLoader.Load<Sprite>( assetUrl, "background", false )
				.Do( x => this.view.SetBackground( x ) )
				.SelectMany( _ => AssetBundleLoader.Load<AudioClip>( assetUrl, "BGM", false ) )
				.Do( x => SoundManager.Instance.playBGM( x, true ) )
				.Finally( () => AssetBundleLoader.Release( assetUrl, false ) )
				.AsUnitObservable();
		}

		/// <summary>
		/// アプリがフォーカス状態に切り替わった時
		/// </summary>
		private void OnApplicationFocus( bool hasFocus )
		{
			// Losing focus pauses the model and regaining focus unpauses it, the same as the
			// background handler below.
			this.model.SetPauseStatus( !hasFocus );
		}

		/// <summary>
		/// アプリがバックグラウンド状態に切り替わった時
		/// </summary>
		private void OnApplicationPause( bool pauseStatus )
		{
			this.model.SetPauseStatus( pauseStatus );
		}
	}
}
