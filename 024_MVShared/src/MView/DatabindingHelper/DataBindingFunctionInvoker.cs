/*
 * Lets view-model code signal a one-off call to bound views. Invoke wraps its argument in a new
 * parameter object, stores it in Value and raises PropertyChanged for "Value".
 */
using System.ComponentModel;

namespace MVShared.MView.DatabindingHelper
{
    public class DataBindingFunctionInvoker : INotifyPropertyChanged
    {
        public DataBindingFunctionInvokerParameter Value { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propname)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propname));
            }
        }

        public void Invoke(object parameter)
        {
            // A fresh wrapper on every call gives Value a new reference each time, even when the
            // same argument or null is passed again.
            this.Value = new DataBindingFunctionInvokerParameter(parameter);
            OnPropertyChanged("Value");
        }
    }

    public class DataBindingFunctionInvokerParameter
    {
        public object Parameter { get; set; }

        public DataBindingFunctionInvokerParameter(object parameter)
        {
            this.Parameter = parameter;
        }
    }
}
