/*
 * Setters for a letter's recipient name and two address lines.
 */
namespace CALRIBEX.LANVARO.Model.Document
{
	public interface ILetter
	{
		void SetName(string name);

		void SetAddressLine1(string value);

		void SetAddressLine2(string value);
	}
}
