/*
 * Holds one form field's name, current value, type and choices; the constructor starts the name
 * and value empty and the option list empty.
 */
using System;

namespace FormEngine
{
	[Serializable]
	public class FieldDetail
	{

		public FieldDetail()
		{
			Name = string.Empty;
			FieldValue = string.Empty;
			Options = new System.Collections.Generic.List<FieldOption>();
		}

		public string Name { get; set; }
		public string FieldValue { get; set; }
		public FieldType FieldType { get; set; }
		public System.Collections.Generic.List<FieldOption> Options { get; private set; }
	}
}
