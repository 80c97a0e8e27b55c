namespace DalsaVio {
	/// <summary>
	/// Kinds of battle sound effect; each SoundEffectClip names its own in the inspector.
	/// </summary>
	public enum SEType {
	}
}
