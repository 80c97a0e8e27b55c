/*
 * Makes one finger-trail effect follow a target transform every frame, scales it either at once or
 * by a linear tween over time, and turns its particle and colored trail on or off. Only one scale
 * tween runs at a time, because starting a new one stops the previous one.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace DalsaVio {
	/// <summary>
	/// 指の軌跡挙動スクリプト
	/// </summary>
	public class ContrailController : MonoBehaviour {
		//親のスケール
		Vector3 _defaultScale;
		//trailデフォルトの発光量
		float _defaultEmission;

		//tweenアニメーションの残り時間
		float _tweenDuration;
		//tweenアニメーション時のスケール
		Vector3 _tweenScale;
		//実行中のtweenコルーチン
		Coroutine _tweenCoroutine;


		//trail platformのゲームobject
		[SerializeField] GameObject colorChangeContrail;
		//実際に動くTrail Particle
		[SerializeField] GameObject contrailParticle;
		//最新プレーンを行う時に参照するトランスフォーム
		[SerializeField] Transform _followPos;

		void Awake( ) {
			_defaultScale = transform.localScale;
			// The particle starts hidden until SetContrail(true) is called.
			contrailParticle.SetActive(false);
		}

		void Update( ) {
			updatePosByLerp( );
		}
		public void setContrailColor( Color color ) {
			// Renderer.materials gives this renderer its own material instances, so the color
			// change does not reach other objects that share the material.
			colorChangeContrail.GetComponent<Renderer>().materials[0].color = color;
		}

		/// <summary>
		/// 指定した大きさの軌跡エフェクトを表出させる
		/// </summary>
		/// <param name="scale">Scale.</param>
		public void setScale( Vector3 scale ) {
			transform.localScale = scale;
		}

		/// <summary>
		/// 軌跡エフェクトエフェクトの長さを指定する．
		/// </summary>
		/// <param name="length">Length.</param>
		public void SetLength( int length ) {
		}

		/// <summary>
		/// 初期状態の大きさを返す．
		/// </summary>
		/// <returns>The default scale.</returns>
		public Vector3 getDefaultScale( ) {
			return _defaultScale;
		}

		/// <summary>
		/// 指定した秒でスケールがデフォルトまで変化します．
		/// </summary>
		/// <param name="duration">Duration.</param>
		public void tweenToDefault( float duration ) {
			_tweenDuration = duration;
			_tweenScale = _defaultScale;
			// Stopping the running tween first keeps two coroutines from writing the scale at
			// once; the new tween starts from wherever the old one left off.
			if( _tweenCoroutine != null ) StopCoroutine( _tweenCoroutine );
			_tweenCoroutine = StartCoroutine( coroutineTweenScale( ) );
		}

		/// <summary>
		/// 指定したスケールまで指定秒で変化する
		/// </summary>
		/// <param name="scale">Scale.</param>
		/// <param name="duration">Duration.</param>
		public void tweenToTargetScale( Vector3 scale, float duration ) {
			_tweenDuration = duration;
			_tweenScale = scale;
			if( _tweenCoroutine != null ) StopCoroutine( _tweenCoroutine );
			_tweenCoroutine = StartCoroutine( coroutineTweenScale( ) );
		}

		/// <summary>
		/// テクスチャのスケールを変更させるコルーチン
		/// </summary>
		/// <returns>The tween scale.</returns>
		IEnumerator coroutineTweenScale( ) {

			//スケールを変更する所要時間のスケールに変更
			float tweenStartTime = Time.time;
			Vector3 tweenStartScale = transform.localScale;
			Vector3 diff = _tweenScale - tweenStartScale;

			//変更時間になるまではテクスチャのスケール変更を連続で行い続ける
			while( Time.time <= tweenStartTime + _tweenDuration ) {
				var t = ( Time.time - tweenStartTime );
				// Progress is linear: going from scale 1 to 2 over 0.5 seconds, at 0.25 seconds p
				// is 0.5 and the scale is 1.5.
				var p = ( t / _tweenDuration );
				p = Mathf.Clamp( p, 0.0f, 1.0f );
				Vector3 s = tweenStartScale + diff * p;
				setScale( s );
				yield return new WaitForEndOfFrame( );
			}
			// Sets the exact target once time is up, since the last frame in the loop may stop
			// short of it.
			setScale( _tweenScale );
		}


		/// <summary>
		/// ゲームオブジェクトのトランスフォームを追跡対象として設定
		/// </summary>
		/// <param name="follow">Follow.</param>
		public void setFollowRef( Transform follow ) {
			_followPos = follow;
		}

		/// <summary>
		/// Updates the position of the follow.
		/// </summary>
		public void UpdateFollowPosImmediate( ) {
			// Unlike the per-frame update, this also copies rotation, and it needs a follow target
			// to be set.
			transform.localPosition = _followPos.localPosition;
			transform.rotation = _followPos.rotation;
		}

		//追跡対象の座標をコピーする
		void updatePosByLerp( ) {
			if ( _followPos != null ) {
				// Copies the position directly each frame; nothing is interpolated.
				transform.localPosition = _followPos.localPosition;
			}
		}

		public void SetContrail( bool b ) {
			contrailParticle.SetActive( b );
			// The colored trail's parent object is toggled along with the particle.
			if( b == false ) {
				colorChangeContrail.transform.parent.gameObject.SetActive( false );
			}
			if( b == true ) {
				colorChangeContrail.transform.parent.gameObject.SetActive( true );
			}
		}
	}
}
