/*
 * Field kinds; PdfFormParser casts library field type numbers straight to these.
 */
namespace FormEngine {
    public enum FieldType {
        None = 0,
        PushButton = 1,
        CheckBox = 2,
        RadioButton = 3,
        Text = 4,
        List = 5,
        Combo = 6,
        Signature = 7
    }
}
