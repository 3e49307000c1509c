/*
 * Loads the internet-link categories from an XML file into the page's view model the first time
 * the page becomes active. Every other page lifecycle callback goes to its matching PageCalled
 * handler, and a chosen link is opened through the application model's browser starter.
 */
using System;
using System.Text;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.IO;
using BELVOLIA.Shared.View.Helper;
using MVShared.View.Helper;
using MVShared.MView.BaseClasses;
using MVShared.Model;
using System.Windows;

namespace BELVOLIA.Pages.PageInetLinks
{
  public class VMLPageInetLinks : VMLPageBase
  {
    public VMLPageInetLinks() { }

    /// <summary>
    /// Hides the base vm with a typed accessor, so callers get the VMPageInetLinks instance without
    /// casting.
    /// </summary>
    new public VMPageInetLinks vm { get { return base.GetVM<VMPageInetLinks>(); } }

    public override void OnInitPage()
    {
        base.OnInitPage();
        PageCalledOnInitPage((VMLPageBase)this);
    }
      
    public override bool OnSetActive()
    {
      // _serializer doubles as the loaded flag. It is assigned before the read, so a failed load
      // is not attempted again on later activations.
      if (null == _serializer)
      {
        _serializer = new XmlSerializer(typeof(ObservableCollection<SuperCategoryContainer>));
        StreamReader sr = null;
        try
        {
          // The relative name resolves against the process working directory, and the text is
          // decoded with the system default code page.
          sr = new StreamReader(_filename, Encoding.Default);
          // If opening or deserializing throws, the list keeps its earlier value and activation
          // still goes on to PageCalledOnSetActive.
          vm.SuperCategoryContainerList = (ObservableCollection<SuperCategoryContainer>)_serializer.Deserialize(sr);
        }
        catch (Exception)
        {
        }
        finally
        {
          if (null != sr)
          {
            sr.Close();
            sr.Dispose();
          }
          sr = null;
        }
      }
      return PageCalledOnSetActive((VMLPageBase)this);
    }
    public override void OnShowPage()
    {
        PageCalledOnShowPage((VMLPageBase)this);
    }

    public override bool OnKillActive()
    {
        return PageCalledOnKillActive((VMLPageBase)this);
    }

    public override void OnHidePage()
    {
        PageCalledOnHidePage((VMLPageBase)this);
    }

    public override void OnCleanupPage()
    {
        PageCalledOnCleanupPage((VMLPageBase)this);
    }

    public override bool OnQueryIsModified()
    {
        return PageCalledOnQueryIsModified((VMLPageBase)this);
    }

    public override bool OnQueryCancel()
    {
        return PageCalledOnQueryCancel((VMLPageBase)this);
    }

    public override void OnCancel()
    {
        PageCalledOnCancel((VMLPageBase)this);
    }


    String _filename = @"NMInetLinks.xml";
    XmlSerializer _serializer;
    internal void OnCMDOpenLink(String strURI)
    {
      if( null != strURI
        && 0 < strURI.Length )
      {
        // oenen und Fehler anzeigen lassen oder Erfolg
        ITAHMAppModelMain appmodel = Application.Current as ITAHMAppModelMain;
        // A null or empty URI, or an application that is not an ITAHMAppModelMain, leaves the call
        // without effect.
        if( null != appmodel )
        {
          BrowserStartCodes startcode = appmodel.BrowserStarterWithDialing(strURI, SafeOwner());
        }
      }
    }
  } // end class VMLPageInetLinks
} // end namespace
