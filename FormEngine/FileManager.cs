/*
 * Passes path requests on to an IFileManager that is found by type name in the FormEngine.Web
 * assembly.
 */
using System;

namespace FormEngine {
    public class FileManager {

        #region Manager Instance Properties
        private static IFileManager FileManagerInstance {
            get {
                // Reflection runs on every access, so each call creates a fresh instance; if the
                // type is not found, GetType returns null and CreateInstance throws.
                Type managerType = Type.GetType( "FormEngine.Web.WebFileManager, FormEngine.Web" );
                IFileManager manager = Activator.CreateInstance( managerType ) as IFileManager;

                // Reached when the type exists but does not implement IFileManager, since the as
                // cast then yields null.
                if ( manager == null ) {
                    throw new InvalidCastException( "Specified FileManager assembly does not implement IFileManager interface" );
                }

                return manager;
            }
        }

        internal static string GenerateTempFile( string extension ) {
            return FileManagerInstance.GenerateTemporaryFileName( extension );
        }

        internal static string ConstructPath( string fileid ) {
            return FileManagerInstance.ConstructXmlDataPath(fileid);
        }
        #endregion
    }
}
