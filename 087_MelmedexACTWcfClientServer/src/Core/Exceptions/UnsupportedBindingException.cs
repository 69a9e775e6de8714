/*
 * Exception raised when a service base address uses neither the net.tcp nor the net.pipe scheme;
 * both constructors use one fixed message.
 */
using System;

namespace Melmedex.ACT.Wcf.ClientServer.Core.Exceptions
{
    public class UnsupportedBindingException : Exception
    {
        private const string message = "Only net.tcp and net.pipe bindings are supported.";
        public UnsupportedBindingException() : base(message)
        {

        }
        public UnsupportedBindingException(Exception inner) : base(message, inner) { }
    }
}
