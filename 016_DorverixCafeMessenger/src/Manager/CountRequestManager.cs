/*
 * Fetches a count from a web page on a pool thread and hands it to a callback. The response text
 * is cut between two marker strings and parsed as an integer. Any failure along the way gives -1,
 * and the callback is then skipped.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;

namespace Dorverix.CafeMessenger.Manager {
    // 데이터 카운팅을 체크한다.
    internal class CountRequestManager {
        public delegate void CountResponseHandler(CountChangeEventArgs countEv);

        /// <summary>
        /// Sends a POST with the ASCII-encoded form body when postParam is non-empty, otherwise a
        /// GET. The handler runs on the pool thread that finishes the request, not on a UI thread.
        /// </summary>
        public void CountRequest(Control owner, string countName, string reqUrl, string postParam, string startInxStr, string endInxStr, CountResponseHandler handler) {
            string doc = "CountRefreshManager.CountRequest";
            countRequestHandler countReqHandler = delegate() {
                int count = 0;
                WebResponse response = null;
                try {
                    LogUtil.DLog.INFO("{0}  \r\nRequestName: {1}  ReqUrl: {2}   Param: {3},   StartInxStr: {4},   EndInxStr: {5}", doc, countName, reqUrl, postParam, startInxStr, endInxStr);
                    HttpWebRequest http = (HttpWebRequest)WebRequest.Create(reqUrl);
                    http.ContentType = "application/x-www-form-urlencoded";
                    http.UserAgent = @"Mozilla/5.0 (Windows; U; Windows NT 6.1; en-US; rv:1.9.2.13) Gecko/20101203 Firefox/3.6.13";
                    if (!String.IsNullOrEmpty(postParam)) {
                        ASCIIEncoding ascii = new ASCIIEncoding();
                        byte[] postBytes = ascii.GetBytes(postParam);
                        http.Method = "POST";
                        http.ContentLength = postBytes.Length;
                        Stream post = http.GetRequestStream();
                        post.Write(postBytes, 0, postBytes.Length);
                        post.Close();
                    }
                    response = http.GetResponse();
                    string result = string.Empty;
                    using (StreamReader reader = new StreamReader(response.GetResponseStream())) {
                        result = reader.ReadToEnd();
                    }
                    // Example: result "[42]" with markers "[" and "]": IndexOf gives 0, plus 1 is
                    // 1; LastIndexOf gives 3; Substring(1, 2) is "42". The +1 skips exactly one
                    // character of the start marker.
                    int startInx = result.IndexOf(startInxStr) + 1;
                    int endInx = result.LastIndexOf(endInxStr);
                    string countStr = result.Substring(startInx, endInx - startInx);
                    count = Int32.Parse(countStr);
                }
                catch (Exception ex) {
                    LogUtil.DLog.ERROR("{0} CountName: {1} WebRequest Exception: {2}", doc, countName, ex);
                    // -1 marks failure; the completion callback then skips the handler.
                    count = -1;
                }
                finally {
                    if (response != null) response.Close();
                    response = null;
                }
                return count;
            };
            // The delegate passes itself as async state so the callback can call EndInvoke and get
            // the count.
            countReqHandler.BeginInvoke(new AsyncCallback(delegate(IAsyncResult ar) {
                countRequestHandler asyncHandler = (countRequestHandler)ar.AsyncState;
                int cnt = asyncHandler.EndInvoke(ar);
                LogUtil.DLog.INFO("{0} Response CountName: {1} CountResult: {2}", doc, countName, cnt);
                if (cnt > -1) {
                    handler(new CountChangeEventArgs(countName, cnt));
                }
            }), countReqHandler);
        }

        delegate int countRequestHandler();
    }
}
