/*
 * Supplies the current time through an interface instead of calling DateTime directly.
 */
using System;

namespace Fabric.Services
{
    public interface IDateTimeService
    {
        DateTime Now { get; }
    }
}
