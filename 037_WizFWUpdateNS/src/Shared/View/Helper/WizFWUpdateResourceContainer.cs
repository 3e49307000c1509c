/*
 * Holds one ResourceDictionary per wizard page and one for the bottom navigation. It also holds
 * Enum2PropNameTranslation, a table from page ID values (as int) to names. Each name in that table
 * equals the name of one of the properties declared here. NavigTop has neither a property nor a
 * table entry.
 */
using System.Collections.Generic;
using System.Windows;
using MVShared.MView.Helper;

namespace WizFWUpdateNS.Shared.View.Helper
{
    public class WizFWUpdateResourceContainer : BaseLanguageResourceContainer
    {
        public ResourceDictionary NavigBottom { get; private set; }
        public ResourceDictionary PageHomePlugDownloadError { get; private set; }
        public ResourceDictionary PageHomePlugInfo { get; private set; }
        public ResourceDictionary PageHomePlugSuccess { get; private set; }
        public ResourceDictionary PageHomePlugUpdateError { get; private set; }
        public ResourceDictionary PageRepeaterDownloadError { get; private set; }
        public ResourceDictionary PageRepeaterInfo { get; private set; }
        public ResourceDictionary PageRepeaterSuccess { get; private set; }
        public ResourceDictionary PageRepeaterUpdateError { get; private set; }
        /// <summary>
        /// Keyed by the integer value of PageIDWizFWUpdate and filled only in the constructor.
        /// </summary>
        public System.Collections.Generic.Dictionary<int,string> Enum2PropNameTranslation;

        public WizFWUpdateResourceContainer()
        {
            // Dictionary.Add throws ArgumentException on a duplicate key, so each listed page ID
            // must have a distinct value. A new page needs both a property and an entry here with
            // matching name.
            this.Enum2PropNameTranslation = new Dictionary<int,string>();
            this.Enum2PropNameTranslation.Add((int)PageIDWizFWUpdate.NavigBottom,"NavigBottom" );
            this.Enum2PropNameTranslation.Add((int)PageIDWizFWUpdate.PageHomePlugDownloadError,"PageHomePlugDownloadError" );
            this.Enum2PropNameTranslation.Add((int)PageIDWizFWUpdate.PageHomePlugInfo,"PageHomePlugInfo" );
            this.Enum2PropNameTranslation.Add((int)PageIDWizFWUpdate.PageHomePlugSuccess,"PageHomePlugSuccess" );
            this.Enum2PropNameTranslation.Add((int)PageIDWizFWUpdate.PageHomePlugUpdateError,"PageHomePlugUpdateError" );
            this.Enum2PropNameTranslation.Add((int)PageIDWizFWUpdate.PageRepeaterDownloadError,"PageRepeaterDownloadError" );
            this.Enum2PropNameTranslation.Add((int)PageIDWizFWUpdate.PageRepeaterInfo,"PageRepeaterInfo" );
            this.Enum2PropNameTranslation.Add((int)PageIDWizFWUpdate.PageRepeaterSuccess,"PageRepeaterSuccess" );
            this.Enum2PropNameTranslation.Add((int)PageIDWizFWUpdate.PageRepeaterUpdateError,"PageRepeaterUpdateError" );

        }

        
    }
 	
}
