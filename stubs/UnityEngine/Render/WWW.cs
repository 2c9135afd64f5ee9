// Stands in for UnityEngine.WWW: only its URL escaping.
using System.Text;
using System.Web;

namespace UnityEngine
{
    public class WWW
    {
        // Escapes as a URL query value: spaces become '+', other reserved characters %xx (UTF-8).
        public static string EscapeURL(string s)
        {
            return HttpUtility.UrlEncode(s, Encoding.UTF8);
        }
    }
}
