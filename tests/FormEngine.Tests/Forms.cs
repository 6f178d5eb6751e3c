using System.IO;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace FormEngine.Tests
{
    /// <summary>
    /// Writes the test forms: page 1 holds the text field Name, the checkbox Agree (on state "On")
    /// and the radio group Colour (Red, Blue); page 2, when asked for, the text field City, which
    /// holds "Springfield".
    /// </summary>
    public static class Forms
    {
        /// <summary>
        /// Writes a test form to a new temporary file and reads its fields.
        /// </summary>
        public static PdfFormParser Read(bool secondPage)
        {
            string path = Write(Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".pdf"), secondPage);
            PdfFormParser parser = new PdfFormParser();
            parser.ReadFields(new FormProperties() { Location = path });
            return parser;
        }

        private static string Write(string path, bool secondPage)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                Document doc = new Document(PageSize.A4);
                PdfWriter writer = PdfWriter.GetInstance(doc, fs);
                doc.Open();
                doc.Add(new Paragraph("Page 1"));
                writer.AddAnnotation(new TextField(writer, new Rectangle(100, 700, 300, 720), "Name").GetTextField());
                writer.AddAnnotation(new RadioCheckField(writer, new Rectangle(100, 660, 115, 675), "Agree", "On").CheckField);

                PdfFormField colour = new RadioCheckField(writer, null, "Colour", null).GetRadioGroup(true, false);
                colour.AddKid(new RadioCheckField(writer, new Rectangle(100, 620, 115, 635), null, "Red").RadioField);
                colour.AddKid(new RadioCheckField(writer, new Rectangle(130, 620, 145, 635), null, "Blue").RadioField);
                writer.AddAnnotation(colour);

                if (secondPage)
                {
                    doc.NewPage();
                    doc.Add(new Paragraph("Page 2"));
                    TextField city = new TextField(writer, new Rectangle(100, 700, 300, 720), "City");
                    city.Text = "Springfield";
                    writer.AddAnnotation(city.GetTextField());
                }
                doc.Close();
            }
            return path;
        }

        /// <summary>
        /// Gives the number of form fields left in a PDF and the decoded text of all its streams.
        /// </summary>
        public static string[] Content(string path)
        {
            PdfReader reader = new PdfReader(path);
            StringBuilder content = new StringBuilder();
            for (int i = 1; i < reader.XrefSize; i++)
            {
                PrStream stream = reader.GetPdfObject(i) as PrStream;
                if (stream != null)
                {
                    content.Append(Encoding.ASCII.GetString(PdfReader.GetStreamBytes(stream)));
                }
            }
            string fieldsLeft = reader.AcroFields.Fields.Count.ToString();
            reader.Close();
            return new[] { fieldsLeft, content.ToString() };
        }
    }
}
