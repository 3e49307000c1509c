using System;

namespace Welvetro.CommonUtils
{
    /// <summary>Runs an action on the dispatcher it was created for (see DispatcherHelper).</summary>
    public delegate void DoOnDispatcherDelegate(Action action);
}
