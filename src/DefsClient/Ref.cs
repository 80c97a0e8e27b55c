namespace DefsClient
{
    /// <summary>
    /// 画面に出す文言の参照。GetText()で文言を取り出す
    /// </summary>
    public class Ref
    {
        /// <summary>シナリオデータダウンロード（ポップアップのキーにも使う）</summary>
        public static readonly Ref SCENARIO_DATA_DOWNLOAD = new Ref("シナリオデータダウンロード");
        /// <summary>データダウンロードのポップアップ見出し</summary>
        public static readonly Ref COMMON_DATA_POPUP_TTL_TEXT = new Ref(DefsStr.PopupTitle.DATA_DOWNLOAD);
        /// <summary>シナリオダウンロードの説明文</summary>
        public static readonly Ref SCENARIO_DIALOG1 = new Ref("シナリオのデータをダウンロードします");
        public static readonly Ref SCENARIO_DIALOG2 = new Ref("ダウンロードには時間がかかる場合があります");
        public static readonly Ref SCENARIO_DIALOG3 = new Ref("よろしいですか？");

        private readonly string _text;

        private Ref(string text)
        {
            _text = text;
        }

        public string GetText()
        {
            return _text;
        }
    }
}
