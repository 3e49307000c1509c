using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using BELVOLIA.Pages.PageFAQ;
using MVShared.View.Helper;
using Xunit;

namespace Project.Tests.App
{
    /// <summary>
    /// The FAQ page's list, shipped beside the program, read as VMLPageFAQ.OnSetActive reads it (its
    /// own types; the page itself needs WPF): each entry opens a topic the help file maps.
    /// </summary>
    public class FAQListTests
    {
        [Fact]
        public void TheShippedFAQListHasEntriesForTheHelpFilesTopic()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "netz_html/de/_AppControl/_WebForm/LORRAVEX/FAQ.xmlz");
            ObservableCollection<SingleFAQLink> list;
            using (StreamReader reader = new StreamReader(file, Encoding.Default))
            {
                list = (ObservableCollection<SingleFAQLink>)new XmlSerializer(typeof(ObservableCollection<SingleFAQLink>)).Deserialize(reader);
            }

            Assert.Equal(2, list.Count);
            Assert.All(list, l => Assert.Equal((int)HelpTopic.MTopicTop, l.ChmID));
        }
    }
}
