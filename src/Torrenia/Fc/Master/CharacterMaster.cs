/*
 * Defines the character master cache and its record. CharacterMaster looks records up by character
 * id through the shared cache, keyed by CharacterId, and CharacterMasterData copies a Response
 * into read-only properties. Unlike the card and equipment records, it derives no extra values.
 * Contrail coordinates arrive as separate x and y floats that are paired into Vector2Serializer
 * values.
 */
using Extensions.Serialize;

namespace Torrenia.Fc.Master {
    /// <summary>
    /// キャラクターマスター
    /// </summary>
    public class CharacterMaster : FcMasterCache<CharacterMaster, CharacterMasterData> {
        /// <summary>
        /// キャラクターマスターを取得する
        /// </summary>
        /// <param name="characterId">キャラクターID</param>
        /// <returns></returns>
        public static CharacterMasterData GetMasterByCharacterId(int characterId) {
            // Uses the same key space as GetMasterKey below, so the id passed must be a
            // character_id from the data.
            return GetMaster(characterId);
        }

        /// <summary>
        /// Must return the same id that GetMasterByCharacterId is called with, or lookups miss.
        /// </summary>
        protected override int GetMasterKey(CharacterMasterData master) {
            return master.CharacterId;
        }
    }


    /// <summary>
    /// キャラクターマスターのデータ
    /// </summary>
    public class CharacterMasterData {
        /// <summary>
        /// Leaves every property at its default.
        /// </summary>
        public CharacterMasterData() { }
        /// <summary>
        /// レスポンスからデータを作成する
        /// </summary>
        /// <param name="response">レスポンスデータ</param>
        public CharacterMasterData(Response response) {
            // Copied first; it is the key this record is cached under.
            CharacterId = response.character_id;
            Name = response.name;
            NameYomi = response.name_yomi;
            // Unchecked cast: a character_type with no CardElement.Element member keeps its raw
            // number.
            CharacterType = (CardElement.Element)response.character_type;
            Height = response.height;
            Weight = response.weight;
            SizeB = response.size_b;
            SizeW = response.size_w;
            SizeH = response.size_h;
            // ContrailColor stays a string; nothing here parses it into a colour.
            ContrailColor = response.contrail_color;
            // Each x/y pair becomes one Vector2Serializer; for example, contrail_right_x 1.5 and
            // contrail_right_y -2 give a right contrail start of (1.5, -2).
            ContrailRight = new Vector2Serializer(response.contrail_right_x, response.contrail_right_y);
            ContrailLeft = new Vector2Serializer(response.contrail_left_x, response.contrail_left_y);
            // The SD variants pair the sd_ fields the same way and are kept apart from the
            // full-size points.
            SdContrailRight = new Vector2Serializer(response.sd_contrail_right_x, response.sd_contrail_right_y);
            SdContrailLeft = new Vector2Serializer(response.sd_contrail_left_x, response.sd_contrail_left_y);
            // Touch ids are stored as plain ints; nothing here resolves them.
            TouchColorId = response.touch_color_id;
            TouchHandId = response.touch_hand_id;
            // Profile and battle lines are copied unchanged, null included.
            Favorite = response.favorite;
            Personality = response.personality;
            Hobby = response.hobby;
            ClubName = response.club_name;
            CvName = response.cv_name;
            BattleWinSerif = response.battle_win_serif;
            BattleLoseSerif = response.battle_lose_serif;
            BattleDrawSerif = response.battle_draw_serif;
            // Stays a string as delivered, whereas card ids elsewhere are ints, so comparing it
            // with a CardId needs a parse.
            DefaultCardId = response.default_card_id;
            SdCharaAssetUrl = response.sdchara_asset_url;
        }

        /// <summary>キャラクターのID</summary>
        public int CharacterId { get; private set; }

        /// <summary>キャラクター名</summary>
        public string Name { get; private set; }

