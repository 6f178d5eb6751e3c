/*
 * Tests FormControl outside a request: NewControl puts it on a page and builds one input per
 * parsed field, then the tests set inputs and check the copied answers or render the control to
 * HTML.
 */
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using FormEngine.Web;
using Xunit;

namespace FormEngine.Tests
{
    public class FormControlTests
    {
        private static FormControl NewControl(FormParser parser)
        {
            FormControl control = new FormControl() { FormParser = parser };
            // Outside a request the page never reaches its render stage, where Mono lets the child
            // inputs register for event validation.
            new Page() { EnableEventValidation = false }.Controls.Add(control);
            // UpdateFields builds the child controls first.
            control.UpdateFields();
            return control;
        }

        [Fact]
        public void UpdateFieldsCopiesTheAnswersIntoTheFields()
        {
            // The one-page form yields Name, Agree and Colour, so the controls are a text box, a
            // checkbox and a radio list in that order.
            PdfFormParser parser = Forms.Read(false);
            FormControl control = NewControl(parser);

            ((TextBox)control.Controls[0]).Text = "Ada";
            ((CheckBox)control.Controls[1]).Checked = true;
            ((RadioButtonList)control.Controls[2]).SelectedValue = "Blue";
            control.UpdateFields();
            // Snapshotted now, since the second UpdateFields overwrites the same FieldDetail
            // objects.
            string[] firstAnswers = parser.Fields.Select(f => f.FieldValue).ToArray();

            ((CheckBox)control.Controls[1]).Checked = false;
            control.UpdateFields();

            Assert.Equal(new[] { "Ada", "On", "Blue" }, firstAnswers);
            // A cleared checkbox is stored as Off, a checked one as the on state On.
            Assert.Equal("Off", parser.Fields[1].FieldValue);
        }

        [Fact]
        public void LabelCellHasTheFormlabelClassOrTheLabelStyleAndTheEncodedName()
        {
            PdfFormParser parser = Forms.Read(false);
            // Angle brackets and an ampersand show whether the label text is HTML-encoded.
            parser.Fields[0].Name = "Total <USD> & tax";
            FormControl control = NewControl(parser);
            string plain = Render(control);

            control.LabelStyle = new Style() { CssClass = "mylabel" };
            string styled = Render(control);

            Assert.Contains("<td class=\"formlabel\">Total &lt;USD&gt; &amp; tax</td>", plain);
            Assert.Contains("<td class=\"mylabel\">Total &lt;USD&gt; &amp; tax</td>", styled);
            // A custom label style replaces the default class rather than adding to it.
            Assert.DoesNotContain("formlabel", styled);
        }

        private static string Render(Control control)
        {
            StringWriter html = new StringWriter();
            control.RenderControl(new HtmlTextWriter(html));
            return html.ToString();
        }
    }
}
