using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every scene root. SceneManager runs closeScene on the old root, then openScene and
/// openAnimation on the new one; each does nothing unless the scene overrides it.
/// </summary>
public class MonoBehaviourBase : MonoBehaviour
{
	public virtual IEnumerator openScene()
	{
		yield break;
	}

	public virtual IEnumerator closeScene(SceneManager.Scenes nextScene)
	{
		yield break;
	}

	public virtual IEnumerator openAnimation()
	{
		yield break;
	}

	/// <summary>
	/// Drops references to loaded resources once the scene is closed, so they can be freed.
	/// </summary>
	public virtual void clearReferencePath()
	{
	}

	protected virtual void OnBaseDestroy()
	{
	}

	private void OnDestroy()
	{
		OnBaseDestroy();
	}
}
