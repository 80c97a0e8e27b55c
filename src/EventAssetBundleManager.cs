/*
 * Loads an event's asset bundle and pulls sprites from it. The bundle name is the Event entry's
 * _topName plus the event id padded to four digits, so id 7 gives _topName + "0007". load(model)
 * must run first, because both sprite getters read the model it stores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventAssetBundleManager : AssetBundleUseBase {

    public enum SpriteType {
        logo,
        bg,
        character,
        explanation_
    }

    private AccumulatedPointsEventModel _model;

    public IEnumerator load(AccumulatedPointsEventModel model){
        _model = model;
        yield return StartCoroutine(load());
    }

    private IEnumerator load(){
        AssetBundleCache.setCache(AssetBundleDataKey.Event, _model._eventModel._assetUrl);
        yield return StartCoroutine(load(_model._eventModel._assetUrl, getAssetBundleData(AssetBundleDataKey.Event)._topName + _model._eventModel._eventId.ToString("0000")));
    }

    public Sprite getSprite(SpriteType type) {
        return getSprite(AssetBundleDataKey.Event, getAssetBundleData(AssetBundleDataKey.Event)._topName + _model._eventModel._eventId.ToString("0000"), type.ToString());
    }

    public Sprite getExplanationSprite(int count){
        // Explanation sprites are named explanation_ plus a two-digit count, so count 3 asks for
        // explanation_03.
        return getSprite(AssetBundleDataKey.Event, getAssetBundleData(AssetBundleDataKey.Event)._topName + _model._eventModel._eventId.ToString("0000"), SpriteType.explanation_.ToString() + count.ToString("00"));
    }
}
