/*
 * Declares an internal exception with the standard message and inner-exception constructors;
 * inside Ixmebex.Helpers the name ApplicationException resolves to it, not to
 * System.ApplicationException.
 */
using System;

namespace Ixmebex.Helpers
{
    internal class ApplicationException : Exception
    {
        public ApplicationException()
        {
        }

        public ApplicationException(string message) : base(message)
        {
        }

        public ApplicationException(string message, Exception inner) : base(message, inner)
        {
        }

        private void DoNothing(int b)
        {
            int a = b;
        }
    }
}
