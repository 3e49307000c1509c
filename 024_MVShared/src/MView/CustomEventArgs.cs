/*
 * Event arguments for content changes, carrying an optional target page, error code and view
 * model, plus a generic variant carrying an ID of type T and an optional error code.
 */
using System;
using MVShared.MView.BaseClasses;

namespace MVShared.MView
{
    public class ChangeContentEventArgs : EventArgs
    {
        public int? TargetPage { get; set; }
        public int? ErrorCode { get; set; }
        public VMPageBase VM { get; set; }

        public ChangeContentEventArgs(int? target)
        {
            TargetPage = target;
        }
    }

    public class CustomEventArgs<T> : EventArgs
    {
        public T ID { get; set; }
        public int? ErrorCode { get; set; }

        public CustomEventArgs(T id)
        {
            ID = id;
        }
    }
}
