/*
 * Stores users and form properties as one XML file each, at the path FileManager.ConstructPath
 * builds from the username or form id. Every read and write creates an XmlSerializer for the type
 * and goes through a StreamReader or StreamWriter that is disposed when done.
 */
using System;

using System.IO;
using System.Xml.Serialization;

namespace FormEngine.Data {
    public class XmlFormDataProvider : FormDataProvider {
        #region Data Retrieval and Persistence Methods
        public override FormUser GetUser( string username ) {
            string path = FileManager.ConstructPath( username );
            FormUser tempUser = null;

            // A missing file is not an error here: the method returns null, unlike
            // LoadFormProperties.
            if ( File.Exists( path ) ) {
                using ( StreamReader reader = new StreamReader( path ) ) {
                    XmlSerializer ser = new XmlSerializer( typeof( FormUser ) );
                    tempUser = ser.Deserialize( reader ) as FormUser;
                }
            }

            return tempUser;
        }

        public override void SaveUser( FormUser user ) {
            String sPath = FileManager.ConstructPath( user.Username );

            // StreamWriter overwrites any existing file; unlike SaveFormProperties, the directory
            // is not created first, so a missing folder makes this throw.
            using ( StreamWriter sw = new StreamWriter( sPath ) ) {
                XmlSerializer xs = new XmlSerializer( typeof( FormUser ) );
                xs.Serialize( sw, user );
            }
        }

        public override FormProperties LoadFormProperties( string formId ) {
            string path = FileManager.ConstructPath( formId );

            // Throws rather than returning null when no file exists for the id.
            if ( !File.Exists( path ) ) {
                throw new System.IO.FileNotFoundException( "Cannot load Form Properties data file" );
           }

            FormProperties fp = null;
                using ( StreamReader reader = new StreamReader( path ) ) {
                    XmlSerializer ser = new XmlSerializer( typeof( FormProperties ) );
                    fp = ser.Deserialize( reader ) as FormProperties;
                }

           return fp;
       }

        public override void SaveFormProperties( FormProperties formProperties ) {
            String sPath = FileManager.ConstructPath( formProperties.FormId );

            string dir = Path.GetDirectoryName( sPath );

            // Creates the folder so the StreamWriter below can create the file.
            if ( !Directory.Exists( dir ) ) {
                Directory.CreateDirectory( dir );
            }

            using ( StreamWriter sw = new StreamWriter( sPath ) ) {
                XmlSerializer xs = new XmlSerializer( typeof( FormProperties ) );
                xs.Serialize( sw, formProperties );
            }
        }

        public override void DeleteFormProperties( FormProperties formProperties ) {
            string path = FileManager.ConstructPath( formProperties.FormId );
            // Deleting a form whose file is absent does nothing.
            if ( File.Exists( path ) ) {
                File.Delete( path );
            }
        }
        #endregion
    }

}
