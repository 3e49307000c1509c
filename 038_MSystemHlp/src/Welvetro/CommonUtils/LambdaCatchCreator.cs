using System;

namespace Welvetro.CommonUtils
{
    /// <summary>Creates delegates that run an action and catch the exception it throws.</summary>
    public static class LambdaCatchCreator
    {
        /// <summary>The exception is written to the tracer.</summary>
        public static DoWithLambdaCatch CreateTraceCatcher(ITrace tracer)
        {
            if (tracer == null)
            {
                throw new ArgumentNullException("tracer");
            }
            return Create((ex) => tracer.TraceException(ex));
        }

        /// <summary>The exception is handed to onException.</summary>
        public static DoWithLambdaCatch Create(Action<Exception> onException)
        {
            return (action) =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    if (onException != null)
                    {
                        onException(ex);
                    }
                }
            };
        }
    }
}
