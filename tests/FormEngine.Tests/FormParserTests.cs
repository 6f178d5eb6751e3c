/*
 * Tests PdfFormParser's output files inside the ASP.NET host, where paths map through
 * Server.MapPath: the flattened filled copy and the XML data definition.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using Xunit;

namespace FormEngine.Tests
{
    public class FormParserTests
    {
        [Fact]
        public void GenerateDocumentWritesAFlattenedFilledCopy()
        {
            string[] result = AspNetHost.Call(() =>
            {
                PdfFormParser parser = Forms.Read(true);
                parser.Fields[0].FieldValue = "Ada Lovelace";
                parser.GenerateDocument();
                // Only strings come back, since the result crosses application domains.
                return new[] { HttpContext.Current.Server.MapPath("~/App_Data/FormEngine/TempDocuments"), parser.GeneratedFilePath };
            });
            string[] content = Forms.Content(result[1]);

            // The generated file must sit directly in the TempDocuments folder under App_Data.
            Assert.Equal(result[0], Path.GetDirectoryName(result[1]));
            Assert.Equal("0", content[0]);
            Assert.Contains("(Ada Lovelace)", content[1]);
            // City on page two keeps its default value through flattening.
            Assert.Contains("(Springfield)", content[1]);
        }

        [Fact]
        public void GenerateDocumentBeforeReadFieldsThrows()
        {
            Assert.Throws<InvalidOperationException>(() => new PdfFormParser().GenerateDocument());
        }

        [Fact]
        public void DataDefinitionWritesOneItemPerField()
        {
            string xml = AspNetHost.Call(() =>
            {
                PdfFormParser parser = Forms.Read(true);
                parser.Fields[0].FieldValue = "Ada";
                parser.Fields[2].FieldValue = "Blue";
                return File.ReadAllText(parser.DataDefinition.FilePath);
            });

            // Items follow field order, each with its current value; untouched fields give an
            // empty value.
            Assert.Equal(new[] { "Name=Ada", "Agree=", "Colour=Blue", "City=" },
                XDocument.Parse(xml).Root.Elements("DataItem").Select(e => e.Attribute("name").Value + "=" + e.Attribute("value").Value));
        }
    }
}
