using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FormEngine
{
	public class FormUser
	{
		public FormUser()
		{
			this.Username = string.Empty;
			this.FormsOwned = new List<string>();
			this.LicenseCount = 1;
            this.LicenseExpiration = DateTime.Today;
		}

		[XmlAttribute("username")]
		public string Username { get; set; }

		[XmlAttribute("licenseCount")]
		public int LicenseCount { get; set; }

        [XmlAttribute("licenseExpiration")]
        public DateTime LicenseExpiration { get; set; }

		public List<string> FormsOwned { get; set; }

		/// <summary>
		/// With the default LicenseCount of 1, a user owning two forms has insufficient licences.
		/// </summary>
		public bool InsufficientLicenses
		{
			get
			{
				//you can't own more FormsOwned than your LicenseCount
				if (this.FormsOwned.Count > this.LicenseCount)
				{
					return true;
				}
                else
                    return false;
			}
		}

		/// <summary>
		/// Never returns null. An unknown username gets a new, unsaved user with one licence
		/// expiring today.
		/// </summary>
		public static FormUser Load(string username)
		{
			FormUser user = FormDataProvider.Instance.GetUser(username);
            
            // if we don't have a user record for this user, start one now
			if (user == null)
			{
				user = new FormUser()
				{
					Username = username,
				};
			}

			return user;
		}

		public void Save()
		{
			FormDataProvider.Instance.SaveUser(this);
		}

		public FormProperties[] GetForms()
		{
			FormPropertiesCollection forms = new FormPropertiesCollection();

			foreach (string formId in this.FormsOwned)
			{
				forms.Add(FormProperties.Load(formId));
			}

			return forms.ToArray();
		}

		internal void AddForm(FormProperties form)
		{
			// Re-adding an owned form leaves its expiry unchanged but still saves the user.
			if (!this.FormsOwned.Contains(form.FormId))
			{
				this.FormsOwned.Add(form.FormId);
				
				// Count is checked after adding, so a count of 1 means this is the user's first
				// form.
				DateTime freeTrialEnd = DateTime.Today.AddDays(30);
				//if this is the first ever form then it is set to expire Never
				if (this.FormsOwned.Count == 1)
				{
					form.ExpirationDate = DateTime.MaxValue;
				}
				//if the user has a license, that is active then he receives it
				//else he is given a free trial
				else if (this.FormsOwned.Count <= LicenseCount && LicenseExpiration > freeTrialEnd)
				{
					// A licence applies only if it ends more than 30 days from today. For example,
					// a licence ending in 20 days still gives today plus 30.
					form.ExpirationDate = LicenseExpiration;
				}
				else
				{
					form.ExpirationDate = DateTime.Today.AddDays(30);
				}
			}

			this.Save();
		}


		public void RemoveForm(FormProperties form)
		{
			if (this.FormsOwned.Contains(form.FormId))
			{
				this.FormsOwned.Remove(form.FormId);
			}
            
			this.Save();

			form.Delete();

            // Reset expirations
            LicenseForms();
		}

        /// <summary>
        /// Expiry follows position in FormsOwned. With LicenseCount 3, form 0 never expires and
        /// forms 1 and 2 get LicenseExpiration. Form 3 onward is only shortened to at most today
        /// plus 30, never extended.
        /// </summary>
        public void LicenseForms()
        {
            DateTime freeTrialEnd = DateTime.Today.AddDays(30);
            FormProperties[] properties = this.GetForms();

            for (int x = 0; x < properties.Length; x++)
            {
                //the first form is free
                if (x == 0) 
                { 
                    properties[x].ExpirationDate = DateTime.MaxValue;
                }
                //if a license has been purchased then it is valid
                else if(x < this.LicenseCount)
                { 
                    properties[x].ExpirationDate = LicenseExpiration;
                }
                else
                {
                    //if the expiration date is after the limit of the free trial
                    if (properties[x].ExpirationDate > freeTrialEnd)
                    {
                        properties[x].ExpirationDate = freeTrialEnd;
                    }
                }

                FormDataProvider.Instance.SaveFormProperties(properties[x]);
            }
        }
	}
}
