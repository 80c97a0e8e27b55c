/*
 * Sets the Adjust analytics component's environment from the app config. A Release URL type
 * selects Production, and any other type selects Sandbox. If no Adjust object exists in the scene,
 * nothing changes.
 */
using com.adjust.sdk;
using Torrenia;
using Torrenia.Fc.Config;
using UnityEngine;
using Extensions;

namespace Torrenia.Fc.Core
{
    public class AdjustManager
    {
        public AdjustManager()
        {
        }

        public void Initialize()
        {
            AppConfig appConfig = AppConfig.Instance;
            // The lookup goes through the scene, so Initialize has to run after the Adjust object
            // is loaded.
            Adjust adjust = UnityUtility.FindObjectOfType<Adjust>();
            if (adjust != null)
            {
                // Apply Environment
                AdjustEnvironment environment = (appConfig.URLType == URLType.Release) ? AdjustEnvironment.Production : AdjustEnvironment.Sandbox;
                adjust.environment = environment;
            }
        }
    }
}
