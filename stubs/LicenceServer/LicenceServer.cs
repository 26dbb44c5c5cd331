using System;
using System.Net;
using System.Text;
using System.Threading;

namespace JKPLC_Programmer.Stubs
{
    /// <summary>
    /// Stand-in for the company's licence server, which Form1.VersionVerify asks when ccvf.db holds
    /// no recent value. It listens at the address of the CompanyServer setting (default
    /// http://127.0.0.1:8090/) and always refuses: every request gets a company whose
    /// comAllowStatus is false.
    /// </summary>
    public class LicenceServer
    {
        private readonly HttpListener listener = new HttpListener();

        public LicenceServer(string prefix)
        {
            listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            byte[] refusal = Encoding.UTF8.GetBytes("{\"companyId\":0,\"companyName\":\"\",\"companyEmail\":\"\",\"comAllowStatus\":false,\"comToken\":\"\"}");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(refusal, 0, refusal.Length);
                context.Response.Close();
            }
        }

        /// <summary>Argument: the address to listen at, default http://127.0.0.1:8090/.</summary>
        static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8090/";
            new LicenceServer(prefix).Start();
            Console.WriteLine("Licence server stand-in at " + prefix + ", refusing every company");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
