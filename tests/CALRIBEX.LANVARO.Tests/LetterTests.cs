/*
 * Checks that a Letter subclass, given receiver details by an IAddressable, saves a PDF whose
 * first page shows those details, both through Save() and through Save(Stream).
 */
using System.IO;
using CALRIBEX.LANVARO.Model.Document;
using CALRIBEX.LANVARO.Processing.Document;
using CALRIBEX.LANVARO.Processing.Document.Controls;
using UglyToad.PdfPig;
using Xunit;

namespace CALRIBEX.LANVARO.Tests
{
    public class LetterTests
    {
        private class ReceiverLetter : Letter
        {
            /// <summary>
            /// Render receives the Document to fill; the name and both address lines go into one
            /// TextBlock, which extracts as space-joined words.
            /// </summary>
            protected override void Render(Document document)
            {
                var block = new TextBlock(Receiver.Name);
                block.AddText(Receiver.AddressLine1);
                block.AddText(Receiver.AddressLine2);
                document.AddPage().Controls.Add(block);
            }
        }

        private class Customer : IAddressable
        {
            /// <summary>
            /// The addressable pushes its data through the ILetter setters, so Receiver is filled
            /// before saving.
            /// </summary>
            public void SetLetterInfo(ILetter letter)
            {
                letter.SetName("Jane Roe");
                letter.SetAddressLine1("12 Mill Lane");
                letter.SetAddressLine2("Bristol");
            }
        }

        [Fact]
        public void SavedLetterShowsTheReceiver()
        {
            var letter = new ReceiverLetter();
            new Customer().SetLetterInfo(letter);

            using (var pdf = PdfDocument.Open(letter.Save()))
            {
                Assert.Equal("Jane Roe 12 Mill Lane Bristol", pdf.Text(1));
            }

            // MemoryStream.ToArray returns the whole buffer whatever the stream position, so no
            // rewind is needed after Save.
            var stream = new MemoryStream();
            letter.Save(stream);
            using (var pdf = PdfDocument.Open(stream.ToArray()))
            {
                Assert.Equal("Jane Roe 12 Mill Lane Bristol", pdf.Text(1));
            }
        }
    }
}
