namespace Fabric.JobClock.Commanding
{
    /// <summary>
    /// What a command gives back; callers cast it to the command's own response type.
    /// </summary>
    public interface ICommandResponse
    {
    }
}
