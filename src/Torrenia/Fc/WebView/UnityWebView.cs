namespace Torrenia.Fc.WebView
{
    using UnityEngine;

    /// <summary>
    /// Shows a web page from Home's notices (collaboration sites and the like).
    /// </summary>
    public class UnityWebView : MonoBehaviour
    {
        /// <summary>
        /// Opens url; the game stays where it is.
        /// </summary>
        public void create(string url)
        {
            Application.OpenURL(url);
        }
    }
}
