/*
 * Supplies the server-side file locations used by the form engine: temporary documents with
 * generated names and XML data files, both under the site's App_Data/FormEngine folder. Each path
 * method creates its folder when missing, and both depend on HttpContext.Current to map the
 * virtual path. A separate static check reports whether an absolute URL answers with HTTP 200.
 */
using System.IO;
using System.Net;
using System;

namespace FormEngine.Web
{
    public class WebFileManager : IFileManager
    {
        #region IFileManager Members

        /// <summary>
        /// Checks to see whether the specified location is valid by connecting to it.
        /// </summary>
        public static bool IsLocationValid(string filename)
        {
            // Stays false unless a response arrives with status 200; for example, a 404 raises a
            // WebException and the method returns false.
            bool result = false;
            if (!Uri.IsWellFormedUriString(filename, UriKind.Absolute))
            {
                return result;
            }

            // Only HTTP locations are checked; other schemes, such as file or ftp, are invalid.
            HttpWebRequest req = WebRequest.Create(filename) as HttpWebRequest;
            if (req == null)
            {
                return result;
            }

            HttpWebResponse rsp = null;
            try
            {
                rsp = (HttpWebResponse)req.GetResponse();
            }
            catch (WebException ex)
            {
                // The response of an error status is closed too, freeing its connection.
                if (ex.Response != null)
                {
                    ex.Response.Close();
                }
                result = false;
            }
            if (rsp != null)
            {
                if (rsp.StatusCode == HttpStatusCode.OK)
                {
                    result = true;
                }
                rsp.Close();
            }
            return result;
        }

        public string GenerateTemporaryFileName(string extension)
        {
            // The "N" format gives 32 hex digits with no hyphens. With an extension of "pdf" the
            // name becomes that id followed by ".pdf", while an extension of ".pdf" would give two
            // dots.
            string id = Guid.NewGuid().ToString("N");
            string result = ConstructTempPath(String.Format("{0}.{1}", id, extension));
            string path = Path.GetDirectoryName(result);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return result;
        }

        /// <summary>
        /// Maps a file id such as "abc" to abc.xml in App_Data/FormEngine, creating that folder
        /// first so callers can write to the path directly.
        /// </summary>
        public string ConstructXmlDataPath(string fileid)
        {
            string xml = "~/App_Data/FormEngine/{0}.xml";
            string result = System.Web.HttpContext.Current.Server.MapPath(String.Format(xml, fileid));
            string path = Path.GetDirectoryName(result);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Only maps the path; the folder is created by GenerateTemporaryFileName.
        /// </summary>
        private string ConstructTempPath(string documentname)
        {
            string path = "~/App_Data/FormEngine/TempDocuments/{0}";
            return System.Web.HttpContext.Current.Server.MapPath(String.Format(path, documentname));
        }
    }
}
