/*
 * Plays the gacha draw animation once per drawn card, then moves to the result scene. openScene
 * reads the draw result stored in Cache under GACHA_RESULT, downloads each card's detail image in
 * order into _textureList, and takes the SpriteStudio table materials. openAnimation then starts
 * gachaAnimation, which puts each texture on the first material and plays the animation to its
 * end. Both the skip button and the end of the sequence go through changeScene.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;


public class GachaAnim :  MonoBehaviourBase
{
	[SerializeField]
	private	GameObject	_manager = null;
	
	[SerializeField]
	private	Script_SpriteStudio_Root	_root = null;

	[SerializeField]
	private	Button	_skipButton	= null;

	private	Material[]	_material 		= null;

	List<Texture2D>	_textureList	= new List<Texture2D>();

	//================================================
	//
	//
	//
	// 			　MonoBehavior、 MonoBehaviorBase 継承必須
	//
	// 			　/** public **/　/** flow　**/
	//
	//
	//
	//================================================
	#region -/** public **/　/** flow　**/

	public		override	IEnumerator		openScene()
	{				
		_skipButton.onClick.AddListener( changeScene );
		SceneManager.Instance.slideOutMainMenu( true, true );
		// Stopped here so nothing plays before the textures have loaded.
		_root.AnimationStop();

		var jsonObj = (Dictionary<string, object>)Cache.getInstance().get( DefsCache.ApiResultData.GACHA_RESULT );
		GachaResultModel _gachaResultModel = new GachaResultModel();
		_gachaResultModel.DeSerialize( jsonObj );

		_material 	= _root.TableMaterial;

		foreach( GachaResultUnitModel model in _gachaResultModel._unitList )
		{
			// Card ids are zero-padded to four digits, so card 37 requests
			// .../card/detail/0037.jpg. Downloads run one after another, so the textures keep the
			// order of the result.
			WWW ww = new WWW( Defs.RESOURCE_DOMAIN + "/resources/img/card/detail/" + model._cardId.ToString().PadLeft( 4, '0' ) + ".jpg");

			while( ! ww.isDone )
			{
				yield return null;
			}

			_textureList.Add( ww.texture );
			ww.Dispose();
		}		

		yield return true;
	}

	public		override	IEnumerator		openAnimation()
	{
		// アニメースション回す
		StartCoroutine( gachaAnimation() );

		yield return true;
	}

	#endregion


	//================================================
	//
	//
	//
	// 			　private
	//
	// 			　/** Action  */　/** プレハブ情報の纏め  */
	//
	//
	//================================================
	#region -private

	private	IEnumerator		gachaAnimation()
	{
		foreach( Texture2D tex in _textureList )
		{
			_material[0].mainTexture = tex;
			_root.AnimationPlay( 0, 1, 0, 1f, Script_SpriteStudio_Root.PlayStyle.NORMAL, string.Empty, int.MinValue, string.Empty, int.MaxValue);

			// Waits frame by frame until the current playback ends before the next card's texture
			// is applied.
			while( _root.AnimationCheckPlay() )
			{
				yield return null;
			}
		}

		changeScene();

		yield return true;
	}

	private	void	changeScene()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.stopSE();
		SceneManager.Instance.pushScene( SceneManager.Scenes.GachaResult );
	}

	#endregion
}
