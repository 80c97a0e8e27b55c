/*
 * Caches thumbnail sprites for cards, items and equipment, along with placeholder and frame
 * sprites, mostly in static dictionaries that every instance shares. The registration and
 * in-flight sets are per instance. initialize reads the fixed sprites from the base class's _atlas
 * and builds the element-by-rarity frame tables that the static frame getters index into.
 * GetThumbnail serves one sprite per call: it checks the per-sprite cache, then an already loaded
 * atlas list, and only then loads the atlas through the asset bundle managers and retries before
 * passing the result to the observer. loadCardSprite and loadEquipmentSprite instead treat ids in
 * blocks of 40 per atlas and register every sprite of each unregistered block. The static get and
 * is methods only read what those loads cached, and clear empties the atlas and sprite caches but
 * keeps the frame tables and placeholder sprites.
 */
using UnityEngine;

namespace Torrenia.Fc.SpriteCache
{
	using System.Collections;
	using System.Collections.Generic;
    using System.Linq;

    using Torrenia.Fc.Card;

    using EquipmentElement = Torrenia.Fc.Equipment.EquipmentElement;


    /// <summary>
    /// スプライトキャッシュ
    /// </summary>
    public class ThumbnailSpriteCache : SpriteCacheBase
    {
        /// <summary>
        /// Assetbudnleの読み込みをしてるかに見る記録用リスト
        /// </summary>
        private HashSet<string> LoadingAssetBundle = new HashSet<string>();

        private static readonly string LIMITBREAK_COUNT_PATH = "LimitBreakCount_";

        //TextureやSpriteはサイズが大きいので、同名のものが重複して転送されないよう、通信の開始と完了関係なく名前での管理もしておく
        /// <summary>
        /// 登録済のキャラクリストからキー名検索してデータを返すためのセット.
        /// </summary>
        private HashSet<string> registeredCardList = new HashSet<string>();
        /// <summary>
        /// Like registeredCardList, this holds the first id of each equipment atlas as a decimal
        /// string (for example "41") once loadEquipmentSpriteInternal has registered it, so
        /// loadEquipmentSprite skips that atlas on later calls.
        /// </summary>
        private HashSet<string> registeredEquipmentList = new HashSet<string>();
        /// <summary>
        /// Emptied by clear together with the card and equipment sets.
        /// </summary>
        private HashSet<string> registeredItemList = new HashSet<string>();
        private HashSet<string> registeredItemListByType = new HashSet<string>();

        //Atlas list
        /// <summary>
        /// カードのスプライト.
        /// </summary>
        private static Dictionary<string, List<Sprite>> _cardAtlasList = new Dictionary<string, List<Sprite>>();
        /// <summary>
        /// Keyed by the atlas name EquipmentAssetBundleManager gives for an id, with that atlas's
        /// sprite list as the value. Only LoadEquipmentAtlas adds entries, and a null list stored
        /// here makes registeredEquipmentAtlas return null.
        /// </summary>
        private static Dictionary<string, List<Sprite>> _equipmentAtlasList = new Dictionary<string, List<Sprite>>();
        /// <summary>
        /// Filled by LoadItemAtlas with the Default thumbnail variant of each item atlas.
        /// </summary>
        private static Dictionary<string, List<Sprite>> _itemAtlasList = new Dictionary<string, List<Sprite>>();

        /// <summary>
        /// getCardSprite keys entries by the id formatted with "0000", while loadCardSpriteInternal
        /// keys them by sprite name. An entry from the bulk load is found by the padded-id lookups
        /// only where the sprite's name equals that padded id.
        /// </summary>
        private static Dictionary<string, Sprite> _cardSpriteList = new Dictionary<string, Sprite>();
        private static Dictionary<string, Sprite> _equipmentSpriteList = new Dictionary<string, Sprite>();
        /// <summary>
        /// Filled by GetThumbnail's item path, whereas the static item getters read
        /// _itemSpriteListByType instead.
        /// </summary>
        private static Dictionary<string, Sprite> _itemSpriteList = new Dictionary<string, Sprite>();
        /// <summary>
        /// Item sprites grouped by ThumbnailType. getItemThumbnailSprite and isItemThumbnailSprite
        /// look here first by type, then by padded id.
        /// </summary>
        private static Dictionary<ItemAssetBundleManager.ThumbnailType, Dictionary<string, Sprite>> _itemSpriteListByType = new Dictionary<ItemAssetBundleManager.ThumbnailType, Dictionary<string, Sprite>>();