        /// <summary>キャラクター名のよみ</summary>
        public string NameYomi { get; private set; }

        /// <summary>キャラのタイプ</summary>
        public CardElement.Element CharacterType { get; private set; }

        /// <summary>キャラクターの身長</summary>
        public int Height { get; private set; }

        /// <summary>キャラクターの体重</summary>
        public int Weight { get; private set; }

        /// <summary>キャラクターのバスト</summary>
        public int SizeB { get; private set; }

        /// <summary>キャラクターのウエスト</summary>
        public int SizeW { get; private set; }

        /// <summary>キャラクターのヒップ</summary>
        public int SizeH { get; private set; }

        /// <summary>キャラクターの航空機雲の色</summary>
        public string ContrailColor { get; private set; }

        /// <summary>キャラクターの航空機雲の右側の開始地点</summary>
        public Vector2Serializer ContrailRight { get; private set; }

        /// <summary>キャラクターの航空機雲の左側の開始地点</summary>
        public Vector2Serializer ContrailLeft { get; private set; }

        /// <summary>SDキャラクターの航空機雲の右側の開始地点</summary>
        public Vector2Serializer SdContrailRight { get; private set; }

        /// <summary>SDキャラクターの航空機雲の左側の開始地点</summary>
        public Vector2Serializer SdContrailLeft { get; private set; }

        /// <summary>タッチする時の色</summary>
        public int TouchColorId { get; private set; }

        /// <summary>タッチする時の手</summary>
        public int TouchHandId { get; private set; }

        /// <summary>好きな食べ物文言</summary>
        public string Favorite { get; private set; }

        /// <summary>性格文言</summary>
        public string Personality { get; private set; }

        /// <summary>趣味文言</summary>
        public string Hobby { get; private set; }

        /// <summary>部活文言</summary>
        public string ClubName { get; private set; }

        /// <summary>CV文言</summary>
        public string CvName { get; private set; }

        /// <summary>勝利時のセリフ</summary>
        public string BattleWinSerif { get; private set; }

        /// <summary>敗北時のセリフ</summary>
        public string BattleLoseSerif { get; private set; }

        /// <summary>引き分け時のセリフ</summary>
        public string BattleDrawSerif { get; private set; }

        /// <summary>基準のカードID</summary>
        public string DefaultCardId { get; private set; }

        /// <summary>SDキャラクターのアセットURL</summary>
        public string SdCharaAssetUrl { get; private set; }

        /// <summary>
        /// Mirrors the incoming data; the constructor copies each field by hand, so a new field
        /// needs a property and an assignment.
        /// </summary>
        public class Response {
            /// <summary>
            /// Becomes CharacterId, the cache key.
            /// </summary>
            public int character_id;
            public string name;
            public string name_yomi;
            /// <summary>
            /// Numeric type id, cast into CharacterType.
            /// </summary>
            public int character_type;
            public int height;
            public int weight;
            public int size_b;
            public int size_w;
            public int size_h;
            public string contrail_color;
            /// <summary>
            /// Eight floats form four points, which the constructor reads in pairs.
            /// </summary>
            public float contrail_right_x;
            public float contrail_right_y;
            public float contrail_left_x;
            public float contrail_left_y;
            public float sd_contrail_right_x;
            public float sd_contrail_right_y;
            public float sd_contrail_left_x;
            public float sd_contrail_left_y;
            public int touch_color_id;
            public int touch_hand_id;
            public string favorite;
            public string personality;
            public string hobby;
            public string club_name;
            public string cv_name;
            public string battle_win_serif;
            public string battle_lose_serif;
            public string battle_draw_serif;
            /// <summary>
            /// Text, not a number, unlike the other ids here.
            /// </summary>
            public string default_card_id;
            /// <summary>
            /// Copied to SdCharaAssetUrl; the two names differ by an underscore.
            /// </summary>
            public string sdchara_asset_url;
        }
    }
}
