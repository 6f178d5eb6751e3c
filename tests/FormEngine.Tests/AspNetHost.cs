using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace FormEngine.Tests
{
    /// <summary>
    /// Runs a job inside an ASP.NET application domain, so that WebFileManager can map its paths
    /// with HttpContext.Current.Server.MapPath. The application starts from an empty folder once per
    /// test run. Jobs capture nothing and return plain values, as they cross the domain.
    /// </summary>
    public class AspNetHost : MarshalByRefObject
    {
        private static readonly Lazy<AspNetHost> instance = new Lazy<AspNetHost>(() =>
        {
            string dir = Path.Combine(Path.GetTempPath(), "FormEngine.Tests." + Guid.NewGuid().ToString("N"));
            string bin = Directory.CreateDirectory(Path.Combine(dir, "bin")).FullName;
            foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                File.Copy(dll, Path.Combine(bin, Path.GetFileName(dll)));
            }
            return (AspNetHost)ApplicationHost.CreateApplicationHost(typeof(AspNetHost), "/", dir);
        });

        public static T Call<T>(Func<T> job)
        {
            return instance.Value.Run(job);
        }

        public T Run<T>(Func<T> job)
        {
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("Default.aspx", "", TextWriter.Null));
            return job();
        }
    }
}
