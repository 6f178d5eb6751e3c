using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml.Linq;
using iTextSharp.text.pdf;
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

                PdfReader reader = new PdfReader(parser.GeneratedFilePath);
                StringBuilder content = new StringBuilder();
                for (int i = 1; i < reader.XrefSize; i++)
                {
                    PrStream stream = reader.GetPdfObject(i) as PrStream;
                    if (stream != null)
                    {
                        content.Append(Encoding.ASCII.GetString(PdfReader.GetStreamBytes(stream)));
                    }
                }
                int fieldsLeft = reader.AcroFields.Fields.Count;
                reader.Close();

                string tempDocuments = HttpContext.Current.Server.MapPath("~/App_Data/FormEngine/TempDocuments");
                return new[] { Path.GetDirectoryName(parser.GeneratedFilePath) == tempDocuments ? "in TempDocuments" : parser.GeneratedFilePath,
                    fieldsLeft.ToString(), content.ToString() };
            });

            Assert.Equal("in TempDocuments", result[0]);
            Assert.Equal("0", result[1]);
            Assert.Contains("(Ada Lovelace)", result[2]);
            Assert.Contains("(Springfield)", result[2]);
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

            Assert.Equal(new[] { "Name=Ada", "Agree=", "Colour=Blue", "City=" },
                XDocument.Parse(xml).Root.Elements("DataItem").Select(e => e.Attribute("name").Value + "=" + e.Attribute("value").Value));
        }
    }
}
