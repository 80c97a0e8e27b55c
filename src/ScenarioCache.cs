/*
 * Singleton component that keeps one version string in a static field set by setVersion.
 */
using UnityEngine;
using Torrenia;

public class ScenarioCache : SingletonMonoBehaviour<ScenarioCache> 
{
	public static string _version = null;

	public void setVersion(string version)
	{
		_version = version;
	}
}