        /// <summary>
        /// Built by setElementFrameSprite with one inner table per element value, each holding a
        /// frame for every rarity value. getThumbnailFrameSprite indexes both levels directly.
        /// </summary>
        private static Dictionary<ElementInfo.Element, Dictionary<RarityInfo.CardRarity, Sprite>> _frameSpriteList = new Dictionary<ElementInfo.Element, Dictionary<RarityInfo.CardRarity, Sprite>>();
        /// <summary>
        /// Built by setEquipFrameSprite and indexed directly by getThumbnailEquipFrameSprite.
        /// </summary>
        private static Dictionary<EquipmentElement.Element, Dictionary<RarityInfo.CardRarity, Sprite>> _frameEquipSpriteList = new Dictionary<EquipmentElement.Element, Dictionary<RarityInfo.CardRarity, Sprite>>();

        /// <summary>
        /// コモンアトラス
        /// </summary>
        private static Sprite _blankThumbnail;
        /// <summary>
        /// These, like _blankThumbnail, stay null until initialize reads them from _atlas.
        /// _hiddenThumbnail is also the fallback the static getters return for uncached ids.
        /// </summary>
        private static Sprite _hiddenThumbnail;
        private static Sprite _noEquipmentFrame;
        private static Sprite _defaultFrame;
        private static Sprite _deluxeFrame;
        private static Sprite _allRounderBossFrame;
        private static Sprite _fighterBossFrame;
        private static Sprite _speederBossFrame;

        /// <summary>
        /// ブランクサムネイル
        /// </summary>
        /// <value>The blank thumbnail.</value>
        public static Sprite _BlankThumbnail
        {
            get { return _blankThumbnail; }
        }

        public static Sprite _HiddenThumbnail
        {
            get { return _hiddenThumbnail; }
        }

        /// <value>The no equipment frame.</value>
        public static Sprite _NoEquipmentFrame
        {
            get { return _noEquipmentFrame; }
        }

        /// <summary>
        /// Gets the default frame.
        /// </summary>
        /// <value>The default frame.</value>
        public static Sprite _DefaultFrame
        {
            get { return _defaultFrame; }
        }

        /// <summary>
        /// DeluxeのFrame.
        /// </summary>
        public static Sprite _DeluxeFrame
        {
            get { return _deluxeFrame; }
        }

        /// <summary>
        /// オールラウンダーのBossFrame.
        /// </summary>
        public static Sprite _AllRounderBossFrame
        {
            get { return _allRounderBossFrame; }
        }

        /// <summary>
        /// ファイターのBossFrame.
        /// </summary>
        public static Sprite _FighterBossFrame
        {
            get { return _fighterBossFrame; }
        }

        /// <summary>
        /// スピーダーのBossFrame.
        /// </summary>
        public static Sprite _SpeederBossFrame
        {
            get { return _speederBossFrame; }
        }


        /// <summary>
        /// Reads the placeholder and boss frame sprites by fixed names, then fills both frame
        /// tables. The frame getters depend on those tables, so this must run before them, and
        /// calling it again overwrites the static fields.
        /// </summary>
        public override void initialize()
        {
            _blankThumbnail = _atlas.GetSprite("BlankThumbnail");
            _hiddenThumbnail = _atlas.GetSprite("HiddenThumbnail");
            _noEquipmentFrame = _atlas.GetSprite("EquipmentBlank");
            _defaultFrame = _atlas.GetSprite("DefaultFrame");

            _deluxeFrame = _atlas.GetSprite("DeluxeFrame");

            _allRounderBossFrame = _atlas.GetSprite("AllRounderBossFrame");
            _fighterBossFrame = _atlas.GetSprite("FighterBossFrame");
            _speederBossFrame = _atlas.GetSprite("SpeederBossFrame");

            //属性と装備属性の2種類の枠スプライトを設定する
            this.setElementFrameSprite();
            this.setEquipFrameSprite();
        }

