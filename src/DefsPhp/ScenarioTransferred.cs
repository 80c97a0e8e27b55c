namespace DefsPhp
{
    /// <summary>
    /// サーバーが送るシナリオ送付物の値
    /// </summary>
    public class ScenarioTransferred
    {
        /// <summary>受け取り可能</summary>
        public static readonly int IS_STATUS_ACCEPT = 1;
    }
}
