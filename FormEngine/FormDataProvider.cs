using FormEngine.Data;

namespace FormEngine {
    public abstract class FormDataProvider {
        #region Data Retrieval and Persistence Methods
        /// <summary>
        /// Implementations return the stored user for the name, or null when none exists, as the
        /// XML provider does.
        /// </summary>
        public abstract FormUser GetUser( string username );
        public abstract void SaveUser( FormUser user );

        public abstract FormProperties LoadFormProperties( string formId );
        public abstract void SaveFormProperties( FormProperties formProperties );
        public abstract void DeleteFormProperties( FormProperties formProperties );
        #endregion

        #region Singleton Access Members
        /// <summary>
        /// Each access creates a new XmlFormDataProvider, so no state is shared between callers.
        /// </summary>
        static internal FormDataProvider Instance {
            get {
                //this class is too simplistic to really need a configurable way to specify
                //the concrete implementation of FormDataProvider used at runtime
                return new XmlFormDataProvider();
            }
        }
        #endregion
    }
}
