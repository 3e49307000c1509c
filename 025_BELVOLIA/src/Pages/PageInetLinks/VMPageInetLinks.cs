/*
 * Holds the data for a page of grouped links and passes link clicks to the logical part. The data
 * is a three-level tree: super categories hold categories, and categories hold text and link
 * pairs. A routed command carries the clicked link as its parameter, and its handler passes that
 * string to the logical part's OnCMDOpenLink. At design time the constructor fills the tree with
 * sample entries for the designer. A converter maps each super category's numeric ID to a header
 * image.
 */
using System;
using System.Linq;
using MVShared.View.Interfaces;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows;
using MVShared.View.Helper;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Controls;


using BELVOLIA.Shared.View.Helper;


namespace BELVOLIA.Pages.PageInetLinks
{
  /// <summary>
  /// ViewModel for the internet links page. This class is able to store a reference to the logical part.
  /// The ViewModel can exchange informations between the View and the VML.
  /// 
  /// Interactionmethods between View and ViewModel, ViewModel and VML are defined.
  /// </summary>
  public class VMPageInetLinks : VMPageBase
  {
    #region Construct
    /// <summary>
    /// The list is created before the design-time block so that the block can add to it. Outside
    /// the designer it stays empty here.
    /// </summary>
    public VMPageInetLinks()
      : base()
    {
      SuperCategoryContainerList = new ObservableCollection<SuperCategoryContainer>();

      // Bind CMDOpenLink to an event
      BindingCMDOpenLink = new CommandBinding(CMDOpenLink);
      // The handler runs only once a view adds BindingCMDOpenLink to its CommandBindings. The
      // connection test page registers its own bindings in the same way.
      BindingCMDOpenLink.Executed += new ExecutedRoutedEventHandler(BindingCMDOpenLink_Executed);

      // Sample data is built only when running inside the designer.
      if(HelperDesignTime.IsInDesignTime)
      {
        ObservableCollection<CategoryContainer> categoryListSC1 = new ObservableCollection<CategoryContainer>();
        CategoryContainer categoryWelcome = new CategoryContainer();
        categoryWelcome.CategoryTitle = "Welcome to the Home Page!";
        categoryWelcome.LinkList.Add(new SingleLink("Run Network Test","netzmanager:runnettest"));
        categoryWelcome.LinkList.Add(new SingleLink("Download Log","netzmanager:createlog"));
        CategoryContainer categoryAdditionals = new CategoryContainer();
        categoryAdditionals.CategoryTitle = "Additionals";
        categoryAdditionals.LinkList.Add(new SingleLink("Sample page", "http://samplepage.example/"));
        categoryAdditionals.LinkList.Add(new SingleLink("Sample blog", "http://sampleblog.example/"));        
        categoryListSC1.Add(categoryWelcome);
        categoryListSC1.Add(categoryAdditionals);

        ObservableCollection<CategoryContainer> categoryListSC2 = new ObservableCollection<CategoryContainer>();
        CategoryContainer categoryHelps = new CategoryContainer();
        categoryHelps.CategoryTitle = "Helps Received";
        categoryHelps.LinkList.Add(new SingleLink("Google Mail Crypt - http://www.gnumeric.org", "http://www.linkpage.example/help/links"));
        categoryHelps.LinkList.Add(new SingleLink("Helpful Links - http://www.linkpage.example/help/links", "http://www.linkpage.example/help/links"));
        CategoryContainer categoryLicences = new CategoryContainer();
        categoryLicences.CategoryTitle = "Licences and Webpages Used";
        categoryLicences.LinkList.Add(new SingleLink("Notepad++ - http://notepad-plus-plus.org/", "http://notepad-plus-plus.org/"));
        categoryLicences.LinkList.Add(new SingleLink("Wordpress - http://de.wordpress.org", "http://de.wordpress.org"));
        categoryListSC2.Add(categoryHelps);
        categoryListSC2.Add(categoryLicences);

        SuperCategoryContainer scontainer0 = new SuperCategoryContainer();
        scontainer0.SuperCategoryTitle = "ABOUT";
        // The IDs 0 and 1 are the two values the converter maps to specific images.
        scontainer0.SuperCategoryID = 0;
        // This replaces the empty collection created by the SuperCategoryContainer constructor.
        scontainer0.CategoryList = categoryListSC1;

        SuperCategoryContainer scontainer1 = new SuperCategoryContainer();
        scontainer1.SuperCategoryTitle = "CREDITS";
        scontainer1.SuperCategoryID = 1;
        scontainer1.CategoryList = categoryListSC2;

        SuperCategoryContainerList.Add(scontainer0);
        SuperCategoryContainerList.Add(scontainer1);
      }
    }
    #endregion


