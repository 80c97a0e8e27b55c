namespace Modules.SealdValue
{
	/// <summary>
	/// A value held behind ISealdValue, so game state is read and written only through Value.
	/// </summary>
	public class SealdValue<T> : ISealdValue<T>
	{
		private T value;

		public SealdValue(T value)
		{
			this.value = value;
		}

		public T Value
		{
			get { return value; }
			set { this.value = value; }
		}
	}
}
