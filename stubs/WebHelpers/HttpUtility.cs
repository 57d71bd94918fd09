// Stand-in for RestSharp's old Contrib namespace (RestSharp.Contrib.HttpUtility, gone from the served
// RestSharp versions): hands on to System.Web.HttpUtility.
using System.Collections.Specialized;

namespace RestSharp.Contrib
{
    public static class HttpUtility
    {
        public static NameValueCollection ParseQueryString(string query)
        {
            return System.Web.HttpUtility.ParseQueryString(query);
        }

        public static string UrlEncode(string value)
        {
            return System.Web.HttpUtility.UrlEncode(value);
        }

        public static string UrlDecode(string value)
        {
            return System.Web.HttpUtility.UrlDecode(value);
        }
    }
}
