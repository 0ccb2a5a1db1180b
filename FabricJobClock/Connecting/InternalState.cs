/*
 * Base for every connection state. Each state holds the shared Context and implements entry, exit
 * and the four public operations, mostly by throwing or by transitioning.
 */
using System.Threading.Tasks;
using Fabric.JobClock.Commanding;

namespace Fabric.JobClock.Connecting
{
  internal abstract class InternalState
  {
    protected Context _context;

    protected InternalState(Context context)
    {
      _context = context;
    }

    public abstract Task OnEnter();
    public abstract Task OnExit();
    public abstract Task Cancel();
    public abstract Task Connect();
    public abstract Task<ICommandResponse> Invoke(Command command);
    public abstract Task Disconnect();
  }
}
