using System;

namespace Welvetro.CommonUtils
{
    /// <summary>How a lambda catcher (LambdaCatchCreator.Create) treats a caught exception.</summary>
    public static class ExceptionInfo
    {
        /// <summary>The default treatment: the exception is passed to onException.</summary>
        public static Action<Exception> Default(Action<Exception> onException)
        {
            return (ex) =>
            {
                if (onException != null)
                {
                    onException(ex);
                }
            };
        }
    }
}
