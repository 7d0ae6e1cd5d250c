/*
 * Builds an order confirmation and writes it as a PDF. Main creates an OrderLetter, has a Customer
 * hand it a name and two address lines through SetLetterInfo, and saves it to a file.
 * OrderLetter's Render override lays out the document: it sets a sender line as the header
 * template, the margins and the title, then adds one page holding the receiver's address, a
 * greeting and a three-row item table.
 */
using System;
using System.IO;
using CALRIBEX.LANVARO.Model.Document;
using CALRIBEX.LANVARO.Processing.Document;
using CALRIBEX.LANVARO.Processing.Document.Controls;

namespace CALRIBEX.LANVARO.Examples
{
    /// <summary>
    /// A customer that hands its name and address to a letter through ILetter.
    /// </summary>
    public class Customer : IAddressable
    {
        public string Name { get; set; }
        public string Street { get; set; }
        public string City { get; set; }

        /// <summary>
        /// Maps the three properties, in order, onto the letter's name and its first and second
        /// address lines; a property left null is passed on unchanged.
        /// </summary>
        public void SetLetterInfo(ILetter letter)
        {
            letter.SetName(Name);
            letter.SetAddressLine1(Street);
            letter.SetAddressLine2(City);
        }
    }

    /// <summary>
    /// The sender's line, fixed at the top of each page.
    /// </summary>
    public class SenderHeader : ITemplate
    {
        public void InstantiateIn(Control control)
        {
            var sender = new TextBlock("Northwind Supplies Ltd - 1 Harbour Road - Portsmouth PO1 2AB");
            // Positioned at 20 mm from the left and 10 mm from the top rather than in the flow, so
            // the sender line lands in the same place wherever the template is instantiated.
            sender.Style.Position.SetLeftTopFromMillimeter(20, 10);
            sender.Style.SetWidthFromMillimeter(170).SetHeightFromMillimeter(8).Font.SetSize(8);
            control.Controls.Add(sender);
        }
    }

    public class OrderLetter : Letter
    {
        protected override void Render(Document document)
        {
            document.HeaderTemplate = new SenderHeader();
            document.Style.Margin.FromMillimeter(20, 20, 25, 20);
            document.Meta.Title = "Order confirmation";
            var page = document.AddPage();

            var receiver = new TextBlock(Receiver.Name);
            receiver.AddText(Receiver.AddressLine1);
            receiver.AddText(Receiver.AddressLine2);
            receiver.Style.Margin.FromMillimeter(0, 0, 0, 15);
            page.Controls.Add(receiver);

            var body = new TextBlock("Dear customer,");
            body.AddText("thank you for your order. We are pleased to confirm the following items:");
            body.Style.Margin.FromMillimeter(0, 0, 0, 5);
            page.Controls.Add(body);

            var table = new Table();
            table.Header.AddHeaders("Item", "Quantity", "Price");
            table.HeadingStyle.SetBackgroundColor("#dddddd").Font.SetStyle(FontStyle.Bold);
            table.AlternatingRowStyle.SetBackgroundColor("#f2f2f2");
            // Each tuple becomes one row, its values filling the Item, Quantity and Price columns
            // in that order.
            foreach (var (item, quantity, price) in new[] { ("Copy paper A4, 500 sheets", 10, "4.50"), ("Ballpoint pens, box of 50", 2, "12.90"), ("Lever arch files", 25, "1.80") })
            {
                var row = table.AddRow();
                row.AddCell(item);
                row.AddCell(quantity);
                row.AddCell(price);
            }
            page.Controls.Add(table);
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var letter = new OrderLetter();
            new Customer { Name = "Jane Roe", Street = "12 Mill Lane", City = "Bristol BS1 4DJ" }.SetLetterInfo(letter);

            // A relative path, including the letter.pdf default, resolves against the working
            // directory.
            var path = args.Length > 0 ? args[0] : "letter.pdf";
            // File.Create overwrites an existing file, and the using block closes the stream even
            // if Save throws.
            using (var stream = File.Create(path))
            {
                letter.Save(stream);
            }
            Console.WriteLine("Wrote " + path);
        }
    }
}
