/*
 * Loads and reads chat stamp bundles by group id. Every method builds the bundle name the same
 * way: the ChatsStamp top name plus the id as four digits, so id 7 gives topName + "0007". Sprites
 * for a group therefore come from the bundle loaded under that name. Stamp sprites are named by
 * the stamp id in four digits, so 12 gives "0012"; ids above 9999 produce more digits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Torrenia.Fc.Circle
{
    public class ChatAssetBundleManager : AssetBundleUseBase
    {
        public IEnumerator load(int id, string path)
        {
            yield return StartCoroutine(loadAssetBundle(id, path));
        }

        IEnumerator loadAssetBundle(int id, string path)
        {
            string topName = AssetBundleUseBase.getAssetBundleData(AssetBundleDataKey.ChatsStamp)._topName;
            AssetBundleCache.setCache(AssetBundleDataKey.ChatsStamp, path);
            // setCache records the path under the ChatsStamp key before loading. The load called
            // here is the overload that takes a path and a name.
            yield return StartCoroutine(load(path, topName + id.ToString("0000")));
        }

        public Sprite getIconSprite(int id)
        {
            AssetBundleDataKey key = AssetBundleDataKey.ChatsStamp;
            string name = AssetBundleUseBase.getAssetBundleData(AssetBundleDataKey.ChatsStamp)._topName;
            return getSprite(key, name + id.ToString("0000"), "icon");
        }

        public Sprite getStampSprite(int id, int stampId)
        {
            AssetBundleDataKey key = AssetBundleDataKey.ChatsStamp;
            string name = AssetBundleUseBase.getAssetBundleData(AssetBundleDataKey.ChatsStamp)._topName;
            return getSprite(key, name + id.ToString("0000"), stampId.ToString("0000"));
        }

        public List<Sprite> getStampListSprite(int id)
        {
            AssetBundleDataKey key = AssetBundleDataKey.ChatsStamp;
            string name = AssetBundleUseBase.getAssetBundleData(AssetBundleDataKey.ChatsStamp)._topName;
            // The list atlas is read through the static base helper, while the icon and stamp
            // getters use the instance getSprite.
            return AssetBundleUseBase.getSpriteList(key, name + id.ToString("0000"), "ListAtlas");
        }
    }
}
