// Stand-in for the groupware web server (the site's web API at its cafeWebPort, 7080) that the main
// window's approval and mail tabs call: GET /appr/count?empNo= answers the user's approval counts and
// GET /mail/list?userId=&mailId= the user's mail list, from the data file's "groupware" section, read
// again at each request. The pages the tabs' links open (portal, approval item, mailbox, mail item)
// are not served: they answer 404.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using Newtonsoft.Json.Linq;

namespace Dorverix.CafeMessenger.MessengerServer
{
    /// <summary>
    /// Listens on 127.0.0.1 with HttpListener. "groupware" holds the approval "boxes" (box, name,
    /// description), the "approvals" waiting in them (empNo, box, id, title) and the "mails" of each
    /// mailbox (mailId, msgUid, subject, personName, personEmail, sentDate, size).
    /// </summary>
    public sealed class GroupwareWeb
    {
        public const int DEFAULT_PORT = 7080;

        private readonly string _dataFile;
        private HttpListener _listener;

        public int Port { get; private set; }

        public GroupwareWeb(string dataFile)
        {
            _dataFile = dataFile;
        }

        /// <summary>
        /// Port 0 takes a free port; Port tells which.
        /// </summary>
        public void Start(int port)
        {
            if (port == 0)
            {
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
            }
            _listener = new HttpListener();
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            _listener.Start();
            Port = port;
            new Thread(ServeLoop) { IsBackground = true, Name = "GroupwareWeb.Serve" }.Start();
        }

        public void Stop()
        {
            if (_listener != null)
                _listener.Close();
        }

        private void ServeLoop()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;   // stopped
                }
                HttpListenerResponse response = context.Response;
                try
                {
                    JObject groupware = MessengerData.Load(_dataFile).groupware ?? new JObject();
                    JObject answer = null;
                    switch (context.Request.Url.AbsolutePath)
                    {
                        case "/appr/count": answer = ApprovalCounts(groupware, context.Request.QueryString["empNo"]); break;
                        case "/mail/list": answer = MailList(groupware, context.Request.QueryString["mailId"]); break;
                    }
                    if (answer == null)
                    {
                        response.StatusCode = 404;
                    }
                    else
                    {
                        byte[] body = Encoding.UTF8.GetBytes(answer.ToString());
                        response.ContentType = "application/json; charset=utf-8";
                        response.ContentLength64 = body.Length;
                        response.OutputStream.Write(body, 0, body.Length);
                    }
                    Console.WriteLine("{0:HH:mm:ss} web {1} -> {2}", DateTime.Now, context.Request.Url.PathAndQuery, response.StatusCode);
                }
                catch (Exception ex)
                {
                    response.StatusCode = 500;
                    Console.WriteLine("{0:HH:mm:ss} web {1} failed: {2}", DateTime.Now, context.Request.Url.PathAndQuery, ex.Message);
                }
                finally
                {
                    response.Close();
                }
            }
        }

        /// <summary>
        /// userCounts[0].userCount holds each box by its name: {count, name, description, sso}, the
        /// number of the user's approvals waiting in it and, as sso, the id of the first of them.
        /// </summary>
        private static JObject ApprovalCounts(JObject groupware, string empNo)
        {
            JObject counts = new JObject();
            foreach (JObject box in Items(groupware, "boxes"))
            {
                List<JObject> waiting = Items(groupware, "approvals").Where(a => (string)a["empNo"] == empNo && (string)a["box"] == (string)box["box"]).ToList();
                counts.Add((string)box["box"], new JObject(new JProperty("count", waiting.Count.ToString()), new JProperty("name", box["name"]),
                    new JProperty("description", box["description"]), new JProperty("sso", waiting.Count == 0 ? "" : (string)waiting[0]["id"])));
            }
            return new JObject(new JProperty("userCounts", new JArray(new JObject(new JProperty("empNo", empNo), new JProperty("userCount", counts)))));
        }

        /// <summary>
        /// The shape of the client's MailData: messageList {total, page, count, message}, the mails of
        /// the user's mailbox on one page.
        /// </summary>
        private static JObject MailList(JObject groupware, string mailId)
        {
            JArray mails = new JArray(Items(groupware, "mails").Where(m => (string)m["mailId"] == mailId));
            return new JObject(new JProperty("messageList", new JObject(new JProperty("total", mails.Count.ToString()),
                new JProperty("page", "1"), new JProperty("count", mails.Count.ToString()), new JProperty("message", mails))));
        }

        private static IEnumerable<JObject> Items(JObject groupware, string list)
        {
            return (groupware[list] as JArray ?? new JArray()).OfType<JObject>();
        }
    }
}
