/*
 * Exception that carries a separate Error string next to the usual message; the one-argument
 * constructor leaves Message at the base default.
 */
namespace Fabric.Services
{
    using System;

    public class ApprovalException : Exception
    {
        public ApprovalException(string err)
        {
            Error = err;
        }

        public ApprovalException(string err, string s) : base(s)
        {
            Error=err;
        }

        public ApprovalException(string err, string s, Exception inner) : base(s, inner)
        {
            Error = err;
        }

        public string Error { get; set; }
    }
}
