/*
 * Declares a generic contract for a readable and writable value of type T.
 */
namespace Modules.SealdValue
{
	public interface ISealdValue<T> 
	{
		T Value { get; set; }
	}
}
