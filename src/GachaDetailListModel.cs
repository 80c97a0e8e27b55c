/*
 * Turns the parsed JSON for the gacha detail list into a tree of models. The tree holds a
 * user-point section with display strings and integer amounts, a list of tabs, and a list of gacha
 * entries that each wrap a GachaInfoModel. GachaDetailListModel.DeSerialize drives the parse: it
 * pulls out the three sub-objects and passes each to its child model, whose own DeSerialize reads
 * its keys. GachaInfoModel in turn builds the recommend-info, detail-list and panel models. After
 * parsing, each entry hands its group ID to its GachaInfoModel through setImageID, and the root
 * model collects every entry's GachaInfoModel into one flat list. GachaUseItemModel and
 * GachaDetailImageModel are filled from an already parsed GachaInfoModel rather than from JSON, so
 * they must be built after that model's DeSerialize.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// Root of the parsed gacha detail list. Each DeSerialize call replaces all four model collections
/// with new instances, so references a caller kept from an earlier parse are not updated.
/// </summary>
public class GachaDetailListModel : Model
{
    //スクロールカテゴリーユーザーポイント
    public GachaDetailListCategoryUserPointModel _gachadetaillistcategorypointModel{ get; private set; }

    //スクロールタブリスト
    public List<GachaDetailListTabListModel> _gachadetailtablistModelList{ get; private set;}

    //スクロール詳細リスト
    public List<GachaDetailListDetailModel>  _gachadetaillistdetailModelList{ get; private set;}


    /// <summary>
    /// Holds the same GachaInfoModel instances as the _gachaInfoModel of each entry in
    /// _gachadetaillistdetailModelList, in the same order, so index i in both lists refers to one
    /// gacha.
    /// </summary>
    public List<GachaInfoModel> _gachainfomodellist{ get; private set;}



    
    public GachaDetailListModel()
    {

    }

    //カテゴリーユーザーポイント
    public Dictionary<string, object> _categoryUserPoint
    {
        get; private set;
    }

    //タブリスト
    public List<Dictionary<string, object>> _tabList
    {
        get; private set;
    }



    //詳細リスト
    public List<Dictionary<string, object>> _listJsonObj
    {
        get; private set;
    }


    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="jsonObj">パース済のJsonObj</param>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // The models are recreated before the null check, so a null jsonObj leaves empty lists and
        // a fresh point model instead of nulls or the previous parse's models.
        _gachadetaillistcategorypointModel = new GachaDetailListCategoryUserPointModel();
        _gachadetailtablistModelList = new List<GachaDetailListTabListModel>();
        _gachadetaillistdetailModelList = new List<GachaDetailListDetailModel>();
        _gachainfomodellist = new List<GachaInfoModel>();

        // When jsonObj is null, the three raw dictionary properties are not cleared and keep what
        // an earlier call stored, and the steps below rebuild the models from those earlier
        // values.
        if (jsonObj != null)
        {           

            // スクロールカテゴリーユーザーポイント
            _categoryUserPoint = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.GachaDetailList.CATEGORY_USER_POINT);

            // スクロールタブリスト
            _tabList = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.GachaDetailList.TAB_LIST);

            // スクロール詳細リスト
            _listJsonObj = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.GachaDetailList.GACHA_LIST);
        }

        //カテゴリーユーザーポイント
        _gachadetaillistcategorypointModel.DeSerialize(_categoryUserPoint);

        //スクロールタブリスト
        if (_tabList != null)
        {
            // Each tab dictionary becomes one GachaDetailListTabListModel in server order. For
            // example, a tab list of three entries yields three models at indexes 0 to 2, with no
            // sorting by _sortNum.
            foreach (Dictionary<string, object> jsonobj in _tabList)
            {
                GachaDetailListTabListModel tabModel = new GachaDetailListTabListModel();
                tabModel.DeSerialize(jsonobj);

                 _gachadetailtablistModelList.Add(tabModel);

            }
        }
        else
        {
            // A missing tab list only logs, and _gachadetailtablistModelList stays empty rather
            // than null.
            Lg.d("タブ情報がありません。");
        }

        //スクロール詳細リスト
        if (_listJsonObj != null)
        {
            // Each gacha entry is parsed once and then added to two lists, so both lists always
            // have the same count.
            foreach (Dictionary<string, object> jsonobj in _listJsonObj)
            {
                GachaDetailListDetailModel detailModel = new GachaDetailListDetailModel(); 
                detailModel.DeSerialize(jsonobj);

                _gachadetaillistdetailModelList.Add(detailModel);
                // An entry's _gachaInfoModel is only assigned when its dictionary is non-null, so
                // a null element in the JSON list adds a null here.
                _gachainfomodellist.Add(detailModel._gachaInfoModel);

            }
        }
    }

    /// <summary>
    /// Json化して返却する
    /// </summary>
    /// <returns>プロパティのJsonObject</returns>
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

/// <summary>
/// カテゴリーユーザーポイント
/// </summary>
public class GachaDetailListCategoryUserPointModel : Model 
{

	public GachaDetailListCategoryUserPointModel()
	{
	}

	//ビュー
	public GachaDetailListCategoryUsrePointViewModel _view
    {
        get;
        private set;
    }
    //計算モデル
    public GachaDetailListCategoryUsrePointCalcModel _calc
    {
        get;
        private set;
    }


    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="jsonObj">パース済のJsonObj</param>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // _view and _calc are only created when their sub-objects are present, so either one can
        // stay null and callers need to check before reading them.
        if (jsonObj != null)
        {
            //ビューモデル
            Dictionary<string, object> ViewModelJsonObj = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.GachaDetailList.CategoryUserPoint.VIEW);
            // The view model is created only for a present sub-object, so a missing VIEW key
            // leaves _view without a value.
            if(ViewModelJsonObj != null){
                _view = new GachaDetailListCategoryUsrePointViewModel();
                _view.DeSerialize(ViewModelJsonObj);
            }



            //計算モデル
            Dictionary<string, object> CalcModelJsonObj = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.GachaDetailList.CategoryUserPoint.CALC);
            if(CalcModelJsonObj != null){
                _calc = new GachaDetailListCategoryUsrePointCalcModel();
                _calc.DeSerialize(CalcModelJsonObj);
            }
        }
    }

    /// <summary>
    /// Json化して返却する
    /// </summary>
    /// <returns>プロパティのJsonObject</returns>
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

/// <summary>
/// カテゴリーユーザポイント
/// </summary>
public class GachaDetailListCategoryUsrePointViewModel : Model
{
    public GachaDetailListCategoryUsrePointViewModel()
    {
    }

    //保持ウォレット
    public string _wallet
    {
        get; private set;
    }
    //保持ポイント
    public string _point
    {
        get; private set;
    }


    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="jsonObj">パース済のJsonObj</param>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // Both wallet and point are kept as the strings sent by the server, with no numeric
        // parsing. The integer amounts are read separately by
        // GachaDetailListCategoryUsrePointCalcModel.
        if(jsonObj != null)
        {
            _wallet = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.CategoryUserPoint.View.WALLET);
            _point  = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.CategoryUserPoint.View.POINT);
        }
    }

    /// <summary>
    /// Json化して返却する
    /// </summary>
    /// <returns>プロパティのJsonObject</returns>
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

/// <summary>
/// 計算モデル
/// </summary>
public class GachaDetailListCategoryUsrePointCalcModel : Model
{
    public GachaDetailListCategoryUsrePointCalcModel()
    {
        
    }
    //無料ウォレット
    public int _walletFree
    {
        get; private set;
    }
    //有料ウォレット
    public int _walletPay
    {
        get; private set;
    }
    //ポイント
    public int _pointPoint
    {
        get; private set;
    }


    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="jsonObj">パース済のJsonObj</param>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // The parent only calls this with a non-null dictionary, and every field is an int that
        // defaults to 0, so a key the reader cannot find leaves whatever GetIntegerForKey returns
        // for it.
        if(jsonObj != null)
        {
            _walletFree = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.CategoryUserPoint.Calc.WALLET_FREE);
            _walletPay  = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.CategoryUserPoint.Calc.WALLET_PAY);
            _pointPoint = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.CategoryUserPoint.Calc.POINT_POINT);
            
        }
    }

    /// <summary>
    /// Json化して返却する
    /// </summary>
    /// <returns>プロパティのJsonObject</returns>
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}



/// <summary>
/// タブリストモデル
/// </summary>
public class GachaDetailListTabListModel : Model
{
    public GachaDetailListTabListModel()
    {
        
    }

    //タブID
    public int _tabId
    {
        get; private set;
    }

    //ガチャタブの概要
    public string _info
    {
        get; private set;
    }

    //バージョン管理
    public int _cacheVersion
    {
        get; private set;
    }

    //タブの表示順
    public int _sortNum
    {
        get; private set;
    }

    //開始時刻
    public string _startTime
    {
        get; private set;
    }

    //終了日時
    public string _endTime
    {
        get; private set;
    }
    
    //タブのURL
    public string _tabImg
    {
        get; private set;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="jsonObj">パース済のJsonObj</param>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // Values are copied as-is. Start and end times stay strings, and nothing here orders tabs,
        // so _sortNum has to be applied by whoever displays them.
        if (jsonObj != null)
        {
            
            //タブID
            _tabId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.TabList.TAB_ID);
            //ガチャタブの概要
            _info = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.TabList.INFO);
            //バージョン管理
            _cacheVersion = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.TabList.CHACHE_VERSION);
            //タブの表示順
            _sortNum = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.TabList.SORT_NUM);
            //開始時刻
            _startTime = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.TabList.START_TIME);
            //終了日時
            _endTime = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.TabList.END_TIME);
            //タブのURL
            _tabImg = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.TabList.TAB_IMG);

        }
    }

    /// <summary>
    /// Json化して返却する
    /// </summary>
    /// <returns>プロパティのJsonObject</returns>
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }


}

/// <summary>
/// 詳細リストモデル
/// </summary>
public class GachaDetailListDetailModel : Model
{

    //ガチャグループID
    public int _gachaGroupId
    {
        get; private set;
    }

    //開始時刻
    public string _startTime
    {
        get; private set;
    }

    //終了時刻
    public string _endTime
    {
        get; private set;
    }

    //ガチャが該当するタブのID
    public int _tabId
    {
        // Refers to a GachaDetailListTabListModel._tabId, but no lookup between entries and tabs
        // is done in this file.
        get; private set;
    }

    //ガチャ情報
    public GachaInfoModel _gachaInfoModel{ get; private set; }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="jsonObj">パース済のJsonObj</param>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // With a null dictionary nothing is set, and _gachaInfoModel stays null. The root model
        // then adds that null to its flat list.
        if (jsonObj != null)
        {
            //ガチャグループID
            _gachaGroupId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GACHA_GROUP_ID);
            //開始時刻
            _startTime = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.START_TIME);
            //終了時刻
            _endTime = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.END_TIME);
            //ガチャが該当するタブのID
            _tabId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.TAB_ID);

            //ガチャ情報
            Dictionary<string, object> gachaInfoModelJsonObj = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GACHA_INFO);

            // A GachaInfoModel is created even when the GACHA_INFO sub-object is absent. Its
            // DeSerialize skips all reading for a null argument, so the model then holds only
            // default values.
            _gachaInfoModel = new GachaInfoModel();
            _gachaInfoModel.DeSerialize(gachaInfoModelJsonObj);
            // GachaInfoModel.DeSerialize never sets _imageid, so this call is what gives it the
            // entry's group ID. GachaDetailImageModel later copies the value into its _id.
            _gachaInfoModel.setImageID(_gachaGroupId);

        }
    }
    
    
    /// <summary>
    /// Json化して返却する
    /// </summary>
    /// <returns>プロパティのJsonObject</returns>
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }


    /// <summary>
    /// 限定バナー表示クリック
    /// </summary>
    private UniRx.Subject<GachaInfoModel> _onClickOpenRestrictedImage;
    
    /// <summary>
    /// Only pushes the model once OnClickOpenRestrictedImageAsObservable has been called. Before
    /// that the subject is null, and a click is silently dropped.
    /// </summary>
    public void OpenRestrictedImage(GachaInfoModel model)
    {
        if (_onClickOpenRestrictedImage != null)
        {
            _onClickOpenRestrictedImage.OnNext(model);
        }
    }
    
    public IObservable<GachaInfoModel> OnClickOpenRestrictedImageAsObservable()
    {
        // Creates the subject lazily on the first call and returns the same instance afterwards,
        // so all subscribers share one stream per detail model.
        return _onClickOpenRestrictedImage ?? (_onClickOpenRestrictedImage = new UniRx.Subject<GachaInfoModel>());
    }
    
}


/// <summary>
/// ガチャ情報モデル
/// </summary>
public class GachaInfoModel : Model
{
    

    public GachaInfoModel()
    {
        
    }

    //ガチャタイトル
    public string _gachaTitle
    {
        get; private set;
    }

    //必要チケット数
    public int _ticketNum
    {
        get; private set;
    }

    //ガチャカテゴリ
    public Torrenia.Fc.Constants.Gacha.Category _gachaCategory
    {
        get; private set;
    }

    //ガチャカラー
    public Torrenia.Fc.Constants.Gacha.ColorId _colorId
    {
        get; private set;
    }

    //ガチャ概要
    public string _gachaExpla
    {
        get; private set;
    }

    //開始時刻
    public string _startTime
    {
        get; private set;
    }

    //終了時刻
    public string _endTime
    {
        get; private set;
    }

    //期間限定の文言
    public string _priodText
    {
        get; private set;
    }

    //ガチャ詳細画像URL
    public string _detailImg
    {
        get; private set;
    }

    //提供割合ステップガチャか(true ...ステップガチャ、false ...提供割合ガチャ)
    public bool _isstep
    {
        get; private set;
    }
    /// <summary>
    /// Never read from JSON. It is written only by setImageID, which the owning detail entry calls
    /// with its gacha group ID.
    /// </summary>
    public int _imageid{
        get; private set;
    }

    
    /// <summary>
    /// Read from STEPCOUNT during DeSerialize. GachaDetailImageModel uses it as the image count
    /// when _isstep is true.
    /// </summary>
    public int _stepcount{
        get; private set;
    }     
    /// <summary>
    /// Stays 0 unless the JSON contains a PANEL_LIST key. GachaDetailImageModel treats a positive
    /// value as the image count for non-step gachas.
    /// </summary>
    public int _panelcount{
        get; private set;
    }     

    //表記レアリティ
    public GachaRecommendInfoModel _gacharecommendinfomodel
    {
        get; private set;
    }

    //表記レアリティ
    public Dictionary<string, object> _recommendInfoJsonObj
    {
        get; private set;
    }

    //ガチャ詳細情報
    public Dictionary<int, Dictionary<string, object>> _detailDicJsonObj
    {
        get; private set;
    }

    //  すごろくID ステップガチャの時に存在
    public int _sugorokuId
    {
        get; private set;
    }

    //  パネルガチャのパネル情報
    public PanelGachaModel _panelGachaModel
    {
        get; private set;
    }

    //指定したガチャのタイプを取得する
    public int _typeId
    {
        get; private set;
    } 

    //  レストリクションID（=バナーID）
    public int _restrictedId
    {
        get; private set;
    }
    
    //  レストリクション画像のURL
    public string _restrictedUrl
    {
        get; private set;
    }

    //  レストリクションバナーに表示される文言
    public string _restrictedText
    {
        get; private set;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="jsonObj">パース済のJsonObj</param>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // Everything below runs only for a non-null dictionary. With null, every property keeps
        // its default, including a null _gacharecommendinfomodel and _panelGachaModel.
        if (jsonObj != null)
        {
            //ガチャタイトル
            _gachaTitle = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.GACHA_TITLE);
            //必要チケット数
            _ticketNum = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.TICKET_NUM);

            //ガチャカテゴリ
            string strGachaCatogory = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.GACHA_CATEGORY);
            // An unknown category string falls back to Category.POINT instead of throwing.
            // Enum.IsDefined matches member names exactly, so a value that differs only in case
            // also falls back to POINT.
            _gachaCategory = (Enum.IsDefined(typeof(Torrenia.Fc.Constants.Gacha.Category), strGachaCatogory)) ? (Torrenia.Fc.Constants.Gacha.Category)Enum.Parse( typeof(Torrenia.Fc.Constants.Gacha.Category), strGachaCatogory ) : Torrenia.Fc.Constants.Gacha.Category.POINT;

            //ガチャカラー
            int colorId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.COLOR_ID);
            // Same pattern for the color: an integer that is not a defined ColorId value becomes
            // COLOR_DEFAULT. For example, a value that is not a member gives COLOR_DEFAULT, while
            // a defined value is converted with Enum.ToObject.
            _colorId = (Enum.IsDefined(typeof(Torrenia.Fc.Constants.Gacha.ColorId), colorId)) ? (Torrenia.Fc.Constants.Gacha.ColorId)Enum.ToObject( typeof(Torrenia.Fc.Constants.Gacha.ColorId), colorId ) : Torrenia.Fc.Constants.Gacha.ColorId.COLOR_DEFAULT;

            //ガチャ概要
            _gachaExpla = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.GACHA_EXPLA);
            //開始時刻
            _startTime = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.START_TIME);
            //終了時刻
            _endTime = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.END_TIME);
            //期間限定の使用
            _priodText = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.PRIOD_TEXT);
            //詳細画像URL
            _detailImg = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.DETAIL_IMG);

            //表記レアリティ
            _recommendInfoJsonObj = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.RECOMMEND_INFO);

            //  すごろくID
            _sugorokuId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.SUGOROKU_ID);

            //ガチャ詳細情報
            _detailDicJsonObj = JsonObject.GetDicIntegerJsonDicForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.DETAIL_LIST);
            //ステップ情報
            _stepcount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.STEPCOUNT);
            //提供割合ステップガチャか
            _isstep = JsonObject.GetBooleanForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.ISSTEP);

            // A missing detail list only logs, and the loop below is skipped.
            if (_detailDicJsonObj == null)
            {
                Lg.d("ガチャの情報が取得できません");
            }

            //ガチャ詳細情報モデル
            GachaDetailInfo gachaDetailInfoModel = new GachaDetailInfo();

            // One GachaDetailInfo is reused for every entry, so after the loop it holds only the
            // last entry. _stepcount keeps the STEPCOUNT value.
            if (_detailDicJsonObj != null)
            {

                //詳細情報
                foreach (KeyValuePair<int, Dictionary<string, object>> jsonobj in _detailDicJsonObj)
                {
                    gachaDetailInfoModel.DeSerialize(jsonobj.Value);
                   

                }
            }


            //提供割合モデル
            _gacharecommendinfomodel = new GachaRecommendInfoModel();
            // _gacharecommendinfomodel is always a new instance, even when RECOMMEND_INFO is
            // absent. In that case its DeSerialize leaves its card list and provision dictionary
            // null rather than empty.
            _gacharecommendinfomodel.DeSerialize(_recommendInfoJsonObj);

            //  パネル情報
            if (jsonObj.ContainsKey(DefsJsonKey.GachaDetailList.GachaList.GachaInfo.PANEL_LIST))
            {
                _panelGachaModel = new PanelGachaModel();
                // PanelGachaModel receives the whole gacha-info dictionary, not the PANEL_LIST
                // value, so it reads its own keys from this level.
                _panelGachaModel.DeSerialize(jsonObj);
                // Copied from panel_sheet_cnt. GachaDetailImageModel reads this copy rather than
                // _panelGachaModel.
                _panelcount = _panelGachaModel.panel_sheet_cnt;
            }

            _typeId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.GACHA_TYPE_ID);

            //レストリクション関係の情報
            _restrictedId = 0;
            // Like _restrictedId above, these strings are reset on every parse rather than read
            // from the JSON, so values from an earlier parse are cleared.
            _restrictedUrl = string.Empty;
            _restrictedText = string.Empty;


        }
    }

   
    /// <summary>
    /// Can be called before or after DeSerialize, because DeSerialize never touches _imageid.
    /// </summary>
    public void setImageID(int id){
        _imageid = id;
    }
    /// <summary>
    /// This writes _stepcount, the same field DeSerialize reads from STEPCOUNT.
    /// </summary>
    public void setGachaID(int id){
        // A later DeSerialize overwrites whatever is written here with the STEPCOUNT value.
        _stepcount = id;
    }


    /// <summary>
    /// Json化して返却する
    /// </summary>
    /// <returns>プロパティのJsonObject</returns>
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }


    //ガチャタイプ
    public enum GachaType
    {
         /// <summary>
         /// The values are explicit and start at 1, so a zero matches no member. The value 3 stands
         /// for the combination of the other two.
         /// </summary>
         OnlyCharacter = 1,     //キャラ
         OnlyGrashu = 2,        //ぐらしゅ
         CharaAndGrash = 3,     //両方
    }

}


/// <summary>
/// 表記レアリティ情報モデル
/// </summary>
public class GachaRecommendInfoModel : Model
{
    public GachaRecommendInfoModel()
    {
        
    }

    //レア度
    public string _provisionInfo
    {
        get; private set;
    }
    
    
    //レコメンド画像詳細モデル
    public List<GachaRecommendCardDetailModel> _gacharecommendcarddetailmodelList
    {
        get; private set;
    }
    
    
    //表記レアリティ
    public List<Dictionary<string, object>> _cardListJsonObj
    {
        get; private set;
    }

    //表記レアリティ
    public Dictionary<string, List<GachaRecommendInfoProvisionListModel>> _provisionListDic
    {
        get; private set;
    }


    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="jsonObj">パース済のJsonObj</param>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // With a null dictionary nothing is created, and both _gacharecommendcarddetailmodelList
        // and _provisionListDic stay null.
        if (jsonObj != null)
        {

            //レア度
            _provisionInfo = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.RecommendInfo.PROVISION_INFO);
            
            //表記レアリティ
            _cardListJsonObj = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.RecommendInfo.CARD_LIST);
                     

            // Both collections are created before their sources are checked, so with a non-null
            // dictionary they are never null, only possibly empty.
            _gacharecommendcarddetailmodelList = new List<GachaRecommendCardDetailModel>();
            _provisionListDic = new Dictionary<string, List<GachaRecommendInfoProvisionListModel>>();
            // 恒常排出切替リスト
            Dictionary<string, object> providelistobjt = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.RecommendInfo.PROVISION_LIST);
            //  侵食還元のFormatが他とことなるので特殊処理
            if( providelistobjt != null )
            {
                foreach( KeyValuePair<string, object> kvs in providelistobjt)
                {
                    List<GachaRecommendInfoProvisionListModel> provisionModel = new List<GachaRecommendInfoProvisionListModel>();
                    // Each value under PROVISION_LIST must itself be a dictionary that maps names
                    // to element numbers. The as cast turns anything else into null, and the
                    // foreach over a null throws NullReferenceException.
                    foreach (KeyValuePair<string, object> element in kvs.Value as Dictionary<string, object>)
                    {
                        GachaRecommendInfoProvisionListModel subModel = new GachaRecommendInfoProvisionListModel();
                        // Convert.ToInt32 accepts the boxed number whatever numeric type the JSON
                        // parser produced, and it rounds a double to the nearest integer. A string
                        // that is not numeric throws FormatException.
                        subModel.DeSerialize(element.Key, System.Convert.ToInt32(element.Value));
                        provisionModel.Add(subModel);
                    }
                    
                    // Groups with no entries are skipped, so _provisionListDic can have fewer keys
                    // than the JSON object.
                    if(0 < provisionModel.Count)
                    {
                        // The display key adds the entry count to the group name. For example,
                        // group key A with 3 entries becomes "A(3種類)", and that text is the key
                        // under which the list is stored.
                        string listName = kvs.Key + "(" + provisionModel.Count.ToString() + "種類)";
                        _provisionListDic.Add(listName, provisionModel);
                    }
                }
            }
            else
            {
                // A missing list only logs, and _provisionListDic stays an empty dictionary.
                UnityEngine.Debug.Log("出現率表記のリストがありません");
            }


            //詳細情報
            if (_cardListJsonObj != null)
            {
                // One GachaRecommendCardDetailModel is created per card entry, kept in server
                // order.
                foreach (Dictionary<string, object> jsonobj in _cardListJsonObj)
                {
                    GachaRecommendCardDetailModel cardDetailModel = new GachaRecommendCardDetailModel();
                    cardDetailModel.DeSerialize(jsonobj);
                    _gacharecommendcarddetailmodelList.Add(cardDetailModel);
                }
            }
            else
            {
                UnityEngine.Debug.Log("Recommend画像のリストがありません");
            }
        }
    }

    /// <summary>
    /// Json化して返却する
    /// </summary>
    /// <returns>プロパティのJsonObject</returns>
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }

    
}

/// <summary>
/// 恒常排出切替情報モデル
/// </summary>
public class GachaRecommendInfoProvisionListModel
{
    public GachaRecommendInfoProvisionListModel()
    {

    }

    //モジュール部名
    public string _name
    {
        get;
        private set;
    }

    //モジュール部名
    public CardElement.Element _element
    {
        get;
        private set;
    }
    

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="name">名前</param>
    /// <param name="element">属性</param>
    public void DeSerialize(string name = "", int element = 0)
    {
        _name = name;
        // The defaults allow a call with no arguments, which gives an empty name and the result of
        // CardElement.getElementType(0).
        _element = CardElement.getElementType(element);
    }
}


/// <summary>
/// レコメンド画像詳細情報モデル
/// </summary>
public class GachaRecommendCardDetailModel : Model
{
    public GachaRecommendCardDetailModel()
    {
        
    }

    //レアリティ毎のカード
    public int _cardId
    {
        get; private set;
    }

    //レアリティ毎のカード
    public int _evoCardId
    {
        get; private set;
    }

    //  レコメンド画像URL
    public string _recommendUrl
    {
        get; private set;
    }


    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="jsonObj">パース済のJsonObj</param>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // With a null dictionary the IDs stay 0 and the URL stays null.
        if (jsonObj != null)
        {


            _cardId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.RecommendInfo.CardList.CARD_ID);

            _evoCardId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.RecommendInfo.CardList.EVO_CARD_ID);

            _recommendUrl = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.RecommendInfo.CardList.RECOMMEND_URL);


        }
    }

    /// <summary>
    /// Json化して返却する
    /// </summary>
    /// <returns>プロパティのJsonObject</returns>
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }

}



/// <summary>
/// ガチャ詳細情報
/// </summary>
public class GachaDetailInfo : Model
{
    public GachaDetailInfo()
    {
        
    }

    //ガチャグループID
    public int _gachaId
    {
        get; private set;
    }

    //ボタンタイトル
    public string _gachaBtnTitle
    {
        get; private set;
    }

    //ボタンタイトル
    public string _gachaBtnName
    {
        get; private set;
    }

    //　チェック中か
    public bool _isSet
    {
        get; private set;
    }

    //必要単価
    public int _unitPrice
    {
        get; private set;
    }

    //ガチャ数
    public int _gachaCnt
    {
        get; private set;
    }

    //利用ポイント
    public int _usePrice
    {
        get{
            // Computed on every read and never stored, so it always follows the current unit price
            // and count. For example, _unitPrice 300 with _gachaCnt 10 gives 3000. In an unchecked
            // context a product beyond int range wraps.
            return _unitPrice * _gachaCnt;
        }
    }

    //詳細ポップアップURL
    public string _gachaPopupUrl
    {
        get; private set;
    }

    //ウォレットか(true ... ウォレット、false ...ポイント)
    public bool _isWallet
    {
        get; private set;
    }

    //ボタンステータス
    public Torrenia.Fc.Constants.Gacha.GachaButtonStatus _gachaStatus
    {
        get; private set;
    }


    //天井リセット実行済か
    public bool _isBoxReset
    {
        get; private set;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="jsonObj">パース済のJsonObj</param>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        if (jsonObj != null)
        {
            //ガチャグループID
            _gachaId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.DetailList.GACHA_ID);
            //ボタンタイトル
            _gachaBtnTitle = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.DetailList.GACHA_BTN_TITLE);
            //ボタン名
            _gachaBtnName = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.DetailList.GACHA_BTN_NAME);
            //チェック状態
            _isSet = JsonObject.GetBooleanForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.DetailList.SET_FLG);
            //必要単価
            _unitPrice = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.DetailList.UNIT_PRICE);
            //ガチャ数
            _gachaCnt = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.DetailList.GACHA_CNT);
            //詳細ポップアップURL
            _gachaPopupUrl = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.DetailList.GACHA_POPUP_URL);
            //ウォレットか
            _isWallet = JsonObject.GetBooleanForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.DetailList.IS_WALLET);
            
            //ボタンステータス
            int gachaStatus = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.DetailList.GACHA_STATUS);
            // This casts the int directly instead of using Enum.ToObject, and any value that is
            // not a defined GachaButtonStatus becomes SelectGachaCnt.
            _gachaStatus = (Enum.IsDefined(typeof(Torrenia.Fc.Constants.Gacha.GachaButtonStatus), gachaStatus)) ? (Torrenia.Fc.Constants.Gacha.GachaButtonStatus)gachaStatus : Torrenia.Fc.Constants.Gacha.GachaButtonStatus.SelectGachaCnt;
            //天井リセット
            _isBoxReset = JsonObject.GetBooleanForKey(jsonObj, DefsJsonKey.GachaDetailList.GachaList.GachaInfo.DetailList.IS_BOX_RESET);

        }
    }

    /// <summary>
    /// Json化して返却する
    /// </summary>
    /// <returns>プロパティのJsonObject</returns>
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }


}




/// <summary>
/// ガチャ使用アイテム
/// </summary>
public class GachaUseItemModel
{
    public GachaUseItemModel()
    {
        
    }
    
    //必要ポイント数
    public string _useItemNum1
    {
        get; private set;
    }
    
    //所持ポイント数
    public string _useItemNum2
    {
        get; private set;
    }
    
    //ガチャカテゴリ
    public Torrenia.Fc.Constants.Gacha.Category _gachaCategory
    {
        get; private set;
    }


    public ItemModel.ItemId _itemImageId
    {
        get{
            // Derived again on each read from _gachaCategory, so it follows the category captured
            // by the latest DeSerialize.
            return Torrenia.Fc.Gacha.Common.getItemIdFromCategory(_gachaCategory);
        } 
    }
    
    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="infoModel">ガチャ情報</param>
    /// <param name="userPointModel">ユーザーポイント</param>
    public void DeSerialize(GachaInfoModel infoModel, GachaDetailListCategoryUserPointModel userPointModel)
    {
        // Both texts are built by Torrenia.Fc.Gacha.Common from the gacha info and the user-point
        // model. infoModel must be non-null, because its _gachaCategory is read directly on the
        // last line.
        var cmn = new Torrenia.Fc.Gacha.Common();
        _useItemNum1 = cmn.getTextUseItemNum1( infoModel, userPointModel );
        _useItemNum2 = cmn.getTextUseItemNum2( infoModel, userPointModel );
        _gachaCategory = infoModel._gachaCategory;
    }
    
}


/// <summary>
/// Display data for a gacha detail image, copied from one parsed GachaInfoModel by DeSerialize. It
/// must be called after that model's DeSerialize and setImageID.
/// </summary>
public class GachaDetailImageModel
{
    //期間限定文言
    public string _priodText
    {
        get;
        private set;
    }

    //ガチャ種類
    public Torrenia.Fc.Constants.Gacha.Category _category
    {
        get;
        private set;
    }

    //詳細画像URL
    public string _detailImg
    {
        get;
        private set;
    }

    //ガチャ詳細画像ID＊＊ガチャグループIDではない為、注意しましょう
    public int _id
    {
        get;
        private set;
    }

    //画像等の表示枚数
    public int _count
    {
        get;
        private set;
    }


    public bool _isPriod
    {
        get
        {
            // True only when period text exists and the category is not POINT. For example,
            // non-empty text with POINT gives false, and empty text gives false for any category.
            return !(string.IsNullOrEmpty(_priodText) || _category == Torrenia.Fc.Constants.Gacha.Category.POINT);
        }
    }


    public bool _isCardDetail
    {
        get
        {
            // Card details apply only to the WALLET category. Every other category returns false.
            return (_category == Torrenia.Fc.Constants.Gacha.Category.WALLET);
        }
    }

    public void DeSerialize(GachaInfoModel infoModel)
    {
        _priodText = infoModel._priodText;
        _category = infoModel._gachaCategory;
        _detailImg = infoModel._detailImg;
        _id = infoModel._imageid;
        // The image count is chosen in order: a step gacha uses _stepcount, otherwise a positive
        // _panelcount, otherwise 1. For example, _isstep false with _panelcount 4 gives 4, and
        // _isstep true with _stepcount 0 gives 0.
        if( infoModel._isstep == true ){ _count = infoModel._stepcount; }
        else if(0 < infoModel._panelcount) { _count = infoModel._panelcount; }
        else {_count = 1;}

    }
}
