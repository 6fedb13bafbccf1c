// Stand-in for Aspose.Pdf's Document, PageCollection and Page: opening a PDF with its password and
// counting its pages go to iTextSharp's PdfReader.
using System.Collections.Generic;
using System.Text;
using Aspose.Pdf.Exceptions;
using iTextSharp.text.pdf;

namespace Aspose.Pdf
{
    /// <summary>
    /// A PDF opened with a password; an unencrypted file opens with any password.
    /// </summary>
    public class Document
    {
        /// <exception cref="InvalidPasswordException">The file is encrypted and the password is neither its user nor its owner password.</exception>
        public Document(string filename, string password)
        {
            PdfReader reader;
            try
            {
                reader = new PdfReader(filename, password == null ? null : Encoding.UTF8.GetBytes(password));
            }
            catch (BadPasswordException e)
            {
                throw new InvalidPasswordException(e.Message, e);
            }
            FileName = filename;
            Password = password;
            Pages = new PageCollection(this, reader.NumberOfPages);
            reader.Close();
        }

        internal string FileName { get; }

        internal string Password { get; }

        public PageCollection Pages { get; }
    }

    /// <summary>
    /// The document's pages, numbered from 1.
    /// </summary>
    public class PageCollection
    {
        private readonly List<Page> pages = new List<Page>();

        internal PageCollection(Document document, int count)
        {
            for (int number = 1; number <= count; number++)
            {
                pages.Add(new Page(document, number));
            }
        }

        public int Count => pages.Count;

        public Page this[int number] => pages[number - 1];
    }

    public class Page
    {
        internal Page(Document document, int number)
        {
            Document = document;
            Number = number;
        }

        internal Document Document { get; }

        internal int Number { get; }
    }
}
