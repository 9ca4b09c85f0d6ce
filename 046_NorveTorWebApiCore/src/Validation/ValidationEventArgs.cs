/*
 * Carries the message string for a validation event; Message is fixed at construction.
 */
using System;

namespace NorveTor.WebApi.Core.Validation
{
    public class ValidationEventArgs : EventArgs
    {
        public readonly string Message;

        public ValidationEventArgs(string message)
        {
            Message = message;
        }
    }
}
