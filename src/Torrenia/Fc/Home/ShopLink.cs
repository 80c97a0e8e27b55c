/*
 * Animates the shop guide. Every frame it swings the object around its starting x by the sine of
 * an angle that grows with elapsed time, and fades the balloon image in step with the swing. The
 * two setters swap the guide sprite and the balloon text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

namespace Torrenia.Fc.Home {
	public class ShopLink : MonoBehaviour {

		[SerializeField]
		private GameObject _objSdChara;
		[SerializeField]
		private GameObject _objBalloon;

		private Image _objBalloonImage;
		private Text _objBalloonText;

		private float _startCharaPositionX;
		/// <summary>
		/// Starting at pi/2 makes sin 1, so the first frame sits 0.3 right of start with the
		/// balloon opaque.
		/// </summary>
		private float _rad = Mathf.PI / 2;
		private readonly float _movingDistance = 0.3f;
		private readonly float _addAngleNum = 1;
		private readonly float _alphaMultipleNum = 0.5f;
		private readonly float _baseColor = 255;

		void Start(){
			this._startCharaPositionX = this.transform.position.x;
			this._objBalloonImage = this._objBalloon.GetComponent<Image>();
			this._objBalloonText = this._objBalloon.GetComponentInChildren<Text>();
			// AddTo ends the subscription when this component is destroyed.
			this.UpdateAsObservable().Subscribe( _ => {
				_rad += Time.deltaTime;
				this.transform.position = new Vector3(this._startCharaPositionX + Mathf.Sin(_rad) * this._movingDistance, this.transform.position.y, this.transform.position.z);
				// Maps sin from -1..1 to an alpha of 0..1; for example, sin 0 gives (0+1)*0.5 =
				// 0.5.
				var alpha = (Mathf.Sin(_rad) + this._addAngleNum) * this._alphaMultipleNum;
				this._objBalloonImage.color = new Color(this._baseColor, this._baseColor, this._baseColor, alpha);
			}).AddTo(this);
		}

		public void setSdCharaSprite(Sprite sprite){
			this._objSdChara.GetComponent<Image>().sprite = sprite;
		}

		public void setTextMessage(string message){
			this._objBalloon.GetComponentInChildren<Text>().text = message;
		}
	}
}
