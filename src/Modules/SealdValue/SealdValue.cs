namespace Modules.SealdValue
{
	/// <summary>
	/// A value kept behind Value, so game state (score, speed, health...) is read and written in
	/// one place.
	/// </summary>
	public class SealdValue<T> : ISealdValue<T>
	{
		public T Value { get; set; }

		public SealdValue(T value)
		{
			Value = value;
		}
	}
}
