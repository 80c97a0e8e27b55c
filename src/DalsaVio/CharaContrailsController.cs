/*
 * Controls one character's left and right finger-trail effects as a pair: it shows or hides them
 * together, places their follow points from "x,y" strings and colors them from "RRGGBBAA" hex
 * strings. The touch effect color goes to BossAnimationRoot instead of the trails.
 */
using System;

using UnityEngine;

namespace DalsaVio {
	/// <summary>
	/// バトルシーンに出すキャラクター達の軌跡演出を一度に制御するスクリプト
	/// </summary>
	public class CharaContrailsController : MonoBehaviour {
		//操作したい軌跡達
		[SerializeField] ContrailController _leftContrail;
		[SerializeField] ContrailController _rightContrail;

		//軌跡達の位置を取っているところ
		[SerializeField] Transform _leftContrailPos;
		[SerializeField] Transform _rightContrailPos;
		[SerializeField] BossAnimationRoot _bossAnimationRoot;

		/// <summary>
		/// 軌跡の出現切り替え
		/// </summary>
		/// <param name="isDisplay">If set to <c>true</c> is display.</param>
		public void setContrail( bool isDisplay ) {
			_leftContrail.SetContrail( isDisplay );
			_rightContrail.SetContrail( isDisplay );
		}

		/// <summary>
		/// 軌跡の位置を設定
		/// </summary>
		/// <param name="leftContrailPos">Left contrail position.</param>
		/// <param name="rightContrailPos">Right contrail position.</param>
		public void setContrailPos( string leftContrailPos, string rightContrailPos ) 
		{
			//左trailの場所を変却
			Vector3 newPos = exchangeToVector3FormString( leftContrailPos );
			// Keeps the follow point's existing depth; only x and y come from the string.
			newPos.z = _leftContrailPos.localPosition.z;
			_leftContrailPos.localPosition = newPos;
			_leftContrail.setFollowRef( _leftContrailPos );

			//右trailの場所を変更
			newPos = exchangeToVector3FormString( rightContrailPos );
			newPos.z = _rightContrailPos.localPosition.z;
			_rightContrailPos.localPosition = newPos;
			_rightContrail.setFollowRef( _rightContrailPos );
		}

		//文字列をVector3に変換
		Vector3 exchangeToVector3FormString( string pos_string ) {
			// Example: "1.5,-2" becomes (150, -200, 0). A string with fewer than two parts, or
			// text that float.Parse cannot read, throws.
			string[] pos_num = pos_string.Split( new char[]{ ',' } );
			return new Vector3( float.Parse( pos_num[0] ) * 100 , float.Parse( pos_num[1] ) * 100 , 0 );
		}

		/// <summary>
		/// タッチ時の色を文字列から出す．00000000
		/// </summary>
		/// <param name="color_string">Color string.</param>
		public void setTouchColor( string color_string ) {
			_bossAnimationRoot.setContrailColor( exchangeToColorFromString( color_string ) );
		}

		/// <summary>
		/// 軌跡の色を変更
		/// </summary>
		/// <param name="color_string">Color string.</param>
		public void setContrailColor( string color_string ) {
			_leftContrail.setContrailColor( exchangeToColorFromString( color_string ) );
			_rightContrail.setContrailColor( exchangeToColorFromString( color_string ) );
		}

		Color exchangeToColorFromString( string c_string ) {

			Color c = new Color();
			// "RRGGBBAA"をColor型に変換する
			if (c_string.Length == 8)
			{
				var rHex = c_string.Substring (0, 2);
				var gHex = c_string.Substring (2, 2);
				var bHex = c_string.Substring (4, 2);
				var aHex = c_string.Substring (6, 2);

				// Each pair is read as hex and scaled to 0..1, so "FF800080" gives (1, about 0.5,
				// 0, about 0.5).
				c = new Color (System.Convert.ToInt32(rHex,16) / 255f, System.Convert.ToInt32(gHex,16) / 255f, System.Convert.ToInt32(bHex,16) / 255f, System.Convert.ToInt32(aHex,16) / 255f);
			}
			// Any string that is not exactly eight characters long yields the default Color, with
			// all channels zero, which is fully transparent.
			return c;
		}
	}
}
