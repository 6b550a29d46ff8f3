// Stand-in for the messenger's update server (the "updateUrl" the messenger server announces). It
// serves the update zips of one folder over HTTP on 127.0.0.1 with the platform's HttpListener:
// GET http://127.0.0.1:<port>/<any path>/<file name> answers that file of the folder, with its length.
using System;
using System.IO;
using System.Net;

namespace UpdateServer
{
    static class Program
    {
        // Usage: UpdateServer.exe <folder with the update zips> [port, default 8090]
        static void Main(string[] args)
        {
            string folder = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
            int port = args.Length > 1 ? int.Parse(args[1]) : 8090;

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            Console.WriteLine("Update server on http://127.0.0.1:{0}/ serving {1}", port, folder);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                // Only the last segment of the path names a file, so nothing outside the folder is served.
                string name = Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath));
                string path = Path.Combine(folder, name);
                HttpListenerResponse response = context.Response;
                try
                {
                    if (name.Length == 0 || !File.Exists(path))
                    {
                        response.StatusCode = 404;
                    }
                    else
                    {
                        byte[] data = File.ReadAllBytes(path);
                        response.ContentType = "application/zip";
                        response.ContentLength64 = data.Length;
                        response.OutputStream.Write(data, 0, data.Length);
                    }
                    Console.WriteLine("{0:HH:mm:ss} {1} {2} -> {3}", DateTime.Now, context.Request.HttpMethod, context.Request.Url.AbsolutePath, response.StatusCode);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("{0:HH:mm:ss} {1} failed: {2}", DateTime.Now, context.Request.Url.AbsolutePath, ex.Message);
                }
                finally
                {
                    response.Close();
                }
            }
        }
    }
}
