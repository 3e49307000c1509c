using MVShared.MView.BaseClasses;
using MVShared.MView;

using WizConnectionNS.Shared.MView;

namespace WizConnectionNS.Pages.PageCnfRouterAAKBrowser
{
    /// <summary>
    /// ViewModel für die Routerbrowserseite
    /// derzeit: Parent-Child mit Methodenweiterverteilung
    /// </summary>
	public class VMPageCnfRouterAAKBrowser : VMPageBaseEx<VMLPageCnfRouterAAKBrowser, WizConnectionParameter>
	{
	}
}
