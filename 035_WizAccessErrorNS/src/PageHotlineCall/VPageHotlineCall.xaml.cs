using System.Windows.Controls;

namespace WizAccessErrorNS.PageHotlineCall
{
    /// <summary>
    /// Hotline page: the code to give the hotline.
    /// </summary>
    public partial class VPageHotlineCall : Page
    {
        public VPageHotlineCall(VMPageHotlineCall vm)
        {
            InitializeComponent();
            this.DataContext = vm;
        }
    }
}
