using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace MVShared.MView.DatabindingHelper
{
    /// <summary>
    /// CAUTION
    /// Since Silverlight 3 doesn't allow Generic Objects to be used as DataBind Objects this class should help to use
    /// at least Generic Items.
    /// 
    /// As long as control "....," is used ther are no generic inner objects possible (base framework not compiled with binding support for generic types)!
    /// </summary>
    public class MViewType<_Type> : INotifyPropertyChanged, IMViewTypeValueAccessor
    {
        private _Type _valueField;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised only with the name "Value", the one property views bind through this wrapper.
        /// </summary>
        protected void OnPropertyChanged(String propname)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propname));
            }
        }

        /// <summary>Starts with the default value of _Type.</summary>
        [DebuggerNonUserCode()]
        public MViewType() :
                base()
        {
        }

        /// <summary>
        /// Binding path, seen from this wrapper, of the property of _Type that the expression
        /// reads ("Value.Name"), e.g. for a group description of a list of wrappers.
        /// </summary>

        public static string Reflect<TProp>(System.Linq.Expressions.Expression<Func<_Type, TProp>> property)
        {
            System.Linq.Expressions.Expression body = property.Body;
            System.Linq.Expressions.UnaryExpression unary = body as System.Linq.Expressions.UnaryExpression;
            if (unary != null)
            {
                body = unary.Operand;
            }
            return "Value." + ((System.Linq.Expressions.MemberExpression)body).Member.Name;

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MViewType&lt;_Type&gt;"/> class.
        /// </summary>
        /// <param name="value">The value.</param>

        [DebuggerNonUserCode()]
        public MViewType(_Type value) : 
                base()
        {
           this._valueField = value;
        }
        /// <summary>
        /// Gets or sets the value of the _Type.
        /// </summary>
        [DebuggerNonUserCode()]
        public _Type Value
        {
            get
            {
                return this._valueField;
            }
            // An equal new value raises no event. Setting the same flag twice causes no UI update
            // the second time.
            set
            {
                // For non-nullable value types such as bool this test is always true, so only
                // Equals decides.
                if (this._valueField != null)
                {
                    // ForcePropertyUpdate is the way to notify anyway, for example after the inner
                    // object changed in place.
                    if ((this._valueField.Equals(value) != true))
                    {
                        this._valueField = value;
                        this.OnPropertyChanged("Value");
                    }
                }
                else
                {
                    // A null current value always takes the new one and notifies, even when the
                    // new value is null too.
                    this._valueField = value;
                    this.OnPropertyChanged("Value");
                }
            }
        }

        [DebuggerNonUserCode()]
        public override string ToString()
        {            
            // A null value shows as empty text.
            if (Value != null)
                return Value.ToString();
            else
                return "";
        }

        /// <summary>
        /// Forces the property update.
        /// </summary>
        [DebuggerNonUserCode()]
        public void ForcePropertyUpdate()
        {
            this.OnPropertyChanged("Value");
        }


        #region IMViewTypeValueAccessor Members

        public object GetFirstInnerValueAsObject()
        {
            return _valueField;
        }

        /// <summary>
        /// Walks through nested wrappers and returns the innermost value. A plain value returns
        /// itself.
        /// </summary>
        public object GetLastInnerValueAsObject()
        {
            IMViewTypeValueAccessor accessor = _valueField as IMViewTypeValueAccessor;

            if (accessor != null)
                return accessor.GetLastInnerValueAsObject();
            
            return _valueField;
        }

        #endregion
    }
}
