using System.Net;
using System.Text;

namespace SolveTra.Common
{
    /// <summary>
    /// HTTP请求
    /// </summary>
    public class HttpHelper
    {
        /// <summary>
        /// POST表单数据（UTF-8），返回响应内容
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="data">表单数据，如 a=1&amp;b=2</param>
        public static string PostDataRetrunStr(string url, string data)
        {
            using (NoKeepAlivesWebClient client = new NoKeepAlivesWebClient())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded; charset=utf-8";
                return client.UploadString(url, "POST", data);
            }
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        public static void WebClientDownloadFile(string url, string fileName)
        {
            using (NoKeepAlivesWebClient client = new NoKeepAlivesWebClient())
            {
                client.DownloadFile(url, fileName);
            }
        }
    }
}
