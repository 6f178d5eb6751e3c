using System;
using System.Collections.Generic;

using iTextSharp.text.pdf;

namespace FormEngine {

    /// <summary>
    /// Provides FormParser functionality for PDF form documents
    /// </summary>
    [Serializable]
    public class PdfFormParser : FormParser {

        #region Methods
        protected override void UpdateFormFields() {
            PdfReader reader = null;
            PdfStamper stamper = null;

            try {
                reader = new PdfReader( this.FormProperties.Location );
                stamper = new PdfStamper( reader, DestinationStream );

                foreach ( FieldDetail detail in Fields ) {
                    // Empty or null values are skipped, leaving whatever the template already
                    // holds in that field.
                    if ( !String.IsNullOrEmpty( detail.FieldValue ) ) {
                        stamper.AcroFields.SetField( detail.Name, detail.FieldValue );
                    }

                }

                // Flattening turns the filled fields into static page content, so the output is no
                // longer editable as a form.
                stamper.FormFlattening = true;
            }
            finally {
                // Both objects are closed even when filling fails; stamper.Close is what writes
                // the output to DestinationStream, so it runs before the reader it reads from closes.
                if ( stamper != null ) {
                    stamper.Close();
                }

                if ( reader != null ) {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Reads in fields from the PDF form given by the form properties
        /// </summary>
        protected override void ReadFormFields() {
            Fields.Clear();

            //need to sort fields by order
            var tempFields = new SortedDictionary<Tuple<int, int>, FieldDetail>();

            PdfReader reader = null;

            try {
                reader = new PdfReader( this.FormProperties.Location );
                AcroFields allFields = reader.AcroFields;

                foreach ( KeyValuePair<string, AcroFields.Item> fieldItem in allFields.Fields ) {
                    string name = fieldItem.Key;
                    AcroFields.Item field = fieldItem.Value;

                    // Fields are keyed by the page and the tab order of their first widget, as
                    // the tab order counts from 0 again on every page.
                    int order = field.TabOrder[0];
                    int page = field.Page[0];

                    FieldDetail fd = new FieldDetail() {
                        Name = name
                    };

                    foreach ( var opt in allFields.GetAppearanceStates( name ) ) {
                        fd.Options.Add( new FieldOption() { Name = opt } );
                    }

                    // The cast assumes the library's field type codes match the FieldType values
                    // one to one.
                    fd.FieldType = (FieldType)allFields.GetFieldType( name );

                    // The sorted dictionary orders fields by page, then by tab order within the
                    // page, which is the order they are added to Fields.
                    tempFields.Add( Tuple.Create( page, order ), fd );
                }

            }
            finally {
                if ( reader != null ) {
                    reader.Close();
                }
            }



            Fields.AddRange( tempFields.Values );
        }
        #endregion

        protected override string FileExtension {
            get { return "pdf"; }
        }
    }

}
