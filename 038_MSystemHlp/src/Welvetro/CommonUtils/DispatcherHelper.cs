using System;
using System.Windows.Threading;

namespace Welvetro.CommonUtils
{
    /// <summary>Creates delegates that hand work to a given dispatcher thread.</summary>
    public static class DispatcherHelper
    {
        /// <summary>
        /// The returned delegate runs the action at once when called on the dispatcher's thread,
        /// and otherwise queues it there with the given priority.
        /// </summary>
        public static DoOnDispatcherDelegate CreateDoOnDispatcher(Dispatcher dispatcher, DispatcherPriority priority)
        {
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }
            return (action) =>
            {
                if (dispatcher.CheckAccess())
                {
                    action();
                }
                else
                {
                    dispatcher.BeginInvoke(priority, action);
                }
            };
        }
    }
}
