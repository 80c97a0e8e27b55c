/*
 * Five static readonly string keys, internal to the assembly: three name user lists and two name
 * master data for the filed user; all values are distinct camelCase strings.
 */
namespace DefsCache
{
    class Friend
    {
        /// <summary>フレンドリストキー</summary>
        public static readonly string LIST_FRIEND = "friendUserList";
        /// <summary>申請中リストキー</summary>
        public static readonly string LIST_APPOROVE = "approveUserList";
        /// <summary>申請ユーザリストキー</summary>
        public static readonly string LIST_FILED = "filedUserList";
        /// <summary>申請するユーザ使用キャラクターマスタキー</summary>
        public static readonly string CARD_MASTER = "filedCardMaster";
        /// <summary>申請するユーザ使用装備マスタキー</summary>
        public static readonly string EQUIPMENT_MASTER = "filedEquipmentMaster";
    }
}
