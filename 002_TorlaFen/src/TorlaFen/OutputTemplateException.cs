using System;

namespace TorlaFen
{
    /// <summary>
    /// Exception to be used with exceptions in the output templates
    /// </summary>
    public class OutputTemplateException : Exception
    {
        /// <summary>
        /// Use this for errors raised while filling an output template, so callers can tell them
        /// apart from general failures.
        /// </summary>
        public OutputTemplateException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the original cause as InnerException.
        /// </summary>
        public OutputTemplateException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
