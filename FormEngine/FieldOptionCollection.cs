using System;

namespace FormEngine {

    /// <summary>
    /// Values available for selection in a DropDown or ComboBox
    /// </summary>
    [Serializable]
    public class FieldOptionCollection : System.Collections.Generic.List<FieldOption> {
    }
}
