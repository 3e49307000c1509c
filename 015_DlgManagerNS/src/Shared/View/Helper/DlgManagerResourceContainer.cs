/*
 * Language resource container of the dialog manager. It exposes one resource dictionary per page,
 * plus one for the bottom navigation. It also maps page ids to the names of those properties, a
 * map filled once in the constructor.
 */
using System.Collections.Generic;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using MVShared.MView.BaseClasses;
using System.Windows;
using System.Windows.Controls;

namespace DlgManagerNS.Shared.View.Helper
{
    public class DlgManagerResourceContainer : BaseLanguageResourceContainer
    {
        /// <summary>
        /// Keys are PageIDDlgManager values cast to int, and each value is the exact name of one
        /// ResourceDictionary property below. The field is public and mutable, so entries can still
        /// be added after construction.
        /// </summary>
        public Dictionary<int, string> Enum2PropNameTranslation;

        public ResourceDictionary PageDlgErrorMessage { get; private set; }
        public ResourceDictionary PageDlgPassword { get; private set; }
        public ResourceDictionary PageDlgTemplate { get; private set; }
        public ResourceDictionary PageDlgHotSpotSettings { get; private set; }
        public ResourceDictionary PageDlgMiniNM { get; private set; }
        public ResourceDictionary PageDlgNotificationSystem { get; private set; }
        public ResourceDictionary PageDlgConnectionStatistics { get; private set; }
        public ResourceDictionary PageDlgRouterWiringSelector { get; private set; }
        public ResourceDictionary PageDlgRouterWiringImages { get; private set; }
        public ResourceDictionary PageDlgCreateOwnShare { get; private set; }
        public ResourceDictionary NavigBottom { get; private set; }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so two page ids sharing an
        /// underlying value would make this constructor fail.
        /// </summary>
        public DlgManagerResourceContainer()
        {
            Enum2PropNameTranslation = new Dictionary<int, string>();
            // There is one entry for each of the eleven ResourceDictionary properties; a page id
            // without an entry here has no name in the map.
            Enum2PropNameTranslation.Add((int)PageIDDlgManager.NavigBottom, "NavigBottom");
            Enum2PropNameTranslation.Add((int)PageIDDlgManager.PageDlgErrorMessage, "PageDlgErrorMessage");
            Enum2PropNameTranslation.Add((int)PageIDDlgManager.PageDlgPassword, "PageDlgPassword");
            Enum2PropNameTranslation.Add((int)PageIDDlgManager.PageDlgHotSpotSettings, "PageDlgHotSpotSettings");
            Enum2PropNameTranslation.Add((int)PageIDDlgManager.PageDlgTemplate, "PageDlgTemplate");
            Enum2PropNameTranslation.Add((int)PageIDDlgManager.PageDlgMiniNM, "PageDlgMiniNM");
            Enum2PropNameTranslation.Add((int)PageIDDlgManager.PageDlgNotificationSystem, "PageDlgNotificationSystem");
            Enum2PropNameTranslation.Add((int)PageIDDlgManager.PageDlgConnectionStatistics, "PageDlgConnectionStatistics");
            Enum2PropNameTranslation.Add((int)PageIDDlgManager.PageDlgRouterWiringSelector, "PageDlgRouterWiringSelector");
            Enum2PropNameTranslation.Add((int)PageIDDlgManager.PageDlgRouterWiringImages, "PageDlgRouterWiringImages");
            Enum2PropNameTranslation.Add((int)PageIDDlgManager.PageDlgCreateOwnShare, "PageDlgCreateOwnShare");
        }
    }
}