    #region Command for internet and links application and so on - execute browser      
    /// <summary>
    /// Command for internet and links application and so on - execute browser
    /// </summary>
    public static readonly RoutedCommand CMDOpenLink = new RoutedCommand("CMDOpenLink", typeof(VMPageInetLinks));
    #endregion


    #region vml
    /// <summary>
    /// Each read fetches the logical part from the base class. It can be null when no logical part
    /// is attached, and the handler checks for that.
    /// </summary>
    public VMLPageInetLinks vml
    {
      get
      {
        return GetVML<VMLPageInetLinks>();
      }
    }
    #endregion

    #region SuperCategoryContainerList
    /// <summary>
    /// This is the top level of the tree that the view binds to.
    /// </summary>
    public ObservableCollection<SuperCategoryContainer> SuperCategoryContainerList { get; set; }
    #endregion


    #region BindingCMDOpenLink
    /// <summary>
    /// Set once in the constructor; only the class can replace it.
    /// </summary>
    public CommandBinding BindingCMDOpenLink
    {
      get;
      private set;
    }

    /// <summary>
    /// Does nothing when no logical part is attached, so a click is then ignored.
    /// </summary>
    private void BindingCMDOpenLink_Executed(object sender, ExecutedRoutedEventArgs e)
    {

      // Execute the BindingCMDOpenLink from VML
      if (vml != null)
      {  
        String link;

        // Coommand Parameter is a URL texts
        link = e.Parameter as String;
        // When the command parameter is not a string, link is null, and null is passed on.
        vml.OnCMDOpenLink(link);
      }
    }
    #endregion
  }




  /// <summary>
  /// A titled group of links. LinkList is created in the constructor, so links can be added
  /// straight away.
  /// </summary>
  public class CategoryContainer
  {
    public CategoryContainer()
    {
      LinkList = new ObservableCollection<SingleLink>();
    }

    public String CategoryTitle { get; set; }
    public ObservableCollection<SingleLink> LinkList { get; set; }
  }

  public class SingleLink
  {
    public SingleLink(String text, String link)
    {
      Text = text;
      Link = link;
    }
    /// <summary>
    /// The parameterless constructor leaves Text and Link null.
    /// </summary>
    public SingleLink()
    {
    }

    public String Text { get; set; }
    public String Link { get; set; }
  }

  /// <summary>
  /// A titled group of categories. Its SuperCategoryID selects the header image through
  /// ConverterSuperCategoryID2Image.
  /// </summary>
  public class SuperCategoryContainer
  {
    public SuperCategoryContainer()
    {
      CategoryList = new ObservableCollection<CategoryContainer>();
    }

    public int SuperCategoryID { get; set; }
    public String SuperCategoryTitle { get; set; }
    public ObservableCollection<CategoryContainer> CategoryList { get; set; }
  }



  /// <summary>
  /// Convert SuperCategoryID to an image
  /// </summary>
  public class ConverterSuperCategoryID2Image : IValueConverter
  {
    public ConverterSuperCategoryID2Image()
    {
    }

    /// <summary>
    /// Returns null for a null or non-int value. Otherwise it picks an image per ID and returns
    /// what the image loader provides. For example, a value of 1 selects ACKNOWLEDGMENTS_194x43.
    /// </summary>
    public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null)
        return null;

      if (value is int)
      {
        ImageLoaderExt imageLoaderExt = new ImageLoaderExt();
        switch ((int)value)
        {
          case (0):
            imageLoaderExt.Image = ImagesEnum.ABOUT_194x43;
            break;
          case (1):
            imageLoaderExt.Image = ImagesEnum.ACKNOWLEDGMENTS_194x43;
            break;
          default:
            // Any ID other than 0 or 1 falls back to the enum's zero value.
            imageLoaderExt.Image = default(ImagesEnum);
            break;
        }

        // ProvideValue is called with no service provider.
        return imageLoaderExt.ProvideValue(null);
      }

      return null;
    }

    public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
    {
      // The conversion is one-way only, so a binding that writes back raises
      // NotSupportedException.
      throw new NotSupportedException();
    }
  }
}
