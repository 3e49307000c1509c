/*
 * Mutable holder for the parts of an HTML page: title, head, body and lists of scripts and meta
 * tags, each exposed as a get/set property. The constructor sets nothing, so every field,
 * including both lists, starts as null.
 */
using System.Collections.Generic;

namespace MInfraIS2Agents.Http {
  public sealed class HtmlPage
  {
    private string title;
    private string head;
    private string body;
    private List<string> scripts;
    private List<string> metaTags;

    public HtmlPage ()
    {
    }

    public string Title
    {
      get { return title; }
      set { title = value; }
    }

    public string Head
    {
      get { return head; }
      set { head = value; }
    }

    public string Body
    {
      get { return body; }
      set { body = value; }
    }

    /// <summary>
    /// The setter stores the list reference it is given, so later changes made by the caller show
    /// up here.
    /// </summary>
    public List<string> Scripts
    {
      get { return scripts; }
      set { scripts = value; }
    }

    public List<string> MetaTags
    {
      get { return metaTags; }
      set { metaTags = value; }
    }
  }

}
