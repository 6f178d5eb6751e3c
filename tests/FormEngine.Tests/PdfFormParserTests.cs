using System;
using System.IO;
using System.Linq;
using Xunit;

namespace FormEngine.Tests
{
    public class PdfFormParserTests
    {
        private static PdfFormParser Read(bool secondPage)
        {
            string path = Forms.Write(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf"), secondPage);
            PdfFormParser parser = new PdfFormParser();
            parser.ReadFields(new FormProperties() { Location = path });
            return parser;
        }

        [Fact]
        public void ReadFieldsGivesNameTypeAndOptionsInTabOrder()
        {
            PdfFormParser parser = Read(false);

            Assert.Equal(new[] { "Name", "Agree", "Colour" }, parser.Fields.Select(f => f.Name));
            Assert.Equal(new[] { FieldType.Text, FieldType.CheckBox, FieldType.RadioButton }, parser.Fields.Select(f => f.FieldType).ToArray());
            Assert.Empty(parser.Fields[0].Options);
            Assert.Equal(new[] { "Off", "On" }, parser.Fields[1].Options.Select(o => o.Name).OrderBy(n => n));
            Assert.Equal(new[] { "Blue", "Off", "Red" }, parser.Fields[2].Options.Select(o => o.Name).OrderBy(n => n));
        }

        [Fact]
        public void ReadFieldsOrdersByPageThenTabOrder()
        {
            Assert.Equal(new[] { "Name", "Agree", "Colour", "City" }, Read(true).Fields.Select(f => f.Name));
        }
    }
}
