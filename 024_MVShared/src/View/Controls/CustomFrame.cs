/*
 * Makes a Frame whose content inherits properties and resources from the surrounding element tree.
 */
using System.Windows.Controls;
using System.Windows;

namespace MVShared.View.Controls
{
    public class CustomFrame : Frame
    {
        public CustomFrame(){
            this.InheritanceBehavior = InheritanceBehavior.Default;
        }

        
    }
}
