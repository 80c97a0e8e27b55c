// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour: the base of the UI components, whose
// lifecycle methods the subclasses override.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
	}
}
