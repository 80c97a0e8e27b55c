/*
 * Gives each MonoBehaviour subclass one shared instance: Instance finds the first scene object of
 * type T, caches it and throws when none exists, and Awake destroys the game object of any other
 * copy.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;
	protected bool _isInstance = true;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof (T)) as T;

				if (_instance == null)
				{
					throw new System.NullReferenceException(typeof (T).ToString());
				}
			}
				
			return _instance;
		}
	}

	public virtual void Awake()
	{
		if(this != Instance)
		{
			Destroy(this.gameObject);

			_isInstance = false;
		}
	}
}
