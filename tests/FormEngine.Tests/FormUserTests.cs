/*
 * Checks how form expiries follow a user's licences: each test saves users and forms inside the
 * ASP.NET host, reloads the forms and compares their expiry dates as yyyy-MM-dd strings. Each test
 * uses its own usernames, since the host's storage folder is shared by the whole run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Xunit;

namespace FormEngine.Tests
{
    public class FormUserTests
    {
        /// <summary>
        /// The three expected expiries: none, a year's licence, and a thirty-day trial.
        /// </summary>
        private static readonly string Never = DateTime.MaxValue.ToString("yyyy-MM-dd");
        private static readonly string Licence = DateTime.Today.AddYears(1).ToString("yyyy-MM-dd");
        private static readonly string Trial = DateTime.Today.AddDays(30).ToString("yyyy-MM-dd");

        private static FormProperties SaveForm(string owner)
        {
            FormProperties form = new FormProperties() { OwnerName = owner };
            form.Save();
            return form;
        }

        private static string StoredExpiry(FormProperties form)
        {
            return FormProperties.Load(form.FormId).ExpirationDate.ToString("yyyy-MM-dd");
        }

        [Fact]
        public void AddFormGivesTheFirstFormNoExpiryLicensedFormsTheLicenceAndOthersATrial()
        {
            string[] expiries = AspNetHost.Call(() =>
            {
                // Expected with two licences: the first form never expires, the second takes the
                // licence date, the third gets a trial.
                new FormUser() { Username = "licensed", LicenseCount = 2, LicenseExpiration = DateTime.Today.AddYears(1) }.Save();
                // With a licence ending in 20 days, the second form expects the 30-day trial
                // instead of the shorter licence date.
                new FormUser() { Username = "shortlicence", LicenseCount = 2, LicenseExpiration = DateTime.Today.AddDays(20) }.Save();
                return new[] { "licensed", "licensed", "licensed", "shortlicence", "shortlicence" }
                    .Select(owner => StoredExpiry(SaveForm(owner))).ToArray();
            });

            Assert.Equal(new[] { Never, Licence, Trial, Never, Trial }, expiries);
        }

        [Fact]
        public void InsufficientLicensesWhenMoreFormsAreOwnedThanLicensed()
        {
            FormUser user = new FormUser() { LicenseCount = 2 };
            user.FormsOwned.AddRange(new[] { "a", "b" });
            // Two forms on two licences is enough; a third owned form is one too many.
            Assert.False(user.InsufficientLicenses);

            user.FormsOwned.Add("c");
            Assert.True(user.InsufficientLicenses);
        }

        [Fact]
        public void RemoveFormDeletesItsFileAndRelicensesTheRest()
        {
            string[] result = AspNetHost.Call(() =>
            {
                new FormUser() { Username = "remover", LicenseCount = 2, LicenseExpiration = DateTime.Today.AddYears(1) }.Save();
                FormProperties first = SaveForm("remover");
                for (int i = 0; i < 3; i++)
                {
                    SaveForm("remover");
                }

                // Four forms were saved; removing the first leaves three, expected to shift up to
                // Never, Licence and Trial.
                FormUser.Load("remover").RemoveForm(first);

                List<string> seen = new List<string>();
                // The removed form's XML file under App_Data/FormEngine must be gone.
                seen.Add(File.Exists(HttpContext.Current.Server.MapPath("~/App_Data/FormEngine/" + first.FormId + ".xml")).ToString());
                seen.AddRange(FormUser.Load("remover").GetForms().Select(f => f.ExpirationDate.ToString("yyyy-MM-dd")));
                return seen.ToArray();
            });

            Assert.Equal(new[] { "False", Never, Licence, Trial }, result);
        }
    }
}
