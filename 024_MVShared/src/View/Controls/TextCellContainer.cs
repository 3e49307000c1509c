using MVShared.MView.DatabindingHelper;

namespace MVShared.View.Controls
{
	public class TextCellContainer
	{
#region public_properties

		public MViewType<string> Text { get; set; }
		public MViewType<System.Windows.Visibility> IsVisible { get; set; }

#endregion public_properties

#region default_constructor

		/// <summary>
		/// Constructor; creates new text and visibility containers, sets the initial text to empty and the initial visibility to collapsed
		/// </summary>
		public TextCellContainer()
		{
			// Starts as "" rather than null, so the text is empty but defined before any line is
			// set.
			Text = new MViewType<string>("");
			IsVisible = new MViewType<System.Windows.Visibility>(System.Windows.Visibility.Collapsed);
		}

#endregion default_constructor

	}
}
