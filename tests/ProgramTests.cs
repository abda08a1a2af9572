/*
 * Unit tests for the signer client outside PDF signing: parsing of the custom-scheme launch link,
 * random key and salt generation, the Sign endpoint's origin check, the window model built from
 * view data, a certificate and optional PDF bytes, and the formatting of view-data values. Tests
 * that depend on culture set the thread culture and restore it in finally, so later tests on the
 * same thread see the original culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Aquasoft.Core.Logging;
using Aquasoft.Core.Logging.Log4Net;
using Aquasoft.Core.Validation;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Signer.Business;
using Daltetec.ElRecept.Signer.Initialization;
using Daltetec.ElRecept.Signer.Model;
using Daltetec.ElRecept.Signer.Server;
using Daltetec.ElRecept.Signer.UI.Formatting;
using Xunit;

namespace Signer.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void ArgumentsParserReadsTheWholeLink()
        {
            // Parameters follow the scheme as key=value pairs separated by '?' rather than '&'.
            var arguments = new ArgumentsParser("erpsign://port=8181?guid=a1b2?connectiontimeout=30?signaturetimeout=90?testingMode=true").Parse();

            Assert.Equal(8181, arguments.ServerPort);
            Assert.Equal("a1b2", arguments.RequestGuid);
            Assert.Equal(30, arguments.ConnectionTimeout);
            Assert.Equal(90, arguments.SignatureTimeout);
            Assert.True(arguments.TestingMode);
        }

        [Fact]
        public void ArgumentsParserFallsBackToDefaultTimeouts()
        {
            // A connection timeout of zero is treated as unset, just like the absent signature
            // timeout, so both fall back to their defaults.
            var arguments = new ArgumentsParser("erpsign://port=8181?guid=a1b2?connectiontimeout=0").Parse();

            Assert.Equal(20, arguments.ConnectionTimeout);
            Assert.Equal(120, arguments.SignatureTimeout);
            Assert.False(arguments.TestingMode);
        }

        [Fact]
        public void ArgumentsParserRefusesABadPortAndAMissingGuid()
        {
            // Port 70000 lies above the TCP maximum of 65535, and a link without a guid fails with
            // its own message.
            Assert.Equal("Invalid port specified.", Assert.Throws<ApplicationException>(() => new ArgumentsParser("erpsign://port=70000?guid=a1b2").Parse()).Message);
            Assert.Equal("Invalid request guid specified.", Assert.Throws<ApplicationException>(() => new ArgumentsParser("erpsign://port=8181").Parse()).Message);
        }

        [Fact]
        public void GenerateEncryptingKeyGivesANewRandomKeyAndSalt()
        {
            var manager = new SignatureManager(null);

            var first = manager.GenerateEncryptingKey(new RequestData());
            var second = manager.GenerateEncryptingKey(new RequestData());

            // The Base64 values decode to a 32-byte key and a 16-byte salt; two calls must differ
            // in both, which shows that each call draws fresh random bytes.
            Assert.Equal(32, Convert.FromBase64String(first.key).Length);
            Assert.Equal(16, Convert.FromBase64String(first.salt).Length);
            Assert.NotEqual(first.key, second.key);
            Assert.NotEqual(first.salt, second.salt);
        }

        [Fact]
        public void SignAcceptsOnlyOriginsOfLocalhostAndTheSecureDomains()
        {
            // LoggingService.Service is static, so this setting remains in place for any later
            // test in the same run.
            LoggingService.Service = new Log4NetLoggingService(false);
            var originValidator = new Sign().OriginValidator;

            // Accepted are https on the listed domains and http on localhost with a port; rejected
            // are plain http on a domain, a lookalike host without a dot before the domain, the
            // domain used as the prefix of another host, and null.
            Assert.True(originValidator("https://erecept.sellanor.cz"));
            Assert.True(originValidator("https://app.sellanor.gov.cz"));
            Assert.True(originValidator("http://localhost:3000"));
            Assert.False(originValidator("http://erecept.sellanor.cz"));
            Assert.False(originValidator("https://evilsellanor.cz"));
            Assert.False(originValidator("https://sellanor.cz.example.com"));
            Assert.False(originValidator(null));
        }

        /// <summary>
        /// The Czech item carries no language code, and the English item is tagged "en".
        /// </summary>
        private static ViewDataLocalizableText Text(string czech, string english) =>
            new ViewDataLocalizableText(new[] { new ViewDataLocalizableTextItem(czech, null), new ViewDataLocalizableTextItem(english, "en") });

        [Fact]
        public void SignatureRequestWindowModelShowsTheViewDataAndTheCertificate()
        {
            var general = new ViewDataTab
            {
                Title = Text("Data obecná", "Generic data"),
                Items = new[]
                {
                    new ViewDataItem { Caption = Text("Jméno", "First name"), Value = "Tomáš" },
                    new ViewDataItem { Caption = Text("Adresa", "Address"), Value = "Praha", Colspan = 2 },
                },
            };
            var attachments = new ViewDataTab { Title = Text("Přílohy", "Attachments") };
            var viewData = new ViewData { Tabs = new[] { general, attachments } };
            var certificate = TestCertificate.Load();
            var culture = Thread.CurrentThread.CurrentCulture;
            var uiCulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // The Czech culture makes captions resolve to the Czech items, which are the
                // values asserted below.
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("cs");

                var model = new SignatureRequestWindowModel(new RequestData(), viewData, null, certificate);

                Assert.Equal(new[] { "Data obecná", "Přílohy" }, model.Tabs.Select(t => t.EntityUIMetadata.Caption));
                Assert.Same(general, model.Tabs[0].TabData);
                // Metadata is keyed by member path into the tab data; TabData.Items[1].Value is
                // the second item, and an item without a Colspan reports 1.
                Assert.Equal("Adresa", model.Tabs[0].EntityUIMetadata["TabData.Items[1].Value"].Caption);
                Assert.Equal(2, model.Tabs[0].EntityUIMetadata["TabData.Items[1].Value"].Colspan);
                Assert.Equal(1, model.Tabs[0].EntityUIMetadata["TabData.Items[0].Value"].Colspan);
                // A tab whose Items were never set yields no members.
                Assert.Empty(model.Tabs[1].EntityUIMetadata.Members);
                Assert.Equal("Pavel Svoboda", model.CertificateInfo.SignerFullName);
                // Compared in UTC because NotValidAfter is read back in local time.
                Assert.Equal(TestCertificate.NotAfter, model.CertificateInfo.NotValidAfter.ToUniversalTime());
                // The version text ends with the process bitness followed by a trailing space.
                Assert.Equal("Verze: 1.0.0 " + (Environment.Is64BitProcess ? "x64" : "x86") + " ", model.VersionText);
                Assert.Null(model.PdfMetadata);
                model.Validate();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }

        [Fact]
        public void SignatureRequestWindowModelRequiresTheReasonOfAPdfSignature()
        {
            // With null view data and PDF bytes there are no tabs, Data keeps the bytes, and the
            // created PdfMetadata passes validation as initially filled.
            var model = new SignatureRequestWindowModel(new RequestData(), null, new byte[] { 1 }, TestCertificate.Load());
            Assert.Empty(model.Tabs);
            Assert.Equal(new byte[] { 1 }, model.Data);
            model.Validate();

            // An empty reason triggers the required-value rule; the model itself serves as the
            // localization provider for the resulting message.
            model.PdfMetadata.Duvod = "";

            var exception = Assert.Throws<ValidationException>(() => model.Validate());
            Assert.Equal("Duvod: a value is required.", exception.ValidationResult.Localize(localizationProvider: model).Single().Message);
        }

        [Fact]
        public void ViewDataMemberFormatterPrefersTheItemFormatThenDatesThenTheDefault()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // The invariant culture fixes the short date pattern as MM/dd/yyyy for the Date
                // case below.
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                var date = new DateTime(1980, 4, 15, 10, 30, 0);

                // An item's own Format wins even over the Date type and is applied as a composite
                // format; without one, Date gives the culture's short date, while DateTime and
                // Number use the passed format string, and a null value yields null.
                Assert.Equal("BMI: 70.6", new ViewDataMemberFormatter(new ViewDataItem { Format = "BMI: {0}", Type = ViewDataValueType.Date }).Format(null, 70.6, null));
                Assert.Equal("04/15/1980", new ViewDataMemberFormatter(new ViewDataItem { Type = ViewDataValueType.Date }).Format(null, date, null));
                Assert.Equal("1980-04-15 10:30", new ViewDataMemberFormatter(new ViewDataItem { Type = ViewDataValueType.DateTime }).Format("yyyy-MM-dd HH:mm", date, CultureInfo.InvariantCulture));
                Assert.Equal("70.60", new ViewDataMemberFormatter(new ViewDataItem { Type = ViewDataValueType.Number }).Format("0.00", 70.6, CultureInfo.InvariantCulture));
                Assert.Null(new ViewDataMemberFormatter(new ViewDataItem { Format = "{0}" }).Format(null, null, null));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
