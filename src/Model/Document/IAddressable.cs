/*
 * Declares SetLetterInfo, which hands an ILetter to the implementing type.
 */
namespace CALRIBEX.LANVARO.Model.Document
{
	public interface IAddressable
	{
		void SetLetterInfo(ILetter letter);
	}
}
