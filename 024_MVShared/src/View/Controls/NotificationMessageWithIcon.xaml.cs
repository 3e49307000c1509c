/*
 * User control that shows a notification as FlowDocument text beside a DrawingImage icon. It has
 * dependency properties for the text, the image and its size, margins and alignment, an error
 * value and a separate data context for text boxes. The constructor makes the control itself the
 * DataContext of RootElement, so the XAML inside binds to these properties.
 * SolutionDetailsBtn_Clicked turns a Hyperlink sender into a clickedHyperlinkInsideFlowDocument
 * event carrying the link's Tag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;


namespace MVShared.View.Controls
{
  /// <summary>
  /// Interaction logic for NotificationMessageWithIcon.xaml
  /// </summary>
  public partial class NotificationMessageWithIcon : UserControl
  {
    /// <summary>
    /// Registered without metadata, so it is null until set. It is kept apart from DataContext,
    /// which inside the control points at the control itself.
    /// </summary>
    public static readonly DependencyProperty TextBoxesDataContextProperty =
        DependencyProperty.Register("TextBoxesDataContext", typeof(Object), typeof(NotificationMessageWithIcon));
    public Object TextBoxesDataContext
    {
      get { return (Object)GetValue(TextBoxesDataContextProperty); }
      set { this.SetValue(TextBoxesDataContextProperty, value);}
    }


    /// <summary>
    /// Only RootElement gets this DataContext, not the control itself. Bindings placed on this
    /// control by its parent therefore still resolve against the parent's inherited DataContext.
    /// </summary>
    public NotificationMessageWithIcon()
    {
      this.InitializeComponent();
      RootElement.DataContext = this;
    }

    /// <summary>
    /// Typed as Enum, so a value of any enum type can be stored; it has no default and stays null
    /// until set.
    /// </summary>
    public static readonly DependencyProperty ErrorNoProperty =
        DependencyProperty.Register("ErrorNo", typeof(Enum), typeof(NotificationMessageWithIcon));
    public Enum ErrorNo
    {
      get { return (Enum)GetValue(ErrorNoProperty); }
      set { this.SetValue(ErrorNoProperty, value); }
    }

    public static readonly DependencyProperty NotificationTextProperty =
        DependencyProperty.Register("NotificationText", typeof(FlowDocument), typeof(NotificationMessageWithIcon));
    public FlowDocument NotificationText
    {
      get { return (FlowDocument)GetValue(NotificationTextProperty); }
      set { this.SetValue(NotificationTextProperty, value); }
    }

    /// <summary>
    /// The default Thickness(5) means 5 units on all four sides; the image margin below uses the
    /// same default.
    /// </summary>
    public static readonly DependencyProperty NotificationTextMarginProperty =
        DependencyProperty.Register("NotificationTextMargin", typeof(Thickness), typeof(NotificationMessageWithIcon),
            new PropertyMetadata(new Thickness(5)));
    public Thickness NotificationTextMargin
    {
      get { return (Thickness)GetValue(NotificationTextMarginProperty); }
      set { this.SetValue(NotificationTextMarginProperty, value); }
    }

    public static readonly DependencyProperty NotificationImageProperty =
        DependencyProperty.Register("NotificationImage", typeof(DrawingImage), typeof(NotificationMessageWithIcon));
    public DrawingImage NotificationImage
    {
      get { return (DrawingImage)GetValue(NotificationImageProperty); }
      set { this.SetValue(NotificationImageProperty, value); }
    }

    public static readonly DependencyProperty NotificationImageMarginProperty =
        DependencyProperty.Register("NotificationImageMargin", typeof(Thickness), typeof(NotificationMessageWithIcon),
            new PropertyMetadata(new Thickness(5)));
    public Thickness NotificationImageMargin
    {
      get { return (Thickness)GetValue(NotificationImageMarginProperty); }
      set { this.SetValue(NotificationImageMarginProperty, value); }
    }
    /// <summary>
    /// Width and height both default to 32, giving a 32 by 32 icon area unless they are set.
    /// </summary>
    public static readonly DependencyProperty NotificationImageWidthProperty =
        DependencyProperty.Register("NotificationImageWidth", typeof(double), typeof(NotificationMessageWithIcon),
            new PropertyMetadata((double)32));
    public double NotificationImageWidth
    {
      get { return (double)GetValue(NotificationImageWidthProperty); }
      set { this.SetValue(NotificationImageWidthProperty, value); }
    }

    public static readonly DependencyProperty NotificationImageHeightProperty =
        DependencyProperty.Register("NotificationImageHeight", typeof(double), typeof(NotificationMessageWithIcon),
            new PropertyMetadata((double)32));
    public double NotificationImageHeight
    {
      get { return (double)GetValue(NotificationImageHeightProperty); }
      set { this.SetValue(NotificationImageHeightProperty, value); }
    }

    /// <summary>
    /// Both alignments default to Center, so the icon sits centered in its area.
    /// </summary>
    public static readonly DependencyProperty NotificationImageVerticalAlignmentProperty =
      DependencyProperty.Register("NotificationImageVerticalAlignment", typeof(VerticalAlignment), typeof(NotificationMessageWithIcon),
          new PropertyMetadata(VerticalAlignment.Center));

    public VerticalAlignment NotificationImageVerticalAlignment
    {
      get { return (VerticalAlignment)GetValue(NotificationImageVerticalAlignmentProperty); }
      set { this.SetValue(NotificationImageVerticalAlignmentProperty, value); }
    }

    public static readonly DependencyProperty NotificationImageHorizontalAlignmentProperty =
      DependencyProperty.Register("NotificationImageHorizontalAlignment", typeof(HorizontalAlignment), typeof(NotificationMessageWithIcon),
          new PropertyMetadata(HorizontalAlignment.Center));

    public HorizontalAlignment NotificationImageHorizontalAlignment
    {
      get { return (HorizontalAlignment)GetValue(NotificationImageHorizontalAlignmentProperty); }
      set { this.SetValue(NotificationImageHorizontalAlignmentProperty, value); }
    }

    public delegate void ClickedHyperlinkInsideFlowDocumentEventHandler(string tag);
    /// <summary>
    /// Raised with the Tag of a clicked hyperlink; when nothing is subscribed, clicks are dropped.
    /// </summary>
    public event ClickedHyperlinkInsideFlowDocumentEventHandler clickedHyperlinkInsideFlowDocument;

    /// <summary>
    /// Fires only when the sender is a Hyperlink and a subscriber exists. The Tag is cast to
    /// String, so a null Tag is passed on as null, while a Tag of another type throws
    /// InvalidCastException.
    /// </summary>
    private void SolutionDetailsBtn_Clicked(Object sender, System.Windows.RoutedEventArgs e)
    {
      Hyperlink hl = sender as Hyperlink;
      if (hl != null && clickedHyperlinkInsideFlowDocument != null)
      {
        clickedHyperlinkInsideFlowDocument((String)hl.Tag);
      }
    }
  }
}
