/*
 * Checks that IsLocationValid accepts only an http URL whose server answers 200, using a local
 * listener on a free port.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using FormEngine.Web;
using Xunit;

namespace FormEngine.Tests
{
    public class WebFileManagerTests
    {
        private static string FreeLocation()
        {
            // Port 0 lets the system pick a free port, released again for HttpListener to claim.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        [Fact]
        public void IsLocationValidOnlyForAnHttpUrlThatAnswers200()
        {
            string location = FreeLocation();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(location);
            listener.Start();
            Task.Run(() =>
            {
                // Serves exactly the two requests the first assertions make, 200 for /form.pdf and
                // 404 otherwise.
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext context = listener.GetContext();
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == "/form.pdf" ? 200 : 404;
                    context.Response.Close();
                }
            });

            Assert.True(WebFileManager.IsLocationValid(location + "form.pdf"));
            Assert.False(WebFileManager.IsLocationValid(location + "missing.pdf"));
            listener.Stop();

            Assert.False(WebFileManager.IsLocationValid("form.pdf"));
            Assert.False(WebFileManager.IsLocationValid("file:///tmp/"));
            // After the listener stops, the same URL that passed now fails, since nothing answers.
            Assert.False(WebFileManager.IsLocationValid(location + "form.pdf"));
        }
    }
}
