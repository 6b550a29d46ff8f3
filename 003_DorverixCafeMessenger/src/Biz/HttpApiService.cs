/*
 * Sends HTTP GET or POST requests in the background and reports each outcome through a callback
 * instead of a return value. HttpApiRequest shapes the URL and body on the caller's thread, then
 * starts a delegate that builds the request, writes any body and reads the whole response as text.
 * That delegate then invokes the callback asynchronously with a success flag, any exception and
 * the result. All requests from one instance share a single cookie container, so cookies set by
 * earlier responses are sent with later requests.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

using Dorverix.CafeMessenger.Data;


namespace Dorverix.CafeMessenger.Biz
{
    public class HttpApiService
    {
        private CookieContainer _cookies = new CookieContainer();

        public HttpApiService()
        {
        }

        public delegate void HttpApiRequestCallback(bool success, Exception ex, string result);

        public void HttpApiRequest(HttpRequestMethodType methodType, string url, string param, HttpApiRequestCallback callback)
        {
            HttpApiRequest(methodType, url, param, callback, Encoding.UTF8);
        }

        public void HttpApiRequest(HttpRequestMethodType methodType, string url, string param, HttpApiRequestCallback callback, Encoding encode)
        {
            // Without a callback there is no way to report a result, so the request is logged and
            // never sent.
            if (callback == null)
            {
                LogUtil.DLog.ERROR("[HttpApiService.HttpApiRequest] Callback Delegate is null!!!");
                return;
            }

            LogUtil.DLog.DEBUG("[HttpApiService.HttpApiRequest] method: {0} / Url: {1} / Param: {2}", methodType, url, param);

            string method = string.Empty;
            switch (methodType)
            {
                case HttpRequestMethodType.GET:
                    method = "GET";
                    // For GET the parameters become the query string, so param a=1 appends ?a=1 to
                    // the url, and param is then emptied so that no body is written.
                    if (string.IsNullOrEmpty(param) == false)
                    {
                        url += string.Format("?{0}", param);
                    }
                    param = string.Empty;
                    break;

                case HttpRequestMethodType.POST:
                    method = "POST";
                    break;
            }
            // Runs later on a thread-pool thread using the url, param and method as adjusted
            // above, and HttpApiRequest returns before the request is made.
            Action reqHttp = () =>
                             {
                                 try
                                 {
                                     Uri requestUri = new Uri(url);
                                     HttpWebRequest httpRequest = WebRequest.Create(requestUri) as HttpWebRequest;
                                     httpRequest.CookieContainer = _cookies;
                                     httpRequest.Method = method;
                                     httpRequest.Timeout = 5000;   // 5초
                                     // The charset follows the chosen encoding, for example utf-8
                                     // for the default overload.
                                     httpRequest.ContentType = "text/xml; charset=" + encode.WebName;

                                     if (string.IsNullOrEmpty(param) == false)
                                     {
                                         // ContentLength must be set before the request stream is
                                         // opened, and it is the encoded byte count, which exceeds
                                         // the character count for non-ASCII text.
                                         httpRequest.ContentLength = encode.GetByteCount(param);
                                         using (Stream reqStream = httpRequest.GetRequestStream())
                                         {
                                             byte[] bData = encode.GetBytes(param);
                                             reqStream.Write(bData, 0, bData.Length);
                                         }
                                     }

                                     // GetResponse throws WebException for error status codes and
                                     // on the 5-second timeout, so those outcomes reach the catch
                                     // block.
                                     HttpWebResponse httpResponse = httpRequest.GetResponse() as HttpWebResponse;
                                     if (httpResponse == null)
                                     {
                                         LogUtil.DLog.ERROR(string.Format("[HttpApiService.HttpApiRequest] HttpWebResponse is Null"));
                                         throw new Exception("HttpResponse is null.");
                                     }

                                     string result = string.Empty;
                                     using (StreamReader resStream = new StreamReader(httpResponse.GetResponseStream()))
                                     {
                                         result = resStream.ReadToEnd();
                                     }

                                     // The callback is itself invoked asynchronously, so it runs
                                     // on another pool thread rather than the one that made the
                                     // request.
                                     callback.BeginInvoke(true, null, result, null, null);
                                 }
                                 catch (Exception ex)
                                 {
                                     // Any failure, from a malformed URL to a read error, is
                                     // logged at debug level and reported as success false with
                                     // the exception and an empty result.
                                     LogUtil.DLog.DEBUG("[HttpApiService.HttpApiRequest] method: {0} / Url: {1} / Param: {2} \r\nEx:{3}", methodType, url, param, ex);
                                     if (callback != null)
                                     {
                                         callback.BeginInvoke(false, ex, string.Empty, null, null);
                                     }
                                     return;
                                 }
                             };

            // Begin And Forget...
            reqHttp.BeginInvoke(null, null);
        }
    }
}
