/*
 * Holds the title, subject, author, creator and keywords that Document.Render(Stream) writes into
 * the PDF's document info.
 */
using System.Collections.Generic;


namespace CALRIBEX.LANVARO.Processing.Document
{
    public class DocumentMetaData
    {
        public DocumentMetaData()
        {
            // The list is created here and cannot be replaced, only filled.
            Keywords = new List<string>();
        }
        public string Title
        {
            get; set;
        }
        public string Subject
        {
            get; set;
        }
        public string Author
        {
            get; set;
        }
        public string Creator
        {
            get; set;
        }
        public List<string> Keywords
        {
            get; private set;
        }
    }
}
