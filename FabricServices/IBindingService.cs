/*
 * Reports a named property's new text value for the sender given by its id.
 */
using System;

namespace Fabric.Services
{
    public interface IBindingService
    {
        void PropertyChanged(Guid senderId, string name, string value);
    }
}
