// Stand-in for the mobile web service, which would push the notifications to phones: it takes
// the two notification routes on 127.0.0.1, prints the route and the JSON body it received and
// answers 200; any other request gets 404.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace MobileWebService
{
    public static class Program
    {
        /// <summary>
        /// Argument: the port, 8080 by default.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            Start(port);
            Console.WriteLine("Mobile web service stand-in listening on 127.0.0.1:{0}", port);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                    Answer(listener.GetContext());
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Answer(HttpListenerContext context)
        {
            string route = context.Request.Url.AbsolutePath;
            if (context.Request.HttpMethod == "POST" && (route == "/api/notification/approvedCustomer" || route == "/api/notification/createdTour"))
            {
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    Console.WriteLine("POST " + route + Environment.NewLine + reader.ReadToEnd());
                context.Response.StatusCode = 200;
            }
            else
                context.Response.StatusCode = 404;
            context.Response.Close();
        }
    }
}
