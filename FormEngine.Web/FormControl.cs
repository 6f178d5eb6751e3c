/*
 * Builds one input control per field from the FormParser kept in view state, a text box, check box
 * or radio button list depending on the field type, and renders each as a table row with the field
 * name in a label cell and the control in a second cell. After postback, UpdateFields copies what
 * the user entered back into each field's FieldValue. The FormParser must be set before child
 * controls are created, because CreateChildControls reads its Fields. Radio button lists are
 * collected during creation and data-bound only after every field has its control.
 */
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FormEngine.Web
{
    public class FormControl : WebControl, INamingContainer
    {
        /// <summary>
        /// Pairs each created control with its field, in the parser's field order; Render and
        /// UpdateFields both walk this list.
        /// </summary>
        private List<InputControl> _inputControls = new List<InputControl>();

        // controls that are data-bound once all child controls have been created
        private List<Control> _bindables = new List<Control>();

        /// <summary>
        /// Holds one field together with the control that edits it, so UpdateFields knows how to
        /// cast the control and which FieldDetail to write back to.
        /// </summary>
        private class InputControl
        {
            private Control _control;
            public Control Control
            {
                get { return _control; }
                set { _control = value; }
            }

            private FieldDetail _fieldDetail;
            public FieldDetail FieldDetail
            {
                get { return _fieldDetail; }
                set { _fieldDetail = value; }
            }
        }

        #region Public Properties

        /// <summary>
        /// When null, Render falls back to the "formlabel" CSS class for label cells.
        /// </summary>
        private Style labelStyle;
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Style LabelStyle
        {
            get { return this.labelStyle; }
            set { this.labelStyle = value; }
        }

        /// <summary>
        /// Stored in view state so the same parser, and the same field order, are available to
        /// rebuild the controls on postback.
        /// </summary>
        public FormParser FormParser
        {
            get { return this.ViewState["FormParser"] as FormParser; }
            set { this.ViewState["FormParser"] = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Ensuring child controls first fills _inputControls even if nothing has created them yet
        /// in this request. Each value written here overwrites FieldValue, so calling it before
        /// postback data is loaded would store the initial values.
        /// </summary>
        public void UpdateFields()
        {
            this.EnsureChildControls();

            foreach (InputControl ic in _inputControls)
            {
                switch (ic.FieldDetail.FieldType)
                {
                    case FieldType.Text:
                        TextBox tb = (TextBox)ic.Control;
                        ic.FieldDetail.FieldValue = tb.Text;
                        break;

                    case FieldType.CheckBox:
                        CheckBox cb = (CheckBox)ic.Control;
                        // An unchecked box sets the PDF's off state, so a value set earlier is
                        // cleared.
                        if (cb.Checked)
                        {
                            ic.FieldDetail.FieldValue = "On";
                        }
                        else
                        {
                            ic.FieldDetail.FieldValue = "Off";
                        }
                        break;

                    // With no DataValueField set, each item's value falls back to its text, so
                    // SelectedValue is the option's Name, or an empty string when nothing is
                    // selected.
                    case FieldType.RadioButton:
                        RadioButtonList rbl = (RadioButtonList)ic.Control;
                        ic.FieldDetail.FieldValue = rbl.SelectedValue;
                        break;
                }
            }
        }

        #endregion

        protected override void CreateChildControls()
        {
            // Both lists are cleared so that a repeated call does not keep controls from an
            // earlier build.
            _bindables.Clear();
            _inputControls.Clear();

            foreach (FieldDetail fd in this.FormParser.Fields)
            {
                Control c = null;
                switch (fd.FieldType)
                {
                    case FieldType.Text:
                        c = this.CreateTextBox(fd);
                        break;

                    case FieldType.CheckBox:
                        c = this.CreateCheckBox(fd);
                        break;

                    case FieldType.RadioButton:
                        c = this.CreateRadioButtonList(fd);
                        break;
                }

                // Fields of any other type get no control, so they are neither rendered nor
                // updated.
                if (c != null)
                {
                    InputControl ic = new InputControl();
                    ic.Control = c;
                    ic.FieldDetail = fd;

                    _inputControls.Add(ic);
                    this.Controls.Add(c);
                }
            }

            foreach (Control c in _bindables)
            {
                // all the child controls have now been added to this.Controls
                c.DataBind();
            }
        }

        /// <summary>
        /// Each row renders as
        /// &lt;tr&gt;&lt;td&gt;name&lt;/td&gt;&lt;td&gt;control&lt;/td&gt;&lt;/tr&gt;, and fields
        /// appear in the order the parser listed them.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            foreach (InputControl ic in _inputControls)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);

                if (this.LabelStyle != null)
                {
                    this.LabelStyle.AddAttributesToRender(writer);
                }
                else
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "formlabel");
                }
                writer.RenderBeginTag(HtmlTextWriterTag.Td); // <td>

                // The field name is HTML encoded, so it shows as text.
                writer.WriteEncodedText(ic.FieldDetail.Name);

                writer.RenderEndTag(); // </td>

                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                ic.Control.RenderControl(writer);
                writer.RenderEndTag();

                writer.RenderEndTag();
            }

            writer.RenderEndTag();
        }

        private TextBox CreateTextBox(FieldDetail field)
        {
            TextBox result = new TextBox();

            // The stored value is only the first-time default; on postback the box is left empty
            // so the posted text fills it.
            if (!this.Page.IsPostBack)
            {
                result.Text = field.FieldValue;
            }

            return result;
        }

        private CheckBox CreateCheckBox(FieldDetail field)
        {
            CheckBox result = new CheckBox();

            // As for text boxes, the stored value is only the first-time default.
            if (!this.Page.IsPostBack)
            {
                result.Checked = field.FieldValue == "On";
            }

            return result;
        }

        /// <summary>
        /// The list cannot bind yet because it is not in the control tree, so it is queued in
        /// _bindables and bound at the end of CreateChildControls.
        /// </summary>
        private RadioButtonList CreateRadioButtonList(FieldDetail field)
        {
            RadioButtonList result = new RadioButtonList();

            result.DataSource = field.Options;
            result.DataTextField = "Name";

            _bindables.Add(result);

            return result;
        }
    }
}
