/*
 * Command object that a menu or button can bind to for its text, tooltip, image and visibility,
 * and that relays execution to subscribers of Executed. Every wrapper is created in the
 * constructors and starts collapsed unless a visibility is passed. CanExecute always answers true.
 */
using System;
using System.Windows.Input;
using MVShared.MView.DatabindingHelper;

namespace MVShared.View.Helper
{
	public class CustomCommandTarget : ICommand
	{
#region public_properties

		public MViewType<string> Text { get; set; }
		public MViewType<string> ToolTip { get; set; }
		public MViewType<System.Windows.Media.ImageSource> Image { get; set; }
		public MViewType<System.Windows.Visibility> Visibility { get; set; }
		public MViewType<bool> IsStaticElement { get; set; }


#endregion public_properties



#region events

		public event CustomMenuItemEventHandler Executed;

#endregion events


#region constructors

		public CustomCommandTarget()
		{
			Text = new MViewType<string>(null);
			ToolTip = new MViewType<string>(null);
			Image = new MViewType<System.Windows.Media.ImageSource>(null);
			Visibility = new MViewType<System.Windows.Visibility>(System.Windows.Visibility.Collapsed);
			IsStaticElement = new MViewType<bool>(false);
		}

		public CustomCommandTarget(string text, System.Windows.Media.ImageSource image, string toolTip)
		{
			Text = new MViewType<string>(text);
			ToolTip = new MViewType<string>(toolTip);
			Image = new MViewType<System.Windows.Media.ImageSource>(image);
			Visibility = new MViewType<System.Windows.Visibility>(System.Windows.Visibility.Collapsed);
			IsStaticElement = new MViewType<bool>(false);
		}

		/// <summary>
		/// Chains to the three-argument constructor first, then replaces its collapsed visibility
		/// with the given one.
		/// </summary>
		public CustomCommandTarget(string text, System.Windows.Media.ImageSource image, string toolTip, System.Windows.Visibility visibility)
		: this(text, image, toolTip)
		{
			Visibility.Value = visibility;
		}

#endregion constructors



#region ICommand_implementation

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public event EventHandler CanExecuteChanged;

		public void Execute(object parameter)
		{
			// Handlers receive this command and the command parameter. Any exception they throw is
			// caught and dropped, so the caller never sees it and any later handlers in the
			// invocation list are not reached.
			try
			{
				if(Executed != null)
					Executed(this, parameter);
			}
			catch(Exception)
			{
				return;
			}
		}


#endregion ICommand_implementation


#region Interface_methods

		public override string ToString()
		{
			// Returns null for an instance built with the default constructor until Text.Value is
			// set.
			return Text.Value;
		}

#endregion Interface_methods
	}
}
