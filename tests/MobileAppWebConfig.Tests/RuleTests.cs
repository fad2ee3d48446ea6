/*
 * Tests four helpers: reading a bracketed key from a parameter string, splitting on a separator,
 * recovering Unicode text from a code-page mix-up, and an address control that reports which field
 * changed.
 */
using System.Collections.Generic;
using System.Text;
using MobileAppWebConfigController;
using Xunit;

namespace MobileAppWebConfig.Tests
{
    public class RuleTests
    {
        [Theory]
        [InlineData("[Type=0][PortNumber=8080]", "PortNumber", "8080")]
        [InlineData("[Type=0]", "PortNumber", null)]
        [InlineData("[Type=0][PortNumber=8080", "PortNumber", null)]
        [InlineData("[Token=][CustomerId=5]", "Token", "")]
        public void FindContextStringReadsABracketedValue(string parameter, string key, string expected)
        {
            Assert.Equal(expected, Util.FindContextString(key, parameter));
        }

        [Theory]
        [InlineData("t1$t2", new[] { "t1", "t2" })]
        [InlineData("t1", new[] { "t1" })]
        [InlineData("t1$", new[] { "t1", "" })]
        [InlineData(null, new string[0])]
        [InlineData("", new string[0])]
        public void StringArrayOccurrencesSplitsOnTheSeparator(string input, string[] expected)
        {
            Assert.Equal(new List<string>(expected), Util.StringArrayOccurrences(input, "$"));
        }

        [Fact]
        public void SamanTextBecomesUnicodeAndNeverNull()
        {
            string persian = "تور شمال تهران";
            // Builds the garbled input by encoding the text as code page 1256 and reading those
            // bytes back as 1252.
            string samanCoded = Encoding.GetEncoding(1252).GetString(Encoding.GetEncoding(1256).GetBytes(persian));

            Assert.Equal(persian, SamanStringReplacerPlugin.Replace(samanCoded));
            Assert.Equal("", SamanStringReplacerPlugin.Replace(null));
        }

        [Fact]
        public void IPAddressControlHoldsTheAddressAndTellsWhichFieldChanged()
        {
            var control = new IPAddressControl { Text = "127.0.0.1" };
            var changes = new List<FieldChangedEventArgs>();
            control.FieldChanged += (sender, e) => changes.Add(e);

            control.Text = "127.0.0.9";

            Assert.Equal("127.0.0.9", control.Text);
            // Only the fourth octet differs, so exactly one event fires, with field index 3 and
            // value 9.
            FieldChangedEventArgs change = Assert.Single(changes);
            Assert.Equal(3, change.Field);
            Assert.Equal(9, change.Value);
        }
    }
}
