/*
 * Resolves the shared session service from the Ioc container when constructed and keeps it;
 * Ioc.Setup must run first.
 */
using Fabric.Services;
using Splat;
using Mobile.Shared;
using DryIoc;

namespace Mobile.Services
{
	public class SessionService
	{
		private readonly ISessionService _sessionService;

		public SessionService()
		{
			_sessionService = Ioc.Container.Resolve<ISessionService>();
		}
	}
}
