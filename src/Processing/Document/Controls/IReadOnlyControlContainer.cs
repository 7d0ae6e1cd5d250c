namespace CALRIBEX.LANVARO.Processing.Document.Controls
{
	/// <summary>
	/// Marks a control that manages its own children, so its Controls collection refuses Add and
	/// Remove.
	/// </summary>
	public interface IReadOnlyControlContainer
	{
	}
}
