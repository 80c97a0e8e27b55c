/*
 * Static shared state for the flying game and its records, with no fields of its own. Each
 * property reads and writes through Cache.getInstance() under its own key prefixed
 * "FlyingRecord-". Values therefore last only as long as that cache keeps them, and any code that
 * uses the same key through Cache sees the same value. All fifteen keys here differ, so no two
 * properties overwrite each other. Getters ask for the same type their setters write: int, float,
 * string or arrays of int and string.
 */
namespace Torrenia.Fc.FlappyCircus
{
    /// <summary>
    /// キャッシュされる共有データプロパティ基底クラス
    /// </summary>
    public static class CacheInstance
    {
        /// <summary>
        /// 1:出撃トップ　2:イベント
        /// </summary>
        public static int eventId
        {
            get
            {
                // Read and written as int under the key "FlyingRecord-eventId".
                return Cache.getInstance().get<int>("FlyingRecord-eventId");
            }
            set
            {
                Cache.getInstance().set("FlyingRecord-eventId", value);
            }
        }

        /// <summary>
        /// 記録のカード情報
        /// </summary>
        public static int gameId
        {
            get
            {
                // The key is "FlyingRecord-gameId"; the getter takes the value from the cache on
                // every read.
                return Cache.getInstance().get<int>("FlyingRecord-gameId");
            }
            set
            {
                Cache.getInstance().set("FlyingRecord-gameId", value);
            }
        }

        /// <summary>
        /// 選択したカード情報
        /// </summary>
        public static int selectionCardId
        {
            get
            {
                // The selected card id, separate from the user card id two properties below.
                return Cache.getInstance().get<int>("FlyingRecord-selectionCardId");
            }
            set
            {
                Cache.getInstance().set("FlyingRecord-selectionCardId", value);
            }
        }

        /// <summary>
        /// 記録の耐久値 ・・・ 総得点
        /// </summary>
        public static int totalScore
        {
            get
            {
                // Total and high score are kept under separate keys; setting one does not update
                // the other.
                return Cache.getInstance().get<int>("FlyingRecord-totalScore");
            }
            set
            {
                Cache.getInstance().set("FlyingRecord-totalScore", value);
            }
        }

        /// <summary>
        /// 記録の耐久値 ・・・ ハイスコア
        /// </summary>
        public static int highScore
        {
            get
            {
                return Cache.getInstance().get<int>("FlyingRecord-highScore");
            }
            set
            {
                Cache.getInstance().set("FlyingRecord-highScore", value);
            }
        }

        /// <summary>
        /// 選択したユーザーカードのID
        /// </summary>
        public static int selectionUserCardId
        {
            get
            {
                // Read back as int, the type the setter writes.
                return Cache.getInstance().get<int>("FlyingRecord-selectionUserCardId");
            }
            set
            {
                Cache.getInstance().set("FlyingRecord-selectionUserCardId", value);
            }
        }

        /// <summary>
        /// 選択したユーザー装備ID
        /// </summary>
        public static int selectionUserEquipmentId
        {
            get
            {
                // Stored under "FlyingRecord-selectionUserEquipmentId".
                return Cache.getInstance().get<int>("FlyingRecord-selectionUserEquipmentId");
            }
            set
            {
                Cache.getInstance().set("FlyingRecord-selectionUserEquipmentId", value);
            }
        }

        /// <summary>
        /// マニュアルで使用するアセットのURL
        /// </summary>
        public static string manualAssetBundleUrl
        {
            get
            {
                // Kept as a string together with manualAssetNames, which holds the asset names for
                // this URL.
                return Cache.getInstance().get<string>("FlyingRecord-manualAssetBundleUrl");
            }
            set
            {
                Cache.getInstance().set("FlyingRecord-manualAssetBundleUrl", value);
            }
        }

        /// <summary>
        /// マニュアルで使用するアセット名
        /// </summary>
        public static string[] manualAssetNames
        {
            get
            {
                // The getter returns the array held in the cache for this key.
                return Cache.getInstance().get<string[]>("FlyingRecord-manualAssetNames");
            }
            set
            {
                Cache.getInstance().set("FlyingRecord-manualAssetNames", value);
            }
        }

        /// <summary>
        /// プレイ時間
        /// </summary>
        public static float play_time
        {
            get
            {
                // Play time is a float, unlike the int ids above.
                return Cache.getInstance().get<float>("FlyingRecord-play_time");
            }
            set
            {
                Cache.getInstance().set("FlyingRecord-play_time", value);
            }
        }

        /// <summary>
        /// プレーヤーが移動した距離
        /// </summary>
        public static float distance
        {
            get
            {
                // Stored as float under "FlyingRecord-distance".
                return Cache.getInstance().get<float>("FlyingRecord-distance");
            }
            set
            {
                Cache.getInstance().set("FlyingRecord-distance", value);
            }
        }

        /// <summary>
        /// 通常コイン（0 コイン未取得　1 コイン取得）
        /// </summary>
        public static int[] get_coins
        {
            get
            {
                // One int per coin, following the 0/1 convention in the summary.
                return Cache.getInstance().get<int[]>("FlyingRecord-get_coins");
            }
            set
            {
                Cache.getInstance().set("FlyingRecord-get_coins", value);
            }
        }

        public static int[] create_coins
        {
            get
            {
                // Stored as an int array under its own key, apart from get_coins.
                return Cache.getInstance().get<int[]>("FlyingRecord-create_coins");
            }
            set
            {
                Cache.getInstance().set("FlyingRecord-create_coins", value);
            }
        }

        /// <summary>
        /// 改ざん不可暗号
        /// </summary>
        public static string game_edit_hash
        {
            get
            {
                // Stored as a string under "FlyingRecord-game_edit_hash"; this class does not
                // compute it.
                return Cache.getInstance().get<string>("FlyingRecord-game_edit_hash");
            }
            set
            {
                Cache.getInstance().set("FlyingRecord-game_edit_hash", value);
            }
        }

        public static string player_edit_hash
        {
            get
            {
                // Stored under "FlyingRecord-player_edit_hash", separate from the game hash.
                return Cache.getInstance().get<string>("FlyingRecord-player_edit_hash");
            }
            set
            {
                Cache.getInstance().set("FlyingRecord-player_edit_hash", value);
            }
        }
    }
}