        /// <summary>
        /// AssetBundle読み込み
        /// </summary>
        /// <returns></returns>
        /// <param name="type"></param>
        /// <param name="id"></param>
        public IEnumerator loadAseetBundle(ItemType type, int id)
        {
            // This only asks the matching manager to load the bundle for id, passing true where
            // the atlas loaders pass false. It caches nothing itself, and an unlisted type
            // finishes without loading.
            switch (type)
            {
                case ItemType.Card:
                    //ロード
                    yield return CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, id, true);
                    break;
                case ItemType.Item:
                    //ロード
                    yield return CommonObject.Instance._ItemAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.Item, id, true);
                    break;
                case ItemType.Equipment:
                    //ロード
                    yield return CommonObject.Instance._EquipAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.EquipmentThumbnail, id, true);
                    break;
                default:
                    break;
            }

            yield break;
        }

        /// <summary>
        /// サムネイルSpriteの取得
        /// </summary>
        /// <returns></returns>
        /// <param name="observer"></param>
        /// <param name="type"></param>
        /// <param name="id"></param>
        public IEnumerator GetThumbnail(System.IObserver<Sprite> observer, ItemType type, int id)
        {
            // Stays null for an unlisted type, so the observer then receives null.
            Sprite tmpSprite = null;

            switch (type)
            {
                case ItemType.Card:
                    //サムネイルの読み込み
                    tmpSprite = this.getCardSprite(id);

                    // A miss means neither the sprite nor its atlas was cached, so the atlas is
                    // loaded and the lookup repeated once. The second lookup can still give null
                    // if the atlas has no sprite named after the padded id.
                    if (tmpSprite == null)
                    {
                        yield return StartCoroutine(this.LoadCardAtlas(id));
                        tmpSprite = this.getCardSprite(id);
                    }
                    break;
                case ItemType.Item:
                    tmpSprite = this.getItemSprite(id);
                    if (tmpSprite == null)
                    {
                        yield return StartCoroutine(this.LoadItemAtlas(id));
                        tmpSprite = this.getItemSprite(id);
                    }
                    break;
                case ItemType.Equipment:
                    tmpSprite = this.getEquipmentSprite(id);
                    if (tmpSprite == null)
                    {
                        yield return StartCoroutine(this.LoadEquipmentAtlas(id));
                        tmpSprite = this.getEquipmentSprite(id);
                    }
                    break;
                default:
                    Debug.Log("Typeの指定がありません");
                    break;
            }

            // Every branch reaches this pair, so each call emits exactly one value, possibly null,
            // followed by completion.
            observer.OnNext(tmpSprite);
            observer.OnCompleted();
            yield return null;
        }

        #region CardThumbnail

        /// <summary>
        /// カードサムネイルの取得
        /// </summary>
        /// <returns></returns>
        /// <param name="id"></param>
        private Sprite getCardSprite(int id)
        {
            //個別のテクスチャが欲しい場合.
            if (_cardSpriteList.ContainsKey(id.ToString("0000")))
            {
                // The "0000" format zero-pads to at least four digits: 7 becomes "0007", while
                // 12345 stays "12345".
                return _cardSpriteList[id.ToString("0000")];
            }

            //IDから保存先Atlas番号を取得
            string atlasName = CardAssetBundleManager.getCardThumbnailSpriteAtlasName(id);

            //該当のAtlasがロード済みなら、そのAtlasからパーツを読み出す
            if (_cardAtlasList.ContainsKey(atlasName))
            {
                // The atlas is already loaded, but this id has no cached sprite yet, so it is
                // picked from the atlas and cached.
                return this.registeredCardAtlas(id, atlasName);
            }

            return null;
        }

        /// <summary>
        /// Searches the loaded atlas for a sprite named after the padded id and caches whatever
        /// Find returns under that key, even null, so later lookups return that entry without
        /// searching again. getCardSprite calls it only after finding no padded key, which keeps
        /// Add from meeting a duplicate. The caller must also have confirmed that atlasName is in
        /// _cardAtlasList, since the indexer throws otherwise.
        /// </summary>
        private Sprite registeredCardAtlas(int id, string atlasName)
        {
            var targetAtlas = _cardAtlasList[atlasName];
            if (targetAtlas != null && !_cardSpriteList.ContainsKey(id.ToString()))
            {
                //該当のアトラスからサムネイルを取得してキャッシュ、インスタンスを作成
                var tmpSprite = targetAtlas.Find(x => x.name == id.ToString("0000"));
                _cardSpriteList.Add(id.ToString("0000"), tmpSprite);

                return _cardSpriteList[id.ToString("0000")];
            }

            return null;
        }

        

        /// <summary>
        /// アトラス番号からアトラス内のスプライトを登録.
        /// </summary>
        /// <returns>The cahrcater atlas.</returns>
        /// <param name="id">Identifier.</param>
        private IEnumerator LoadCardAtlas(int id)
        {
            //カードIDから対象のScriptableオブジェクトの名前を取得
            var atlasName = CardAssetBundleManager.getCardThumbnailSpriteAtlasName(id);

            //対象のオブジェクトをロード
            while (LoadingAssetBundle.Contains(atlasName)) yield return null;
            // Waiting first means a second request for the same atlas resumes after the first has
            // added it. This check then skips the load, so Add never receives a duplicate atlas
            // name.
            if (!_cardAtlasList.ContainsKey(atlasName))
            {
                // The name is marked before the first yield so that other coroutines on this
                // instance spin in the loop above. The set is shared by card, item and equipment
                // loads and is keyed only by atlas name.
                this.LoadingAssetBundle.Add(atlasName);

                yield return CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, id, false);

                // Reads the atlas's sprite list from the manager once the bundle load has
                // finished. A null list is stored as is.
                var tmpList = CardAssetBundleManager.getCardThumbnailSpriteAtlas(id);
                _cardAtlasList.Add(atlasName, tmpList);

                this.LoadingAssetBundle.Remove(atlasName);
            }

            yield return null;
        }
        #endregion

        #region Item

        /// <summary>
        /// Same two-step lookup as getCardSprite, run against the item caches and
        /// ItemAssetBundleManager's atlas naming.
        /// </summary>
        private Sprite getItemSprite(int id)
        {
            //個別のテクスチャが欲しい場合.
            if (_itemSpriteList.ContainsKey(id.ToString("0000")))
            {
                return _itemSpriteList[id.ToString("0000")];
            }

            //IDから保存先Atlas番号を取得
            string atlasName = ItemAssetBundleManager.getItemThumbnailSpriteAtlasName(id);

            //該当のAtlasがロード済みなら、そのAtlasからパーツを読み出す
            if (_itemAtlasList.ContainsKey(atlasName))
            {
                return this.registeredItemAtlas(id, atlasName);
            }

            return null;
        }

        /// <summary>
        /// Same as registeredCardAtlas for items: a sprite that is not found is cached as null
        /// under its padded id.
        /// </summary>
        private Sprite registeredItemAtlas(int id, string atlasName)
        {
            var targetAtlas = _itemAtlasList[atlasName];
            if (targetAtlas != null && !_itemSpriteList.ContainsKey(id.ToString()))
            {
                //該当のアトラスからサムネイルを取得してキャッシュ、インスタンスを作成
                var tmpSprite = targetAtlas.Find(x => x.name == id.ToString("0000"));
                _itemSpriteList.Add(id.ToString("0000"), tmpSprite);

                return _itemSpriteList[id.ToString("0000")];
            }

            return null;
        }

        /// <summary>
        /// アイテムのアトラス読み込み&キャッシュ
        /// </summary>
        /// <returns></returns>
        /// <param name="id"></param>
        private IEnumerator LoadItemAtlas(int id)
        {
            //アイテムIDから対象のScriptableオブジェクトの名前を取得
            var atlasName = ItemAssetBundleManager.getItemThumbnailSpriteAtlasName(id);

            //対象のオブジェクトをロード
            while (LoadingAssetBundle.Contains(atlasName)) yield return null;
            // Same wait-then-check pattern as LoadCardAtlas, keeping duplicate names out of
            // _itemAtlasList.
            if (!_itemAtlasList.ContainsKey(atlasName))
            {
                this.LoadingAssetBundle.Add(atlasName);

                yield return CommonObject.Instance._ItemAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.Item, id, false);

                // Only the Default thumbnail variant is read here, and its sprites later go into
                // _itemSpriteList, not into _itemSpriteListByType.
                var tmpList = ItemAssetBundleManager.getItemThumbnailSpriteAtlas(id, ItemAssetBundleManager.ThumbnailType.Default);
                _itemAtlasList.Add(atlasName, tmpList);

                this.LoadingAssetBundle.Remove(atlasName);
            }

            yield return null;
        }
        #endregion

        #region Equipment

        /// <summary>
        /// Same two-step lookup as getCardSprite, run against the equipment caches.
        /// </summary>
        private Sprite getEquipmentSprite(int id)
        {
            //個別のテクスチャが欲しい場合.
            if (_equipmentSpriteList.ContainsKey(id.ToString("0000")))
            {
                return _equipmentSpriteList[id.ToString("0000")];
            }

            //IDから保存先Atlas番号を取得
            string atlasName = EquipmentAssetBundleManager.getEquipmentThumbnailSpriteAtlasName(id);

            //該当のAtlasがロード済みなら、そのAtlasからパーツを読み出す
            if (_equipmentAtlasList.ContainsKey(atlasName))
            {
                return this.registeredEquipmentAtlas(id, atlasName);
            }

            return null;
        }

        /// <summary>
        /// Same as registeredCardAtlas for equipment, including caching a null result under the
        /// padded id.
        /// </summary>
        private Sprite registeredEquipmentAtlas(int id, string atlasName)
        {
            var targetAtlas = _equipmentAtlasList[atlasName];
            if (targetAtlas != null && !_equipmentSpriteList.ContainsKey(id.ToString()))
            {
                //該当のアトラスからサムネイルを取得してキャッシュ、インスタンスを作成
                var tmpSprite = targetAtlas.Find(x => x.name == id.ToString("0000"));
                _equipmentSpriteList.Add(id.ToString("0000"), tmpSprite);

                return _equipmentSpriteList[id.ToString("0000")];
            }

            return null;
        }

        /// <summary>
        ///Equipmentのアトラス読み込み&キャッシュ
        /// </summary>
        /// <returns></returns>
        /// <param name="id"></param>
        private IEnumerator LoadEquipmentAtlas(int id)
        {
            //アイテムIDから対象のScriptableオブジェクトの名前を取得
            var atlasName = EquipmentAssetBundleManager.getEquipmentThumbnailSpriteAtlasName(id);

            //対象のオブジェクトをロード
            while (LoadingAssetBundle.Contains(atlasName)) yield return null;
            if (!_equipmentAtlasList.ContainsKey(atlasName))
            {
                this.LoadingAssetBundle.Add(atlasName);

                yield return CommonObject.Instance._EquipAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.EquipmentThumbnail, id, false);

                // Same read-after-load step as the card path, storing even a null list under the
                // atlas name.
                var tmpList = EquipmentAssetBundleManager.getEquipmentThumbnailSpriteAtlas(id);
                _equipmentAtlasList.Add(atlasName, tmpList);

                this.LoadingAssetBundle.Remove(atlasName);
            }

            yield return null;
        }
        #endregion


        #region 全件ロード, 全件登録処理

        /// <summary>
        /// カード全件ロードして取得
        /// </summary>
        /// <returns></returns>
        public IEnumerator loadCardSprite(List<int> idList)
        {
            // Maps each id to its 1-based block number at 40 ids per block, which is the ceiling
            // of id/40. For example, ids 1 to 40 give 1, 41 and 80 give 2, and 81 gives 3.
            // Distinct then leaves one entry per block.
            var selectList = idList.Select(arg => this.getAtlasCount(arg, 40)).Distinct().ToList();

            //登録済みでないものがあるかどうかの確認
            var selectMinCardIdList = selectList.Select(arg => ((arg - 1) * 40 + 1)).Where(arg => this.isRegister(arg.ToString(), this.registeredCardList)).ToList();
            // The previous line turned each block number n into its first id, (n-1)*40+1 (block 2
            // gives 41), and kept only those absent from registeredCardList, because isRegister
            // returns true for absent names. If none are left, nothing is loaded.
            if (0 >= selectMinCardIdList.Count) yield break;

            //登録していないAssetBundleの読み込み
            yield return CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, selectMinCardIdList);

            //登録してなかったAssetBundleを登録する
            var observer = selectMinCardIdList.Select(arg => UniRx.Observable.FromCoroutine(() => this.loadCardSpriteInternal(arg)));
            // Each unregistered block gets its own loadCardSpriteInternal coroutine. The
            // coroutines are wrapped as observables, zipped and awaited here as one, so this
            // coroutine resumes after they have run.
            yield return UniRx.Observable.StartAsCoroutine(UniRx.Observable.Zip(observer));
        }

        /// <summary>
        /// Assetbundleの数分だけ登録する
        /// </summary>
        /// <returns>The character image internal.</returns>
        private IEnumerator loadCardSpriteInternal(int id)
        {
            // id is the first id of a block, and the manager returns the sprite list of the atlas
            // holding it.
            var tmpList = CardAssetBundleManager.getCardThumbnailSpriteAtlas(id);
            if(tmpList != null)
            {
                foreach (var tmpSprite in tmpList)
                {
                    // Entries are keyed by sprite name, and an existing entry is kept. A sprite
                    // already cached by GetThumbnail or an earlier load is therefore not replaced,
                    // and Add cannot throw.
                    if (!_cardSpriteList.ContainsKey(tmpSprite.name))
                    {
                        _cardSpriteList.Add(tmpSprite.name, tmpSprite);
                    }
                    // Yields after each sprite, so registering a large atlas is spread over
                    // frames.
                    yield return null;
                }

                // Recorded only when the list was non-null, so a block whose atlas came back null
                // is tried again on the next loadCardSprite.
                this.registeredCardList.Add(id.ToString());
            }

            yield return true;
        }

        /// <summary>
        /// Assetbundleの数分だけ登録する
        /// </summary>
        /// <returns>The character image internal.</returns>
        public IEnumerator loadEquipmentSprite(List<int> idList)
        {
            // Uses the same 40-id blocks and first-id filtering as loadCardSprite, checked against
            // registeredEquipmentList.
            var selectList = idList.Select(arg => this.getAtlasCount(arg, 40)).Distinct().ToList();

            //登録済みでないものがあるかどうかの確認
            var selectMinEquipmentIdList = selectList.Select(arg => ((arg - 1) * 40 + 1)).Where(arg => this.isRegister(arg.ToString(), this.registeredEquipmentList)).ToList();
            if (0 >= selectMinEquipmentIdList.Count) yield break;

            //登録していないAssetBundleの読み込み
            yield return CommonObject.Instance._EquipAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.EquipmentThumbnail, selectMinEquipmentIdList);

            //登録してなかったAssetBundleを登録する
            var observer = selectMinEquipmentIdList.Select(arg => UniRx.Observable.FromCoroutine(() => this.loadEquipmentSpriteInternal(arg)));
            yield return UniRx.Observable.StartAsCoroutine(UniRx.Observable.Zip(observer));
        }

        /// <summary>
        /// Assetbundleの数分だけ登録する
        /// </summary>
        /// <returns>The character image internal.</returns>
        private IEnumerator loadEquipmentSpriteInternal(int id)
        {
            // Unlike the card version, this adds the whole atlas without yielding between sprites.
            var tmpList = EquipmentAssetBundleManager.getEquipmentThumbnailSpriteAtlas(id);
            if (tmpList != null)
            {
                foreach (var tmpSprite in tmpList)
                {
                    if (!_equipmentSpriteList.ContainsKey(tmpSprite.name))
                    {
                        _equipmentSpriteList.Add(tmpSprite.name, tmpSprite);
                    }
                }

                // As with cards, the block is marked registered only when its atlas list was
                // non-null.
                this.registeredEquipmentList.Add(id.ToString());
            }

            yield return true;
        }

        /// <summary>
        /// idsからリストに登録されているかの判定
        /// </summary>
        /// <returns><c>true</c>, if register was ised, <c>false</c> otherwise.</returns>
        /// <param name="fileName">File name.</param>
        /// <param name="list">List.</param>
        private bool isRegister(string fileName, HashSet<string> list)
        {
            // A linear scan by string equality that returns false when fileName is in the set and
            // true when it is not. The bulk loaders use that result to keep only unregistered
            // blocks.
            foreach (var tmpId in list)
            {
                if (tmpId.Equals(fileName))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 何枚アトラスになっているのかを取得
        /// </summary>
        /// <returns>The atlas count.</returns>
        /// <param name="id">Identifier.</param>
        /// <param name="atlasSetMaxCnt">Atlas set max count.</param>
        private int getAtlasCount(int id, int atlasSetMaxCnt)
        {
            // Computes ceiling(id / atlasSetMaxCnt) through doubles. For id 41 with 40, calc is
            // 1.025 and floor is 1; a fraction remains, so 2 is returned. For id 80, calc is 2.0
            // with no fraction, so 2 is returned.
            var calc = (double)id / (double)atlasSetMaxCnt;
            var floor = (int)System.Math.Floor(calc);
            return isSurplusValue(calc) ? floor + 1 : (int)calc;
        }

        /// <summary>
        /// isSurplus
        /// </summary>
        /// <returns><c>true</c>, if surplus value was ised, <c>false</c> otherwise.</returns>
        /// <param name="dValue">D value.</param>
        private bool isSurplusValue(double dValue)
        {
            // True when dValue has a non-zero fractional part, for example true for 1.025 and
            // false for 2.0.
            return (dValue - System.Math.Floor(dValue) != 0) ? true : false;
        }
        #endregion

        #region FrameSprite処理

        /// <summary>
        /// ElementのFrame画像を設定する
        /// </summary>
        private void setElementFrameSprite()
        {
            //属性にパターンの数を取得和
            var element = System.Enum.GetValues(typeof(ElementInfo.Element));
            // Enum.GetValues lists every declared member, so the table gets an inner table per
            // element and an entry per rarity.
            var rarity = System.Enum.GetValues(typeof(RarityInfo.CardRarity));

            foreach (var ele in element)
            {
                var tmpDic = new Dictionary<RarityInfo.CardRarity, Sprite>();
                foreach (var rar in rarity)
                {
                    //属性取得
                    var eleStr = ElementInfo.getElementType((int)ele).ToString();
                    //レア度取得
                    var rarStr = RarityInfo.getThumbnailFrameRarityToInt((int)rar).ToString();
                    // Sprite names take the form "<element type>_<frame rarity number>", both
                    // mapped through ElementInfo and RarityInfo. Rarities that map to the same
                    // number therefore share one frame sprite.
                    tmpDic.Add((RarityInfo.CardRarity)(int)rar, _atlas.GetSprite(eleStr + "_" + rarStr));
                }
                // A second run replaces the entries of an earlier one, since clear does not
                // empty this table.
                _frameSpriteList[(ElementInfo.Element)(int)ele] = tmpDic;
            }
        }
        /// <summary>
        /// Element装備のFrame画像を設定する
        /// </summary>
        private void setEquipFrameSprite()
        {
            var element = System.Enum.GetValues(typeof(EquipmentElement.Element));
            var rarity = System.Enum.GetValues(typeof(RarityInfo.CardRarity));

            foreach (var ele in element)
            {
                var tmpDic = new Dictionary<RarityInfo.CardRarity, Sprite>();
                foreach (var rar in rarity)
                {
                    // Skips a rarity value already added. Enum.GetValues yields a value again when
                    // two rarity names share it, and Add would throw on the repeat.
                    if (tmpDic.ContainsKey((RarityInfo.CardRarity)(int)rar)) continue;

                    //レア度取得
                    var rarStr = RarityInfo.getThumbnailFrameRarityToInt((int)rar).ToString();
                    // Element None uses the EquipmentExp_ frames, while every other element shares
                    // the same Equipment_ frame for a given rarity.
                    if ((EquipmentElement.Element)(int)ele == EquipmentElement.Element.None)
                    {
                        tmpDic.Add((RarityInfo.CardRarity)(int)rar, _atlas.GetSprite("EquipmentExp_" + rarStr));
                    }
                    else
                    {
                        tmpDic.Add((RarityInfo.CardRarity)(int)rar, _atlas.GetSprite("Equipment_" + rarStr));
                    }
                }

                // As with card frames, a second call replaces the entries of an earlier one.
                _frameEquipSpriteList[(EquipmentElement.Element)(int)ele] = tmpDic;
            }
        }

        #endregion

        #region get統合

        /// <summary>
        /// サムネイルが登録されているかどうかをチェック
        /// </summary>
        /// <returns><c>true</c>, if thumbnail sprite was ised, <c>false</c> otherwise.</returns>
        public static bool isThumbnailSprite(int id, ItemType type, ItemAssetBundleManager.ThumbnailType itemType)
        {
            // itemType is used only for items, and any other unlisted type returns false.
            switch (type)
            {
                case ItemType.Card:
                    return isCardThumbnailSprite(id);
                case ItemType.Equipment:
                    return isEquipmentThumbnailSprite(id);
                case ItemType.Item:
                    return isItemThumbnailSprite(id, itemType);
                default:
                    return false;
            }
        }

        /// <summary>
        /// サムネイルSpriteの取得
        /// </summary>
        public static Sprite getCardThumbnailSprite(int cardId)
        {
            // Reads the cache only and never loads. An uncached card gives _hiddenThumbnail, which
            // is itself null before initialize.
            return (_cardSpriteList.ContainsKey(cardId.ToString("0000")))
                ? _cardSpriteList[cardId.ToString("0000")] : _hiddenThumbnail;
        }

        /// <summary>
        /// サムネイルSpriteが登録されているかをチェック.
        /// </summary>
        public static bool isCardThumbnailSprite(int cardId)
        {
            return (_cardSpriteList.ContainsKey(cardId.ToString("0000"))) ? true : false;
        }

        /// <summary>
        /// サムネイルSpriteの取得.
        /// </summary>
        public static Sprite getEquipmentThumbnailSprite(int equipmentId)
        {
            return (_equipmentSpriteList.ContainsKey(equipmentId.ToString("0000")))
                ? _equipmentSpriteList[equipmentId.ToString("0000")] : _hiddenThumbnail;
        }

        /// <summary>
        /// サムネイルSpriteが登録されているかをチェック.
        /// </summary>
        public static bool isEquipmentThumbnailSprite(int equipmentId)
        {
            return (_equipmentSpriteList.ContainsKey(equipmentId.ToString("0000"))) ? true : false;
        }

        /// <summary>
        /// アイテム
        /// </summary>
        public static Sprite getItemThumbnailSprite(int itemId, ItemAssetBundleManager.ThumbnailType type)
        {
            // Checks the type's table first, then the padded id inside it. A miss at either level
            // returns _hiddenThumbnail.
            if (_itemSpriteListByType.ContainsKey(type))
            {
                return (_itemSpriteListByType[type].ContainsKey(itemId.ToString("0000")))
                    ? _itemSpriteListByType[type][itemId.ToString("0000")] : _hiddenThumbnail;
            }
            return _hiddenThumbnail;
        }

        /// <summary>
        /// アイテム存在チェック
        /// </summary>
        public static bool isItemThumbnailSprite(int itemId, ItemAssetBundleManager.ThumbnailType type)
        {
            if (_itemSpriteListByType.ContainsKey(type))
            {
                return (_itemSpriteListByType[type].ContainsKey(itemId.ToString("0000"))) ? true : false;
            }

            return false;
        }

        /// <summary>
        /// Frame画像（カード）
        /// </summary>
        public static Sprite getThumbnailFrameSprite(int element, int rarity)
        {
            var targetElement = ElementInfo.getElementType(element);
            var targettRarity = RarityInfo.getThumbnailFrameRarity(rarity);

            // Rarity 0 or below returns _defaultFrame without reading the table. Otherwise both
            // keys must exist; before initialize the table is empty, so the indexer throws
            // KeyNotFoundException.
            return rarity <= 0 ? _defaultFrame : _frameSpriteList[targetElement][targettRarity];
        }

        /// <summary>
        /// 装備Frame画像(装備)
        /// </summary>
        public static Sprite getThumbnailEquipFrameSprite(EquipmentElement.Element element, int rarity)
        {
            var targettRarity = RarityInfo.getThumbnailFrameRarity(rarity);

            // Same rule as getThumbnailFrameSprite, except that the equipment element is used
            // directly as the outer key.
            return rarity <= 0 ? _defaultFrame : _frameEquipSpriteList[element][targettRarity];
        }

        #endregion

        /// <summary>
        /// 削除(廃棄)
        /// </summary>
        public override void clear()
        {
            // The registration sets belong to this instance, while the atlas and sprite caches are
            // static, so clearing through one instance empties them for every instance.
            // registeredItemListByType is not cleared here.
            this.registeredCardList.Clear();
            this.registeredEquipmentList.Clear();
            this.registeredItemList.Clear();

            _cardAtlasList.Clear();
            _equipmentAtlasList.Clear();
            _itemAtlasList.Clear();

            // Empties the sprite caches only. The frame tables, placeholder sprites and
            // LoadingAssetBundle are left as they are, so the frame getters keep working after
            // clear.
            this.clearElementFrameSprite();
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        private void clearElementFrameSprite()
        {
            //テクスチャ破棄
            foreach (KeyValuePair<ItemAssetBundleManager.ThumbnailType, Dictionary<string, UnityEngine.Sprite>> tmpData in _itemSpriteListByType)
            {
                // Each per-type item table is emptied in place, while the type keys stay in
                // _itemSpriteListByType.
                tmpData.Value.Clear();
            }

            // Afterwards the static get and is methods treat every id as uncached until
            // GetThumbnail or the bulk loaders fill the caches again.
            _itemSpriteList.Clear();
            _cardSpriteList.Clear();
            _equipmentSpriteList.Clear();
        }
    }
}
