/*
 * Runs the character story selection scene and supplies the view and button prefab names to
 * ScenarioBase. Once the tutorial is cleared it fetches the character list from the API; before
 * that it uses TutorialCache data instead. It then joins the four category arrays into one list
 * and preloads half-mosaic card assets for each entry's default card id. Only after that preload
 * does it build the list. A tap caches the character id, then either pushes the episode scene or
 * advances the tutorial.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// キャラクターストーリー選択シーン
/// </summary>
public class ScenarioCharacter : ScenarioBase 
{
	protected override string _viewPrefabName {
		get {
			return DefsClient.NodeInfoViewPrefabPaths.SCENARIO_CHARA_SELECT_VIEW;
		}
	}

	protected override string _buttonPrefabName {
		get {
			return DefsClient.NodeDataPrefabPaths.SCENARIO_CHARA_SELECT_BUTTON;
		}
	}

	/// <summary>
	/// Loads the card assets for the list images before the buttons are created.
	/// </summary>
	[SerializeField]
	private CardAssetBundleManager _cardAssetBundleManager ;

	/// <summary>
	/// カテゴリ一覧
	/// </summary>
	private List<string> categoryList = new List<string>()
	{
		"category1",
		"category2",
		"category3",
		"category4",
	} ;

	public override IEnumerator openScene()
	{
		yield return StartCoroutine (SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial());

		//ナビゲーションが滑り込みアニメーションでシーンに入る
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);

		Dictionary<string, object> result = null;

		// チュートリアル中であるかどうか
		if( true == SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear ){
			ApiResult apiResult = null ;
			yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_SCENARIO_CHARA_LIST,(ApiResult arg0) => {
				apiResult = arg0 ;
			})) ;

			// On a failed request the coroutine stops, so no list is built and _jsonData is not
			// assigned.
			if( false == apiResult._isSuccess ){
				yield break ;
			}

			result = apiResult._data ;
				
		} else {
			// During the tutorial no request is sent; the cached character list is used instead.
			result = SingletonMonoBehaviour<TutorialCache>.Instance.getTutorialScenarioCharaListCache();
		}

		// シーンの再取得用に格納
		_jsonData = result;

		// JsonのCharacterListを格納
		var jsonCharaList = new Dictionary<string, object>();
		// The four category arrays are all nested inside the "character_list" object.
		jsonCharaList = JsonObject.GetJsonDicForKey( 
			result, "character_list"
		);

		// リストアップ用にける情報のを格納する入れ物の作成 
		List<Dictionary<string,object>> jsonList = new List<Dictionary<string, object>>();  

		// JsonのCharacterListを連結
		foreach( string category in categoryList )
		{
			// Entries are joined in categoryList order, category1 to category4, which sets the
			// order of the buttons.
			jsonList.AddRange( JsonObject.GetListJsonDicForKey(
				jsonCharaList, category )) ;
		}

		yield return StartCoroutine(
			this._cardAssetBundleManager.load( AssetBundleUseBase.AssetBundleDataKey.HALF_MOSAIC , 
				jsonList.Select( json => {
				// The id list follows the same order as jsonList, one DEFAULT_CARD_ID per entry,
				// and loading finishes before create runs.
				return JsonObject.GetIntegerForKey( json, DefsJsonKey.Scenario.characterSelect.DEFAULT_CARD_ID ) ;
			} ).ToList() ) ) ;

		// コルーチンの実行 リストアップを作成
		_objCreateList.create ( this.CreateNodeInfoList( jsonList ) );

		yield return true;  
	}

	
	/// <summary>
	///  画像をタップした時に呼ばれる 
	/// </summary>
	/// <param name="self"></param>
	
	override public void changeScene( object self ) {
		// キャスト
		CreateScenarioCharaButton createScenarioCharaButton = self as CreateScenarioCharaButton;

		// キャッシュに登録
		setCache ( createScenarioCharaButton._model._id );

		// The character id is cached before this branch, so it is set in both the normal path and
		// the tutorial path.
		if (true == SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear) 
		{
			//シーン移動(キャラクタールートを表示させるページへ)
			SingletonMonoBehaviour<SceneManager>.Instance.pushScene (SceneManager.Scenes.ScenarioCharacterEpisord);  
		}  
		else
		{
			// チュートリアルの時はページ遷移しない
			SingletonMonoBehaviour<TutorialManager>.Instance.changeSceneNextTutorial() ;
		}
	}
	
	/// <summary>
	/// 指定されたキャラクターのIDをキャッシュに登録する
	/// </summary>
	/// <param name='characterId'>
	/// キャラクターのID
	/// </param>
	public static void setCache( int characterId )
	{
		// Static, so the id can be stored under CHARACTER_ID without a scene instance.
		Cache.getInstance ().set (DefsCache.ScenarioSelect.CHARACTER_ID, characterId);
	}

	/// <summary>
	/// モデルの生成をオーバーライドして、派生先のモデルの生成を行う
	/// </summary>
	/// <returns>The butto model.</returns>
	protected override Model CreateButtoModel ()
	{
		// Provides a CreateScenarioCharaButtonModel for the base class's model-creation hook.
		return new CreateScenarioCharaButtonModel ();
	}

}
