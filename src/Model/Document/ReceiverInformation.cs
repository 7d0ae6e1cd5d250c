/*
 * Holds a letter recipient's name and two address lines as settable strings.
 */
namespace CALRIBEX.LANVARO.Model.Document
{
	public class ReceiverInformation
	{
		public string Name { get; set; }

		public string AddressLine1 { get; set; }
		public string AddressLine2 { get; set; }
	}
}
