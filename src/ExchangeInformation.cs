/*
 * Loads the exchange shop's character and background sprites and parses the response's
 * all_material_list into material models. It shows as many of those models as there are material
 * display slots. The models are kept in a static list that the static lookups read, so they work
 * from any caller without an instance. Until setExchangeInformation has run once, each lookup logs
 * a message and returns null, false or 0. Two animator helpers slide the panel in and out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Torrenia.Fc;

public class ExchangeInformation : MonoBehaviour
{
    // キャラ
    [SerializeField]
    private Image _character;
    // 後ろ
    [SerializeField]
    private Image _bg;
    // アニメーター
    [SerializeField]
    private Animator _animator;
    // 素材情報リスト
    [SerializeField]
    private List<ExchangeMaterialInformation> _exchangeMaterialInformationList;

    // 交換リスト
    private static List<ExchangeMaterialInformationModel> _modelList;

    /// <summary>
    /// 素材の情報をセットする
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    public IEnumerator setExchangeInformation(ApiResult result)
    {
        // キャラクター
        _character.sprite = CommonObject.Instance._ExchangeShopAssetBundleManager.getSprite(ExchangeShopAssetBundleManager.SpriteType.character);

        // BG
        _bg.sprite = CommonObject.Instance._ExchangeShopAssetBundleManager.getSprite(ExchangeShopAssetBundleManager.SpriteType.bg);

        // 交換リストを作る
        List<Dictionary<string, object>> all_material_list = JsonObject.GetListJsonDicForKey(result._data, "all_material_list");
        // A new list replaces the static one on every call, so lookups only see the materials from
        // the latest response.
        _modelList = new List<ExchangeMaterialInformationModel>();

        foreach (Dictionary<string, object> tmpDic in all_material_list)
        {
            // モデル準備
            ExchangeMaterialInformationModel model = new ExchangeMaterialInformationModel();
            // デシリアライズしてセット
            model.DeSerialize(tmpDic);
            _modelList.Add(model);
        }

        // 素材数表示
        for (int i = 0; _exchangeMaterialInformationList.Count > i; i++)
        {
            // モデルの数と表示数であれば終了
            if (_modelList.Count <= i)
            {
                // Stops when the models run out. With 4 slots and 2 models, slots 0 and 1 are
                // filled and slots 2 and 3 keep their old content. Models beyond the slot count
                // are parsed but not shown.
                break;
            }
            // 素材の数量表示
            _exchangeMaterialInformationList[i].set(_modelList[i]);
        }

        // The single yield only lets callers run this through StartCoroutine; all the work above
        // completes before it.
        yield return true;
    }

    /**
     * スライドイン アニメーション
     */
    public void animetionInSide()
    {
        // The slide-in starts only from the resting state on layer 0, so calls made while the
        // panel is already in or moving are ignored. A crossfade duration of 0 switches state at
        // once.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsName("DefaultPosition")) {
            _animator.CrossFade("MoveInSide", 0);
        }
    }

    /**
     * スライドアウト アニメーション
     */
    public void animetionOutSide()
    {
        // The slide-out begins only from the MoveInSide state, so it pairs with animetionInSide.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsName("MoveInSide")) {
            _animator.CrossFade("MoveOutSide", 0);
        }
    }

    /**
     * モデルがあるか
     */
    private static bool isExistModelList()
    {
        // null判定
        if (_modelList != null)
        {
            // nullでなければ終了
            return true;
        }
        // Every static lookup below goes through this check and falls back to its default when it
        // fails.
        Lg.d("モデルが準備されておりません。");
        return false;
    }

    /**
     * 素材の情報を取得
     */
    public static ExchangeMaterialInformationModel getMaterialInformation(int itemId)
    {
        // モデルがあるかどうか
        if (isExistModelList())
        {
            // データがあれば取得する
            foreach (ExchangeMaterialInformationModel model in _modelList)
            {
                // アイテムIDが一致すれば値を入れる
                if (model._id == itemId)
                {
                    // 値を返す
                    return model;
                }
            }
        }
        // 無ければnullを返す
        return null;
    }

    /**
     * 素材交換可能か
     */
    public static bool getMaterialExchangeable(int itemId, int price)
    {
        // モデルがあるかどうか
        if (isExistModelList())
        {
            return (price > getMaterialInformation(itemId)._num) ? true : false;
        }
        return false;
    }
    
    /**
     * 素材交換可能か
     */
    public static int getMaxExchangeCount(int itemId, int price)
    {
        // モデルがあるかどうか
        if (isExistModelList())
        {
            // 最大で交換できる数を算出
            return getMaterialInformation(itemId)._num / price;
        }
        // Integer division counts whole exchanges only: 250 held at price 100 returns 2. With no
        // model list the result is 0.
        return 0;
    }

    /**
     * ウォレット >  支払いウォレットか
     */
    public static bool isPayWallet(int itemId)
    {
        // モデルがあるかどうか
        if (isExistModelList())
        {
            // 現在のデータ取得
            ExchangeMaterialInformationModel materialInformation = getMaterialInformation(itemId);
            // 一致していたらtrue
            return (materialInformation._mainCategory == ItemModel.Category.WALLET && materialInformation._subCategory == ItemModel.SubCategory.PAY) ? true : false;
        }
        // Returns true only when the material's main category is WALLET and its sub category is
        // PAY. Otherwise, or with no model list, it returns false.
        return false;
    }
}
