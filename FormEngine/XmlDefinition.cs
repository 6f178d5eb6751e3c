/*
 * Writes each parsed field's name and value as a DataItem element under a DataItems root, saves
 * the document to a generated xml file and records that path.
 */
using System.Xml;

namespace FormEngine
{
	public class XmlDefinition
	{
		private XmlDefinition()
		{ ; }
		public XmlDefinition(FormParser parser)
		{
			this.Parser = parser;
		}

		public FormParser Parser { get; private set; }
		
		/// <summary>
		/// This stays null until Save runs.
		/// </summary>
		public string FilePath { get; private set; }

		public void Save()
		{
			var xmlDoc = new XmlDocument();
			var root = xmlDoc.CreateElement("DataItems");
			xmlDoc.AppendChild(root);

			foreach(var field in this.Parser.Fields)
			{
				var element = xmlDoc.CreateElement("DataItem");
				element.SetAttribute("name", field.Name);
				element.SetAttribute("value", field.FieldValue);
				root.AppendChild(element);
			}


			this.FilePath = FileManager.GenerateTempFile("xml");
			xmlDoc.Save(this.FilePath);
		}
	}
}
