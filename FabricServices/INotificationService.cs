/*
 * Publishes named notifications with string data. Subscribe returns a Guid token, and Unsubscribe
 * takes that token to remove the handler.
 */
using System;
using System.Collections.Generic;

namespace Fabric.Services
{
    public interface INotificationService
    {
        void Notify(string notificationName, IDictionary<string, string> data);

        Guid Subscribe(string notificationName, Action<Dictionary<string, string>> handler);

        void Unsubscribe(Guid token);
    }
}
