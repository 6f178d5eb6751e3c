/*
 * Names one selectable choice of a field, such as a checkbox state.
 */
using System;

namespace FormEngine
{
	[Serializable]
	public class FieldOption
	{
		public string Name { get; set; }
	}
}
