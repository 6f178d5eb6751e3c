/*
 * Holds a form's metadata, stored as XML attributes except Instructions, while FormId is kept out
 * of serialization. Load fetches the properties through FormDataProvider and assigns the id. Save
 * gives a new form an id, lets the owner's FormUser record it and set ExpirationDate, then
 * persists the properties.
 */
using System;
using System.Xml.Serialization;

namespace FormEngine
{
    [Serializable]
    public class FormProperties
    {
        public FormProperties()
        {
            this.Location = string.Empty;
            this.OwnerName = string.Empty;
            this.Title = string.Empty;
            this.Instructions = string.Empty;
        }

        [XmlAttribute("location")]
        public string Location { get; set; }

        [XmlAttribute("ownerName")]
        public string OwnerName { get; set; }

        [XmlAttribute("title")]
        public string Title { get; set; }

        [XmlAttribute("expirationDate")]
        public DateTime ExpirationDate { get; set; }

        public string Instructions { get; set; }

        [XmlIgnore]
        public string FormId { get; private set; }

        public static FormProperties Load(string formId)
        {
            FormProperties properties = FormDataProvider.Instance.LoadFormProperties(formId);
            // FormId has a private setter and is not serialized, so it is assigned here; if it
            // stayed null, Save would treat the form as new.
            properties.FormId = formId;
            
            return properties;
        }

        public void Save()
        {
            // Generate an ID for new forms
            if (this.FormId == null)
            {
                // The "N" format gives 32 hex digits with no hyphens.
                this.FormId = Guid.NewGuid().ToString("N");
            }

            // AddForm sets ExpirationDate and saves the user, so it must run before the properties
            // are saved below.
            FormUser user = FormUser.Load(this.OwnerName);
            user.AddForm(this);

            FormDataProvider.Instance.SaveFormProperties(this);
        }

        internal void Delete()
        {
            FormDataProvider.Instance.DeleteFormProperties(this);
        }
    }
}
