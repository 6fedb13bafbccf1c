// Stand-in for Aspose.Pdf.Exceptions.InvalidPasswordException: the password does not open the document.
using System;

namespace Aspose.Pdf.Exceptions
{
    public class InvalidPasswordException : Exception
    {
        public InvalidPasswordException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
