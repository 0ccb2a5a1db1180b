/*
 * Tells whether a current session exists and exposes that session.
 */
namespace Fabric.Services
{
    public interface ISessionService
    {
        bool HasCurrentSession { get; }

        ISession CurrentSession { get; }
    }
}
