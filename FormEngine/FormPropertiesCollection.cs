/*
 * List of FormProperties with no members beyond List's own.
 */
namespace FormEngine {
    public class FormPropertiesCollection : System.Collections.Generic.List<FormProperties> {
    }
}
