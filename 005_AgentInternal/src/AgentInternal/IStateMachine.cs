using System.Net;

namespace f
{
  /// <summary>
  /// A probe run as a state machine: Start runs its steps for an address until one finishes it;
  /// Abort stops it.
  /// </summary>
  internal interface IStateMachine
  {
    void Start ( IPAddress address );

    void Abort ();
  }
}
