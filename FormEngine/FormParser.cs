using System;
using System.IO;

namespace FormEngine {

    /// <summary>
    /// Provides common code for all FormParser implementations
    /// </summary>
    [Serializable]
    public abstract class FormParser {
        #region Fields
        private FieldDetailCollection fields;
        private string generatedFile;
        private FormProperties properties;
        #endregion

        #region Methods
        protected abstract void ReadFormFields();
        protected abstract void UpdateFormFields();
        #endregion

        #region Properties

        protected abstract string FileExtension { get; }

        /// <summary>
        /// List of FieldDetail objects representing the Fields on the form
        /// </summary>
        public FieldDetailCollection Fields {
            get { return fields; }
            private set { fields = value; }
        }

        /// <summary>
        /// Object containing metadata about an XML data definition file
        /// describing the form's expected data input
        /// </summary>
        public XmlDefinition DataDefinition {
            get {
                // The definition is built and saved on first access only; later reads reuse the
                // cached instance until the object is deserialized again.
                if ( _xmlDefinition == null ) {
                    _xmlDefinition = new XmlDefinition( this );
                    _xmlDefinition.Save();
                }

                return _xmlDefinition;
            }
        }

        /// <summary>
        /// Gets the physical path to the generated form
        /// </summary>
        /// <returns>a physical path to the generated file</returns>
        public string GeneratedFilePath {
            get { return generatedFile; }
            private set { generatedFile = value; }
        }

        protected FormProperties FormProperties {
            get { return properties; }
            private set { properties = value; }
        }

        protected Stream DestinationStream {
            get {
                return _destinationStream;
            }
        }
        #endregion

        #region Data Retrieval and Persistence Methods
        /// <summary>
        /// Attaches fields to a form template and saves the generated document
        /// </summary>
        public void GenerateDocument() {
            // Fields is only set by ReadFields, so ReadFields must run before generating a
            // document.
            if ( Fields == null ) {
                throw new InvalidOperationException( "Field collection must be defined prior to calling UpdateFields" );
            }

            // A new temporary path is generated on every call, so each generation produces a
            // separate file and GeneratedFilePath points at the latest one.
            GeneratedFilePath = FileManager.GenerateTempFile( FileExtension );

            // The stream is only valid inside this block; UpdateFormFields must finish all writes
            // before it returns, since the file is closed and disposed afterwards.
            using ( FileStream fs = new FileStream( GeneratedFilePath, FileMode.Create ) ) {
                _destinationStream = fs;
                UpdateFormFields();
            }
        }

        /// <summary>
        /// Gets a list of FieldDetail objects with name and attributes representing fields on the form
        /// </summary>
        /// <param name="properties">properties of the form to be parsed</param>
        public void ReadFields( FormProperties properties ) {
            // A fresh collection is assigned before ReadFormFields runs, so implementations can
            // rely on Fields being non-null.
            Fields = new FieldDetailCollection();
            this.FormProperties = properties;
            ReadFormFields();
        }
        #endregion

        /// <summary>
        /// Not serialized, so a deserialized parser rebuilds and saves its definition on first
        /// access.
        /// </summary>
        [NonSerialized]
        private XmlDefinition _xmlDefinition = null;

        /// <summary>
        /// Not serialized because an open stream cannot be carried across serialization; it is only
        /// meaningful during GenerateDocument.
        /// </summary>
        [NonSerialized]
        private Stream _destinationStream = null;
    }

}
