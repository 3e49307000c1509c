using System;

namespace Welvetro.CommonUtils
{
    /// <summary>Runs an action and hands an exception it throws to the handler it was created with (see LambdaCatchCreator).</summary>
    public delegate void DoWithLambdaCatch(Action action);
}
