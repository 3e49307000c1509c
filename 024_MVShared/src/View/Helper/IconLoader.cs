/*
 * Loads a System.Drawing.Icon from a WPF resource named by a pack URI string. It returns null for
 * a null string and for any failure, such as a malformed URI, a missing resource or data that is
 * not an icon. The resource stream is closed whenever it was opened.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace MVShared.View.Helper
{
  public class IconLoader
  {

    public static System.Drawing.Icon GetIconFromResource(string packUri)
    {
      if (packUri == null)
      {
        return null;
      }

      System.Drawing.Icon ico = null;
      System.IO.Stream iconStream = null;

      try
      {

        //Load the icon
        iconStream = Application.GetResourceStream(new Uri(packUri)).Stream;
        ico = new System.Drawing.Icon(iconStream);
      }
      catch (System.Exception)
      {
      }
      finally
      {
        if (iconStream != null)
        {
          //Close the stream
          iconStream.Close();
          iconStream.Dispose();
        }
      }

      return ico;
    }
  }
}
