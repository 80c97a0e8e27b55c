/*
 * Static lookup tables for build settings, keyed either by publish target or by URL type. Each
 * listed publish type maps to a product name, formed from one base name plus a per-target ending,
 * and to a bundle identifier. Both tables use empty strings for None, and the identifier table
 * also uses them for the two WebGL targets. Separate tables keyed by URLType hold name endings,
 * identifier endings and a define symbol.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.Core
{
    public class Config
    {
        const string ProductName = "あおかなES";

        public static readonly Dictionary<PublishType, string> productNames = new Dictionary<PublishType, string>
        {
            {PublishType.None,                string.Empty},
            {PublishType.iOS,                 ProductName},
            {PublishType.Android,             ProductName},
            {PublishType.AndroidTORVATRA,          ProductName + "-torvatra"},
            {PublishType.AndroidDMMXEdition,  ProductName + "-X"},
            {PublishType.WebGLDMM,            ProductName + "-torvatra-WebGL"},
            {PublishType.WebGLDMMXEdition,    ProductName + "-X-WebGL"},
            {PublishType.Purchase,            ProductName},
        };
        /// <summary>
        /// Release adds nothing. Only these four URLType keys are present, so the indexer throws
        /// KeyNotFoundException for any other value.
        /// </summary>
        public static readonly Dictionary<URLType, string> productNamesLastWordURLType = new Dictionary<URLType, string>
        {
            {URLType.Release,       string.Empty},
            {URLType.Test,          "-test"},
            {URLType.Development,   "-dev"},
            {URLType.Purchase,      "-purchase"},
        };
        public static readonly Dictionary<PublishType, string> bundleIdentifiers = new Dictionary<PublishType, string>
        {
            {PublishType.None,                string.Empty},
            {PublishType.iOS,                 "jp.aokana.es"},
            {PublishType.Android,             "jp.aokana.es"},
            {PublishType.AndroidTORVATRA,          "com.torvatra.rhythm"},
            {PublishType.AndroidDMMXEdition,  "jp.co.torvatra.rhythmx"},
            {PublishType.WebGLDMM,            string.Empty},
            {PublishType.WebGLDMMXEdition,    string.Empty},
            {PublishType.Purchase, "com.test.aokana"},
        };
        /// <summary>
        /// Purchase, like Release, gets an empty ending here, although it has its own ending in the
        /// name table.
        /// </summary>
        public static readonly Dictionary<URLType, string> bundleIdentifiersLastWordURLTyp = new Dictionary<URLType, string>
        {
            {URLType.Release,       string.Empty},
            {URLType.Test,          ".test"},
            {URLType.Development,   ".dev"},
            {URLType.Purchase,      string.Empty},
        };

        /// <summary>
        /// Purchase shares "DEV" with Development, so code that checks only the symbol cannot tell
        /// these two apart.
        /// </summary>
        public static readonly Dictionary<URLType, string> directiveSymbolsURLTyp = new Dictionary<URLType, string>
        {
            {URLType.Release,       "REAL"},
            {URLType.Test,          "TEST"},
            {URLType.Development,   "DEV"},
            {URLType.Purchase,      "DEV"},
        };
    }
}
