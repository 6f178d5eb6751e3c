/*
 * Reads the test forms and checks each field's name, type and options, and that a second page's
 * field comes after the first page's.
 */
using System.Linq;
using Xunit;

namespace FormEngine.Tests
{
    public class PdfFormParserTests
    {
        [Fact]
        public void ReadFieldsGivesNameTypeAndOptionsInTabOrder()
        {
            PdfFormParser parser = Forms.Read(false);

            Assert.Equal(new[] { "Name", "Agree", "Colour" }, parser.Fields.Select(f => f.Name));
            Assert.Equal(new[] { FieldType.Text, FieldType.CheckBox, FieldType.RadioButton }, parser.Fields.Select(f => f.FieldType).ToArray());
            Assert.Empty(parser.Fields[0].Options);
            // Options are sorted before comparing, so only their set matters; both the checkbox
            // and the radio group include Off.
            Assert.Equal(new[] { "Off", "On" }, parser.Fields[1].Options.Select(o => o.Name).OrderBy(n => n));
            Assert.Equal(new[] { "Blue", "Off", "Red" }, parser.Fields[2].Options.Select(o => o.Name).OrderBy(n => n));
        }

        [Fact]
        public void ReadFieldsOrdersByPageThenTabOrder()
        {
            Assert.Equal(new[] { "Name", "Agree", "Colour", "City" }, Forms.Read(true).Fields.Select(f => f.Name));
        }
    }
}
