/*
 * Builds a multipart/form-data request body in memory and posts it with WebClient. Each
 * SetFieldValue overload encodes one part, either a text field or a file, delimited by the
 * boundary, and appends it to a shared list in call order. Upload then has MergeContent append the
 * closing boundary and join all parts into one buffer, which is sent with a Content-Type header
 * carrying the same boundary. The two Upload overloads differ in what they return: the response
 * decoded as UTF-8 text, or raw bytes that include a server error body on failure.
 */
using System;
using System.Text;
using System.Net;
using System.Collections;
namespace CoreSYS.Http.Client.Common.Helper
{
    public class HttpRequestClient
    {
        /// <summary>
        /// Ordered parts, one byte array per SetFieldValue call, later joined by MergeContent;
        /// every item is cast to byte[] there.
        /// </summary>
        private ArrayList bytesArray;
        /// <summary>
        /// Used for part headers and text values; file contents are copied as raw bytes and never
        /// pass through this encoding.
        /// </summary>
        private Encoding encoding = Encoding.UTF8;
        /// <summary>
        /// Used both in every part delimiter and in the Content-Type header, so the server can
        /// split the body at the same marker.
        /// </summary>
        private string boundary;

        /// <summary>
        /// 合并数组的数据，返回byte数组
        /// </summary>
        private byte[] MergeContent()
        {
            int length = 0;
            int copyLength = 0;
            // Works in two passes: sum the lengths to size the buffer exactly, then copy each part
            // at a running offset. For example, parts of 40 and 25 bytes plus a 20-byte terminator
            // give an 85-byte buffer filled at offsets 0, 40 and 65.
            string endNewLine = $"--{boundary}--\r\n";
            byte[] endBoundaryBytes = encoding.GetBytes(endNewLine);
            // Added to the shared list itself, so the terminator is counted and copied after all
            // the fields.
            bytesArray.Add(endBoundaryBytes);
            foreach (var formItemBytes in bytesArray)
            {
                length += ((byte[])formItemBytes).Length;
            }

            byte[] bufferArray = new byte[length];
            foreach (var buffer in bytesArray)
            {
                var value = (byte[])buffer;
                value.CopyTo(bufferArray, copyLength);
                copyLength += value.Length;
            }

            return bufferArray;
        }

        /// <summary>
        /// 表单提交数据
        /// </summary>
        /// <param name="requestUrl">请求地址</param>
        /// <param name="responseText">响应数据</param>
        /// <returns>请求是否成功</returns>
        public bool Upload(string requestUrl, out string responseText)
        {
            WebClient webClient;
            byte[] bufferArray;
            bufferArray = MergeContent();
            responseText = "";
            {
                webClient = new WebClient();
                webClient.Headers.Add("Content-Type", $"multipart/form-data;boundary={boundary}");
                try
                {
                    var responseBytes = webClient.UploadData(requestUrl, bufferArray);
                    // Always decoded as UTF-8, whatever the encoding field holds.
                    responseText = System.Text.Encoding.UTF8.GetString(responseBytes);
                    return true;
                }
                catch (WebException)
                {
                    // Only WebException is caught here, and responseText stays an empty string.
                    return false;
                }
            }
        }

        /// <summary>
        /// 表单提交数据
        /// </summary>
        /// <param name="requestUrl">请求地址</param>
        /// <param name="bytes">响应数据</param>
        /// <returns>请求是否成功</returns>
        public bool Upload(string requestUrl, out byte[] bytes)
        {
            WebClient webClient;
            byte[] bufferArray;
            webClient = new WebClient();
            bufferArray = MergeContent();
            {
                webClient.Headers.Add("Content-Type", $"multipart/form-data;boundary={boundary}");
                try
                {
                    bytes = webClient.UploadData(requestUrl, bufferArray);
                    return true;
                }
                catch (WebException ex)
                {

                    // On a failed post, the server's error body, if any, is returned in bytes,
                    // and the method still returns false.
                    if (ex.Response == null)
                    {
                        // With no response at all, the caller gets an empty array rather than
                        // null.
                        bytes = new byte[0];
                    }
                    else
                    {
                        using (var responseStream = ex.Response.GetResponseStream())
                        using (var memoryStream = new System.IO.MemoryStream())
                        {
                            // Copies the server's error body so the caller can inspect it despite
                            // the false result.
                            responseStream.CopyTo(memoryStream);
                            bytes = memoryStream.ToArray();
                        }
                    }
                }
            }

            return false;
        }

        public void SetFieldValue(string fieldName, string fieldValue)
        {
            // For example, boundary b, field a and value 1 give --b, a Content-Disposition line
            // naming a, a blank line, then 1, each ending in CRLF.
            string lineData = $"--{boundary}\r\nContent-Disposition: form-data; name=\"{fieldName}\"\r\n\r\n{fieldValue}\r\n";
            bytesArray.Add(encoding.GetBytes(lineData));
        }

        public void SetFieldValue(string fieldName, string filename, string contentType, byte[] fileBytes)
        {
            string lineData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n", boundary, fieldName, filename, contentType);
            string newNine = "\r\n";
            byte[] lineBytes = encoding.GetBytes(lineData);
            byte[] newLindBytes = encoding.GetBytes(newNine);

            // Header, raw file bytes and trailing CRLF are packed into one array, which becomes a
            // single list entry.
            byte[] combinByte = new byte[lineBytes.Length + fileBytes.Length + newLindBytes.Length];

            lineBytes.CopyTo(combinByte, 0);
            fileBytes.CopyTo(combinByte, lineBytes.Length);
            newLindBytes.CopyTo(combinByte, lineBytes.Length + fileBytes.Length);
            bytesArray.Add(combinByte);
        }

        private void test()
        {
        }
    }
}
