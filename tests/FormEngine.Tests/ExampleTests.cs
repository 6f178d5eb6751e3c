/*
 * Starts the example server script with bash and polls its root page until it answers. It then
 * posts the example form back with its hidden state and four answers. It checks that the reply is
 * a PDF with no fields left and the typed text in its streams. The finally block terminates the
 * server whether the test passes or fails.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace FormEngine.Tests
{
    /// <summary>
    /// Starts example/serve and fills the example form in as a browser does, through a postback.
    /// </summary>
    public class ExampleTests
    {
        private const string Site = "http://127.0.0.1:8080/";

        [Fact]
        public void FillingInTheExampleReturnsTheFilledFlattenedPdf()
        {
            string serve = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../example/serve");
            Process server = Process.Start(new ProcessStartInfo("bash", serve)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Draining both redirected streams keeps the server from blocking once a pipe buffer
            // fills.
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            try
            {
                WebClient browser = new WebClient();
                string page = null;
                // Polls once a second; the exception filter swallows a failed request only before
                // the five-minute deadline and while the server runs, otherwise the WebException
                // fails the test.
                for (DateTime end = DateTime.Now.AddMinutes(5); page == null; Thread.Sleep(1000))
                {
                    try
                    {
                        page = browser.DownloadString(Site);
                    }
                    catch (WebException) when (DateTime.Now < end && !server.HasExited)
                    {
                    }
                }

                NameValueCollection answers = new NameValueCollection();
                // Copies every hidden input, such as the page's view state, so the postback is
                // accepted as coming from this page.
                foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]+\" value=\"([^\"]*)\""))
                {
                    answers.Add(hidden.Groups[1].Value, hidden.Groups[2].Value);
                }
                answers.Add("FormFields$ctl00", "Ada Lovelace");
                answers.Add("FormFields$ctl01", "on");
                answers.Add("FormFields$ctl02", "Blue");
                answers.Add("FormFields$ctl03", "London");
                // Posting the Fill button's name and caption raises its click on the server.
                answers.Add("Fill", "Fill in the PDF");
                string pdf = Path.GetTempFileName();
                File.WriteAllBytes(pdf, browser.UploadValues(Site + "Default.aspx", answers));
                string[] content = Forms.Content(pdf);

                Assert.Equal("application/pdf", browser.ResponseHeaders["Content-Type"]);
                // Zero remaining form fields shows the PDF was flattened.
                Assert.Equal("0", content[0]);
                Assert.Contains("(Ada Lovelace)", content[1]);
                Assert.Contains("(London)", content[1]);
            }
            finally
            {
                Process.Start("kill", "-TERM " + server.Id).WaitForExit();
                server.WaitForExit();
            }
        }
    }
}
