/*
 * Each field holds the exact JSON property name; the last three, without summaries, share an
 * ADHUST_D2CR field-name prefix.
 */
namespace DefsJsonKey
{
    /// <summary>
    /// APIレスポンスのJSONキーを定義するクラス
    /// </summary>
    public class Api
    {
        /// <summary>ステータス</summary>
        public static readonly string API_STATUS = "api_status";
        /// <summary>メッセージ</summary>
        public static readonly string API_MESSAGE = "api_message";
        /// <summary>アクセス時間</summary>
        public static readonly string ACCSESS_TIME = "accsess_time";
        /// <summary>リザルト</summary>
        public static readonly string RESULT = "result";
        /// <summary>プロセスステータス</summary>
        public static readonly string PROCESS_STATUS = "process_status";
        /// <summary>プロセスメッセージ</summary>
        public static readonly string PROCESS_MESSAGE = "process_message";
        /// <summary>
        /// Field name spells ADHUST while the value is "adjust_d2cr"; search by value.
        /// </summary>
        public static readonly string ADHUST_D2CR = "adjust_d2cr";        
        /// <summary>
        /// Plain key "token"; the d2cr grouping exists only in the field name.
        /// </summary>
        public static readonly string ADHUST_D2CR_TOKEN = "token";        
        /// <summary>
        /// Likewise the bare "amount", with no adjust_d2cr prefix in the string.
        /// </summary>
        public static readonly string ADHUST_D2CR_AMOUNT = "amount";
    }
}
