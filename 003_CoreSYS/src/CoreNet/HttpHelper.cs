using System;
using System.IO;
using System.Net;
using System.Text;

namespace CoreNet
{
    /// <summary>
    /// 返回类型：文本(Html)或字节(ResultByte)
    /// </summary>
    public enum ResultType
    {
        String,
        Byte,
    }

    /// <summary>
    /// POST 数据类型：文本(Postdata)或字节(PostdataByte)
    /// </summary>
    public enum PostDataType
    {
        String,
        Byte,
    }

    /// <summary>
    /// 一次请求的参数
    /// </summary>
    public class HttpItem
    {
        public string URL = "";
        public string Method = "GET";
        public string ContentType = "text/html";
        public string Cookie = "";
        public Encoding Encoding = Encoding.UTF8;
        public Encoding PostEncoding;
        public PostDataType PostDataType = PostDataType.String;
        public string Postdata = "";
        public byte[] PostdataByte;
        public ResultType ResultType = ResultType.String;
        /// <summary>
        /// Milliseconds; used for both the connect timeout and the read/write timeout.
        /// </summary>
        public int Timeout = 100000;
    }

    /// <summary>
    /// 请求结果；出错时 Html 为异常消息，ResultByte 为空数组
    /// </summary>
    public class HttpResult
    {
        public string Cookie;
        public string Html = "";
        public byte[] ResultByte = new byte[0];
        public HttpStatusCode StatusCode;
    }

    /// <summary>
    /// 按 HttpItem 发送请求，返回 HttpResult
    /// </summary>
    public class HttpHelper
    {
        public HttpResult GetHtml(HttpItem item)
        {
            HttpResult result = new HttpResult();
            try
            {
                // Any failure from here on, including a malformed URL, ends in the catch, leaving
                // StatusCode at its default and ResultByte empty.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(item.URL);
                request.Method = item.Method;
                request.ContentType = item.ContentType;
                request.Timeout = item.Timeout;
                request.ReadWriteTimeout = item.Timeout;
                if (!string.IsNullOrEmpty(item.Cookie))
                    request.Headers[HttpRequestHeader.Cookie] = item.Cookie;
                // Only POST sends a body, and the method name is matched in any case.
                if (item.Method.ToUpper() == "POST")
                {
                    // Byte mode sends PostdataByte as it is; string mode encodes Postdata with
                    // PostEncoding, or with Encoding when PostEncoding is null.
                    byte[] body = item.PostDataType == PostDataType.Byte
                        ? (item.PostdataByte ?? new byte[0])
                        : (item.PostEncoding ?? item.Encoding).GetBytes(item.Postdata ?? "");
                    // ContentLength must be set before the request stream is opened.
                    request.ContentLength = body.Length;
                    using (Stream s = request.GetRequestStream())
                        s.Write(body, 0, body.Length);
                }
                // 4xx/5xx 抛出 WebException，按出错返回
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    result.StatusCode = response.StatusCode;
                    // Null when the response sets no cookie.
                    result.Cookie = response.Headers[HttpResponseHeader.SetCookie];
                    using (Stream s = response.GetResponseStream())
                    using (MemoryStream ms = new MemoryStream())
                    {
                        s.CopyTo(ms);
                        result.ResultByte = ms.ToArray();
                    }
                    // In Byte mode Html stays empty, and the raw bytes are kept in ResultByte in
                    // both modes.
                    if (item.ResultType == ResultType.String)
                        result.Html = item.Encoding.GetString(result.ResultByte);
                }
            }
            catch (Exception ex)
            {
                result.Html = ex.Message;
            }
            return result;
        }
    }
}
