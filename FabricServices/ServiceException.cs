/*
 * Plain exception type for service errors, with the three standard constructors that forward
 * message and inner exception to Exception.
 */
using System;

namespace Fabric.Services
{
    public class ServiceException : Exception
    {
        public ServiceException()
        {
        }

        public ServiceException(string message)
            : base(message)
        {
        }

        public ServiceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
