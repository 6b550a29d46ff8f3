/*
 * Holds one external link: its name, URL, parameter string and HTTP request method. It can be
 * built from a JSON object with the keys "name", "url", "param" and "type", or from explicit
 * values.
 */
using Dorverix.CafeMessenger.Data;
using Dorverix.Net.Json;

namespace Dorverix.CafeMessenger.Manager.ExternalLink
{
    class LinkInfo
    {
        public string Name { get; private set; }
        public string URL { get; private set; }
        public string Parameter { get; private set; }
        public HttpRequestMethodType RequestMethod { get; private set; }

        internal LinkInfo(JsonObjectCollection json)
        {
            // A null object leaves every property at its default: null strings and the enum value
            // 0.
            if (json == null)
                return;

            this.Name = JsonUtil.GetStringValue(json["name"]);
            this.URL = JsonUtil.GetStringValue(json["url"]);
            this.Parameter = JsonUtil.GetStringValue(json["param"]);
            // "type" is read as a byte and cast directly to the enum.
            this.RequestMethod = (HttpRequestMethodType)JsonUtil.GetByteValue(json["type"]);
        }

        internal LinkInfo(string name, string url, string param, HttpRequestMethodType method)
        {
            Name = name;
            URL = url;
            Parameter = param;
            RequestMethod = method;
        }
    }
}
