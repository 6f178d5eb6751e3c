using System;

namespace FormEngine {

    /// <summary>
    /// List of <see cref="FieldDetail"/>
    /// </summary>
    [Serializable]
    public class FieldDetailCollection : System.Collections.Generic.List<FieldDetail> {
    }
}
