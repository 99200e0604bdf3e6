namespace Solbedex.Serialization.Document.Exceptions
{
    using System;

    /// <summary>
    /// Raised for document-level misuse: calling Analyse while a parse is running, which reaches
    /// the caller directly, and stepping back before the first character of text content.
    /// </summary>
    public class DocumentException : Exception
    {
        /// <summary>
        /// Initializes a new instance of <see cref="DocumentException"/>.
        /// </summary>
        public DocumentException() : base() { }
        /// <summary>
        /// Initializes a new instance of <see cref="DocumentException"/>.
        /// </summary>
        public DocumentException(string message) : base(message) { }
        /// <summary>
        /// Initializes a new instance of <see cref="DocumentException"/> with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="inner">Exception object reference.</param>
        /// <param name="message">Exception message content.</param>
        public DocumentException(Exception inner, string message) : base(message, inner) { }
    }
}
