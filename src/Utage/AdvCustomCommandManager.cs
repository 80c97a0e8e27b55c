using UnityEngine;
using UnityEngine.UI ;
using JsonFx.Json;

namespace Utage
{
	/// <summary>
	/// Managetr for Extended custom command
	/// </summary>
	public abstract class AdvCustomCommandManager : MonoBehaviour
	{
		/// <summary>
		/// Calls back when start booting.
		/// </summary>
		public virtual void OnBootInit()
		{
		}

		/// <summary>
		/// Calls back when finished clear.
		/// </summary>
		public virtual void OnClear()
		{
		}
	}
}
