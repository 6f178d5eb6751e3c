/*
 * Checks that a saved form reloads by id with every property intact, and that loading an unsaved
 * id throws.
 */
using System;
using System.IO;
using Xunit;

namespace FormEngine.Tests
{
    public class FormPropertiesTests
    {
        [Fact]
        public void SavedFormLoadsBackWithItsFieldsIdAndExpiry()
        {
            string[] loaded = AspNetHost.Call(() =>
            {
                FormProperties form = new FormProperties() { Location = "form.pdf", OwnerName = "saver", Title = "Title", Instructions = "Fill it in" };
                form.Save();
                FormProperties back = FormProperties.Load(form.FormId);
                return new[] { back.FormId == form.FormId ? "same id" : back.FormId, back.Location, back.OwnerName, back.Title, back.Instructions, back.ExpirationDate.ToString("o") };
            });

            // The owner was never saved as a user, and the expected expiry is DateTime.MaxValue,
            // so the form never expires.
            Assert.Equal(new[] { "same id", "form.pdf", "saver", "Title", "Fill it in", DateTime.MaxValue.ToString("o") }, loaded);
        }

        [Fact]
        public void LoadingAnIdNeverSavedThrows()
        {
            // The FileNotFoundException crosses back out of the host domain for Assert.Throws to
            // see.
            Assert.Throws<FileNotFoundException>(() => AspNetHost.Call(() => FormProperties.Load("neversaved")));
        }
    }
}
