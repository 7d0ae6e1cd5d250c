/*
 * Base for letters. The setters write the recipient's name and address lines into one
 * ReceiverInformation that subclasses read through Receiver. Save then creates a processing
 * Document, lets the subclass Render fill it, and writes the result to a stream or a byte array.
 */
using System.IO;

namespace CALRIBEX.LANVARO.Model.Document
{
	public abstract class Letter : ILetter
    {
        
        private ReceiverInformation _receiver = new ReceiverInformation();
		public Letter()
		{
		}

		protected ReceiverInformation Receiver
		{
			get { return _receiver; }
		}

		public void Save(System.IO.Stream stream)
		{
			var doc = new Processing.Document.Document();
			
			this.Render(doc);


			doc.Render(stream);
		}

		public byte[] Save()
		{
			// ToArray copies the bytes out before the using block disposes the stream.
			using (MemoryStream ms = new MemoryStream())
			{
				this.Save(ms);

				return ms.ToArray();
			}
		}

		public void SetName(string name)
		{
			this.Receiver.Name = name;
		}

		public void SetAddressLine1(string value)
		{
			this.Receiver.AddressLine1 = value;
		}

		public void SetAddressLine2(string value)
		{
			this.Receiver.AddressLine2 = value;
		}

		protected abstract void Render(CALRIBEX.LANVARO.Processing.Document.Document document);
	}
}
