/*
 * Declares a settable string caption paired with a settable, untyped object value.
 */
namespace Melmedex.ACT.Core.Application.Model
{
	public interface IApplicationProperty
	{
		string Caption { get; set; }

		object Value { get; set; }
	}
}
