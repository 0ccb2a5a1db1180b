/*
 * Defines the connection states and the connector contract. Connect, Invoke and Disconnect are
 * asynchronous; Invoke sends a Command and yields its ICommandResponse, and StateChanged reports
 * moves between the five State values.
 */
using System;
using System.Threading.Tasks;
using Fabric.JobClock.Commanding;
namespace Fabric.JobClock.Connecting
{
    public enum State
    {
        Disconnected,
        Discovering,
        Connecting,
        Connected,
        Disconnecting
    }

    public interface IConnector
    {
        State State { get; }

        bool IsAvailable { get; }
        bool IsOn { get; }
        bool IsConnected { get; }

        void WarmUp();

        Task Cancel();
        Task Connect();
        Task<ICommandResponse> Invoke(Command command);
        Task Disconnect();

        event EventHandler<StateChangedEventArgs> StateChanged;
    }
}
