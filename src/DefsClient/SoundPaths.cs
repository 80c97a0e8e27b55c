namespace DefsClient
{
    /// <summary>
    /// Sound folder paths, nested by concatenation. For example, TUTORIAL_CHARACTER_VOICE_PATH is
    /// "Sound/Tutorial/CharacterVoice/".
    /// </summary>
    public class SoundPaths
    {
        /// <summary>
        /// サウンドのメインパス
        /// </summary>
        public static readonly string SOUND_PATH = "Sound/";
        /// <summary>
        /// チュートリアルサウンドパス
        /// </summary>
        public static readonly string TUTORIAL_PATH = SOUND_PATH + "Tutorial/";
        /// <summary>
        /// チュートリアルキャラクター会話音声パス
        /// </summary>
        public static readonly string TUTORIAL_CHARACTER_VOICE_PATH = TUTORIAL_PATH + "CharacterVoice/";

        /// <summary>
        /// The member names of this enum match the voice clip names, so renaming a member changes
        /// the name that is built from it.
        /// </summary>
        public enum TutorialCharaVoice
        {
            /// <summary>
            /// None is the default value 0 and stands for no voice.
            /// </summary>
            None,

            /// <summary>
            /// 名前入力
            /// </summary>
            tutorial_chara01, 
            /// <summary>
            /// 名前決定
            /// </summary>
            tutorial_chara02, 
            /// <summary>
            /// リーダー選択
            /// </summary>
            tutorial_chara03, 
            /// <summary>
            /// ガチャ演出
            /// </summary>
            tutorial_chara04, 
        }
    }
}
