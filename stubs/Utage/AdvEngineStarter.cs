// Stands in for Utage's engine starter (AdvEngineStarter) as the game uses it: it is given the scenario table's URL
// and the resource folder's URL (setUrl), then boots the engine in the scene from them (LoadEngine).
using UnityEngine;

namespace Utage
{
	public class AdvEngineStarter : MonoBehaviour
	{
		string scenarioUrl;
		string resourceUrl;
		AdvEngine engine;

		public AdvEngine Engine
		{
			get
			{
				if (engine == null)
				{
					engine = FindObjectOfType<AdvEngine>();
				}
				return engine;
			}
		}

		public void setUrl(string scenarioUrl, string resourceUrl)
		{
			this.scenarioUrl = scenarioUrl;
			this.resourceUrl = resourceUrl;
		}

		public void LoadEngine()
		{
			Engine.BootFromUrl(scenarioUrl, resourceUrl);
		}
	}
}
