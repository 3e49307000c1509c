using System.Windows;

namespace MVShared.MView.BaseClasses
{
    /// <summary>
    /// View model of one page; the view binds to it, and it reaches its page logic through GetVML.
    /// </summary>
    public class VMPageBase
    {
        private VMLPageBase _vml;

        public virtual void SetVML(VMLPageBase vml)
        {
            _vml = vml;
        }

        public T GetVML<T>() where T : class
        {
            return _vml as T;
        }

        /// <summary>Stops the running refresh animations of the page.</summary>
        public virtual void StopAnimations()
        {
        }

        /// <summary>
        /// Handler of the WPF page's Loaded event (attached by VMainBase); tells the page logic.
        /// </summary>
        public virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (_vml != null)
            {
                _vml.OnLoaded();
            }
        }
    }
}
