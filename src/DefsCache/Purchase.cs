/*
 * One static readonly key whose value is its field name in lower snake_case.
 */
namespace DefsCache
{
    class Purchase
    {
        /// <summary>誕生日入力済み判定</summary>
        public static readonly string IS_BEGINNER = "is_beginner";
    }
}
