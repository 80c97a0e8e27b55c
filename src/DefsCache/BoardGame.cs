namespace DefsCache
{
    /// <summary>
    /// Keys of the board game (sugoroku) screen.
    /// </summary>
    class BoardGame
    {
        public static readonly string SUGOROKU_ID = "BoardGame_SUGOROKU_ID";
        public static readonly string SUGOROKU_RESULT = "BoardGame_SUGOROKU_RESULT";
    }
}
