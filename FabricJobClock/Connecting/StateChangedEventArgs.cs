/*
 * Carries the public State reported after each context transition.
 */
using System;

namespace Fabric.JobClock.Connecting
{
public class StateChangedEventArgs : EventArgs
  {
    public State State { get; set; }
  }
}
