/*
 * Tests the business library through its public calls. View data from the page is deserialized and
 * its texts picked by the thread culture, and Init takes the culture from saved options.
 * ConfigureLogging moves only the appender named rollingFile, and Common's strings follow
 * Common.Culture. Each test that changes process-wide state restores it in a finally block.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Daltetec.ElRecept.Business.Signer;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Business.Signer.Resources;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using Xunit;

// Cultures, saved options and log4net are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Signer.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Texts without Lang are the fallback. Type is given as a number: 0 for the name, and 2,
        /// which the test expects to read as ViewDataValueType.Date.
        /// </summary>
        private const string ViewDataJson =
            "{\"Description\":{\"Texts\":[{\"Text\":\"Podpis receptu\"}]}," +
            "\"Tabs\":[{\"Title\":{\"Texts\":[{\"Lang\":\"cs\",\"Text\":\"Data obecná\"},{\"Lang\":\"en\",\"Text\":\"Generic data\"}]}," +
            "\"Items\":[{\"Caption\":{\"Texts\":[{\"Text\":\"Jméno\"},{\"Lang\":\"en\",\"Text\":\"First name\"}]},\"Value\":\"Tomáš\",\"Type\":0,\"Colspan\":2}," +
            "{\"Caption\":{\"Texts\":[{\"Text\":\"Datum narození\"}]},\"Value\":\"1980-04-15T00:00:00\",\"Type\":2,\"Format\":\"{0:d}\"}]}]}";

        [Fact]
        public void ViewDataFromThePageIsLocalizedWithTheTextWithoutLanguageAsFallback()
        {
            // The Base64 round trip gives back the same UTF-8 bytes, so the deserializer gets the
            // raw JSON.
            var bytes = Convert.FromBase64String(Convert.ToBase64String(Encoding.UTF8.GetBytes(ViewDataJson)));

            var viewData = ViewData.DeserializeViewData(bytes);

            var tab = Assert.Single(viewData.Tabs);
            Assert.Equal(2, tab.Items.Length);
            Assert.Equal("Tomáš", tab.Items[0].Value);
            Assert.Equal(2, tab.Items[0].Colspan);
            Assert.Equal(ViewDataValueType.Date, tab.Items[1].Type);
            // The ISO string of a Date item is expected to arrive as a DateTime, not as text.
            Assert.Equal(new DateTime(1980, 4, 15), tab.Items[1].Value);
            Assert.Equal("{0:d}", tab.Items[1].Format);
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("cs");
                // Under cs, the text tagged cs is chosen over the one without a language.
                Assert.Equal("Data obecná", tab.Title.LocalizedText);
                Assert.Equal("Jméno", tab.Items[0].Caption.LocalizedText);
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                // Under en-US, the texts tagged en are chosen, so a neutral tag matches a specific
                // culture. Captions and the description with no en text fall back to the untagged
                // text.
                Assert.Equal("Generic data", tab.Title.LocalizedText);
                Assert.Equal("First name", tab.Items[0].Caption.LocalizedText);
                Assert.Equal("Datum narození", tab.Items[1].Caption.LocalizedText);
                Assert.Equal("Podpis receptu", viewData.Description.LocalizedText);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void InitTakesTheCultureFromSavedOptionsAndFallsBackToCzech()
        {
            // The current options are kept so that finally can write them back.
            var saved = Options.LoadOptions();
            var culture = CultureInfo.DefaultThreadCurrentUICulture;
            try
            {
                new Options { Language = "en-US" }.Save();
                // Init is expected to read the options saved just before and to set both default
                // cultures from Language.
                new WpfClientInitializerBase().Init(new string[0]);
                Assert.Equal("en-US", CultureInfo.DefaultThreadCurrentCulture.Name);
                Assert.Equal("en-US", CultureInfo.DefaultThreadCurrentUICulture.Name);

                // Options whose Language is null are expected to give Czech.
                new Options().Save();
                new WpfClientInitializerBase().Init(new string[0]);
                Assert.Equal("cs", CultureInfo.DefaultThreadCurrentUICulture.Name);
            }
            finally
            {
                // When no options file existed before, this writes one with a null Language, which
                // the check above shows also gives Czech.
                saved.Save();
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
            }
        }

        [Fact]
        public void ConfigureLoggingMovesTheRollingFileIntoTheLocalLogFolder()
        {
            // Each of the two appenders has its own file. Only the one named rollingFile should
            // move; the one named other keeps its path.
            var rollingFile = new RollingFileAppender { Name = "rollingFile", File = Path.Combine(Path.GetTempPath(), "signer-test.log"), Layout = new PatternLayout("%message%newline") };
            rollingFile.ActivateOptions();
            var other = new RollingFileAppender { Name = "other", File = Path.Combine(Path.GetTempPath(), "signer-other.log"), Layout = new PatternLayout("%message%newline") };
            other.ActivateOptions();
            // BasicConfigurator adds both appenders to the root logger, where ConfigureLogging is
            // expected to find them.
            BasicConfigurator.Configure(rollingFile, other);
            try
            {
                var logPath = WpfClientInitializerBase.ConfigureLogging();

                Assert.Equal(WpfClientInitializerBase.GetLocalLogPath(), logPath);
                Assert.True(Directory.Exists(logPath));
                Assert.Equal(Path.Combine(logPath, "log.txt"), rollingFile.File);
                Assert.Equal(Path.Combine(Path.GetTempPath(), "signer-other.log"), other.File);
            }
            finally
            {
                ((Hierarchy)LogManager.GetRepository()).ResetConfiguration();
            }
        }

        [Fact]
        public void CommonStringsAreCzechWithEnglishBeside()
        {
            try
            {
                Common.Culture = new CultureInfo("cs");
                Assert.Equal("Chyba", Common.ERROR);
                Common.Culture = new CultureInfo("en-US");
                Assert.Equal("Error", Common.ERROR);
            }
            finally
            {
                // Null makes the resource lookups use the thread's UI culture again.
                Common.Culture = null;
            }
        }
    }
}
