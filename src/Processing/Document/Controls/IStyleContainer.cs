/*
 * Marks a control that exposes its ElementStyle through a read-only Style property.
 */
namespace CALRIBEX.LANVARO.Processing.Document.Controls
{
	public interface IStyleContainer
	{
		ElementStyle Style { get; }
	}
}
