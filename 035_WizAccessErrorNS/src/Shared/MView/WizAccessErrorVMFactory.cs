/*
 * Supplies the wizard's view models and language resources. One instance per page ID is created on
 * first request and reused after that, while the plain getter returns only instances that already
 * exist. ReadResourceDLL must run before CurrentLanguage is set, because the setter loads
 * dictionaries through the manager that ReadResourceDLL creates. The factory also holds the shared
 * parameter and the current window.
 */
using System.Globalization;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using WizAccessErrorNS.PageFault;
using WizAccessErrorNS.PageHotlineCall;
using WizAccessErrorNS.PageResult;
using WizAccessErrorNS.PageSolution;
using WizAccessErrorNS.Shared.View.Helper;
using System.Windows;


namespace WizAccessErrorNS.Shared.MView
{
  public class WizAccessErrorVMFactory : IVMFactory
  {
    #region attributes

    private CultureInfo _currentLanguage;

    #endregion


    #region local properties

    public CultureInfo CurrentLanguage
    {
      get { return _currentLanguage; }
      // Dictionaries are reloaded only when the culture actually changes; setting the same culture
      // again does nothing. The value must not be null, since Equals is called on it. The first
      // set always loads, because the field starts null and Equals returns false for null.
      set
      {
        if (!value.Equals(_currentLanguage))
        {
          _currentLanguage = value;
          LanguageResourceManager.ReadLanguageDicts(_currentLanguage, "WizAccessErrorLoc");
        }
      }
    }

    public LanguageResourceManager<WizAccessErrorResourceContainer> LanguageResourceManager { get; private set; }

    public Window CurrentWnd { get; set; }

    public Window GetCurrentWindow()
    {
      return CurrentWnd;
    }

    protected WizAccessErrorParameter Parameter { get; set; }

    public ParameterBase GetParameter()
    {
      return Parameter;
    }

    public void SetParameter(WizAccessErrorParameter value)
    {
      // Stores the parameter that GetParameter later returns as ParameterBase.
      Parameter = value;
      var dummy = Parameter;
    }

    protected VMPageFault PageFaultVMInstance { get; set; }
    protected VMPageHotlineCall PageHotlineCallVMInstance { get; set; }
    protected VMPageResult PageResultVMInstance { get; set; }
    protected VMPageSolution PageSolutionVMInstance { get; set; }
    protected VMNavigBottom NavigBottomVMInstance { get; set; }


    #endregion

    #region c'trs/d'trs

    /// <summary>
    /// At design time all five view models are created at once, so GetVMInstance returns instances.
    /// At run time they stay null until GetOrCreateVMInstance is called.
    /// </summary>
    internal WizAccessErrorVMFactory()
    {
      if (HelperDesignTime.IsInDesignTime)
      {
        PageFaultVMInstance = new VMPageFault();
        PageHotlineCallVMInstance = new VMPageHotlineCall();
        PageResultVMInstance = new VMPageResult();
        PageSolutionVMInstance = new VMPageSolution();
        NavigBottomVMInstance = new VMNavigBottom();
      }
    }

    #endregion

    #region public members

    public Window GetWindow()
    {
      return CurrentWnd;
    }

    /// <summary>
    /// The integer is cast to the page enum without a range check. An ID that matches none of the
    /// five cases falls through the switch and yields null.
    /// </summary>
    public object GetOrCreateVMInstance(int pageID)
    {
      return GetOrCreateVMInstance((PageIDWizAccessError)pageID);
    }

    /// <summary>
    /// Example: the first call for PageResult creates a VMPageResult and stores it, and every later
    /// call returns that same object.
    /// </summary>
    public object GetOrCreateVMInstance(PageIDWizAccessError pageID)
    {
      object result = null;
      switch (pageID)
      {
        case PageIDWizAccessError.PageFault:
          if (PageFaultVMInstance == null)
            PageFaultVMInstance = new VMPageFault();
          result = PageFaultVMInstance;
          break;
        case PageIDWizAccessError.PageHotlineCall:
          if (PageHotlineCallVMInstance == null)
            PageHotlineCallVMInstance = new VMPageHotlineCall();
          result = PageHotlineCallVMInstance;
          break;
        case PageIDWizAccessError.PageResult:
          if (PageResultVMInstance == null)
            PageResultVMInstance = new VMPageResult();
          result = PageResultVMInstance;
          break;
        case PageIDWizAccessError.PageSolution:
          if (PageSolutionVMInstance == null)
            PageSolutionVMInstance = new VMPageSolution();
          result = PageSolutionVMInstance;
          break;

        // navigation (bottom)
        case PageIDWizAccessError.NavigBottom:
          if (NavigBottomVMInstance == null)
            NavigBottomVMInstance = new VMNavigBottom();
          result = NavigBottomVMInstance;
          break;
      }
      return result;
    }

    public object GetVMInstance(int pageID)
    {
      return GetVMInstance((PageIDWizAccessError)pageID);
    }

    /// <summary>
    /// Unlike GetOrCreateVMInstance, this never creates anything. At run time it returns null for
    /// any page not yet requested.
    /// </summary>
    internal object GetVMInstance(PageIDWizAccessError PageID)
    {
      object result = null;
      switch (PageID)
      {
        case PageIDWizAccessError.PageFault:
          result = PageFaultVMInstance;
          break;
        case PageIDWizAccessError.PageHotlineCall:
          result = PageHotlineCallVMInstance;
          break;
        case PageIDWizAccessError.PageResult:
          result = PageResultVMInstance;
          break;
        case PageIDWizAccessError.PageSolution:
          result = PageSolutionVMInstance;
          break;

        // navigation (bottom)
        case PageIDWizAccessError.NavigBottom:
          result = NavigBottomVMInstance;
          break;
      }
      return result;
    }

    /// <summary>
    /// Only the window reference is cleared; the view models, the parameter and the language
    /// resources stay in place.
    /// </summary>
    internal void Cleanup()
    {
      CurrentWnd = null;
    }

    /// <summary>
    /// Creates a new resource manager, then sets the German culture, which loads the
    /// WizAccessErrorLoc dictionaries. At design time the manager is left without a language.
    /// </summary>
    public void ReadResourceDLL()
    {
      LanguageResourceManager = new LanguageResourceManager<WizAccessErrorResourceContainer>();
      if (!HelperDesignTime.IsInDesignTime)
      {
        CurrentLanguage = new CultureInfo("de", false);
      }
    }

    #endregion
  }
}
