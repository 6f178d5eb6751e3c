namespace FormEngine {
    /// <summary>
    /// Provides a means for implementing an object intended to be used as a FileManager
    /// for a FormEngine form. Allows decoupling of file system management actions from
    /// FormEngine into any implementing object (such as a WebFileManager that uses the
    /// application's file system). The implementing class can later be specified as
    /// the concrete implementation of IFileManager used by FormEngine to avoid any
    /// dependences on the standard FormEngine/FormEngine.Web implementation.
    /// </summary>
    public interface IFileManager {
        /// <summary>
        /// The extension is passed without a leading dot, for example "pdf".
        /// </summary>
        string GenerateTemporaryFileName( string extension );
        /// <summary>
        /// Users and form properties share this one path scheme, so user names and form ids map
        /// into the same set of paths.
        /// </summary>
        string ConstructXmlDataPath( string fileid );
    }
}
