using System.Collections.Generic;
using System.Linq;
using DlgManagerNS.Pages.PageDlgHotSpotSettings;
using Project.Tests.MCommonTests;
using Welvetro.MSystemHlp.HSDB;
using Xunit;

namespace Project.Tests.Dialogs
{
    /// <summary>
    /// The hotspot settings dialog's country tree: built from the database's countries with the
    /// configured ones checked, and read back into the country codes that get saved.
    /// </summary>
    public class CountrySelectionTreeTests
    {
        [Fact]
        public void ConfiguredCountriesAreCheckedAndAContinentChecksAllItsCountries()
        {
            using (new TempAppData())
            {
                HotspotDB.Init();
                VMLPageDlgHotSpotSettings page = new VMLPageDlgHotSpotSettings();

                // a code the database does not know is dropped
                List<TreeViewModel> tree = page.CreateCountrySelectionList(new[] { "DE", "XX" });

                TreeViewModel root = Assert.Single(tree);
                TreeViewModel europe = Assert.Single(root.Children);
                Assert.Equal(Continents.Europe, europe.Data);
                Assert.Equal(new[] { "AT", "CH", "DE", "NL" }, europe.Children.Select(c => (string)c.Data).OrderBy(c => c));
                Assert.True(europe.Children.Single(c => (string)c.Data == "DE").IsChecked);
                // some countries checked: the continent and the root are undecided
                Assert.Null(europe.IsChecked);
                Assert.Null(root.IsChecked);
                Assert.Equal(new[] { "DE" }, page.GetSelectedCountries(tree));

                europe.IsChecked = true;
                Assert.True(root.IsChecked);
                Assert.Equal(new[] { "AT", "CH", "DE", "NL" }, page.GetSelectedCountries(tree).OrderBy(c => c));

                europe.Children.Single(c => (string)c.Data == "NL").IsChecked = false;
                Assert.Null(root.IsChecked);
                Assert.Equal(new[] { "AT", "CH", "DE" }, page.GetSelectedCountries(tree).OrderBy(c => c));
            }
        }

        [Fact]
        public void NothingConfiguredLeavesEveryCountryUncheckedAndSavesAnEmptySelection()
        {
            using (new TempAppData())
            {
                HotspotDB.Init();
                VMLPageDlgHotSpotSettings page = new VMLPageDlgHotSpotSettings();

                List<TreeViewModel> tree = page.CreateCountrySelectionList(null);

                Assert.False(tree[0].IsChecked);
                Assert.Empty(page.GetSelectedCountries(tree));
                // a list not built by the dialog (no single root) gives no selection at all
                Assert.Null(page.GetSelectedCountries(new List<TreeViewModel>()));
            }
        }
    }
}
