/*
 * Wraps one HttpHelper and one HttpItem into a simple web client: each instance method rewrites
 * the shared item's URL, method, result type, body and content type, passes it to
 * HttpHelper.GetHtml, then stores the returned cookie back on the item so the next request sends
 * it. Settings a method does not touch stay as the previous call left them, so calls on one
 * instance affect each other in call order. Get_txt also counts consecutive timeouts and lengthens
 * the timeout after repeated failures. The static upload methods skip the shared item and write
 * multipart/form-data bodies straight to an HttpWebRequest.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using System.Collections.Specialized;
namespace CoreNet
{
    /// <summary>
    /// HTTP-请求 - 客户端 实现方法
    /// </summary>
    /// <remarks>
    /// 2010-06-17
    /// </remarks>
    public class HttpClient
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public HttpClient()
        {
            // Each instance owns one helper and one request description, and every request made
            // through this instance reuses them.
            http = new HttpHelper();
            item = new HttpItem();

            #region 初始化数据

            // Defaults are written to the item directly, bypassing the TimeOut setter, which would
            // reject values of 500 or less; the 2000 ms timeout here is the starting point that
            // SetOutTime grows.
            item.URL = "";
            item.Method = "GET";
            item.ContentType = "text/html";

            item.Encoding = Encoding.UTF8;
            item.PostDataType = PostDataType.String;
            item.Timeout = 2000;

            #endregion
        }



        #region . 内部变量 .

        /// <summary>
        /// Shared by every instance method; it is never replaced after construction.
        /// </summary>
        private HttpHelper http;
        /// <summary>
        /// Carries cookie, timeout and body settings from one request to the next.
        /// </summary>
        private HttpItem item;
        // 连续超时的次数
        private int outP;

        #endregion

        /// <summary>
        /// Cookie
        /// </summary>
        public string Cooki
        {
            // Read back by callers to see the cookie the last response left on the shared item.
            get { return item.Cookie; }
            // A null value is ignored, so a response whose Cookie is null keeps the cookie from
            // the earlier request instead of clearing it.
            set { if (value != null){ item.Cookie = value; } }
        }

        /// <summary>
        /// 超时时间(500-2147483647毫秒)
        /// </summary>
        public int TimeOut
        {
            get { return item.Timeout; }
            // Values of 500 or less, and the current value, are dropped without an error. For
            // example, setting 500 leaves 2000 in place, while 501 is stored.
            set 
            { 
                // 必须大于500毫秒
                if (value > 500 && value != item.Timeout)
                {
                    item.Timeout = value;
                }
            }
        }


        /// <summary>
        /// Called only after a timeout has been counted. From the third consecutive timeout on,
        /// each call adds 500 ms while the value is under 10000. Starting at 2000, timeouts 3
        /// through 18 raise it to 2500, 3000 … 10000, after which it stays fixed.
        /// </summary>
        private void SetOutTime()
        {
            // 连续超时3次以上才延长超时时间
            if (outP >= 3)
            {
                // 最大值为10秒
                if (TimeOut < 10000)  { TimeOut = TimeOut + 500; }
            }
        }




        /// <summary>
        /// 注意：请求出错 返回的是一个空字符串，并不是NULL
        /// </summary>
        /// <param name="url">站点地址</param>
        /// <param name="SetCookie">是否获取Cookie</param>
        /// <returns>网页HTML代码</returns>
        public string Get_txt(string url, bool SetCookie = true)
        {
            HttpResult result;

            // The URL, method, result type, empty body and content type are all reset here because
            // earlier calls may have left other values on the shared item.
            item.URL = url;

            item.Method = "GET";
            item.ResultType = ResultType.String;
            item.Postdata = "";

            item.ContentType = "application/x-www-form-urlencoded";

            // The timeout check and counter below depend on the returned Html, and the cookie
            // update depends on the returned Cookie.
            result = http.GetHtml(item);

            // 设置Cookie
            if (SetCookie == true)  { Cooki = result.Cookie;  }

            // 如果超时
            if (result.Html.IndexOf("timed out") != -1)
            {
                // A timeout is detected only by finding the text "timed out" in the returned Html.
                // Each such response adds one to the consecutive count before SetOutTime looks at
                // it.
                outP++;
                SetOutTime();
            }
            else
            {
                // Any response without that text breaks the streak, so three timeouts must come
                // back to back before the timeout is lengthened.
                outP = 0;
            }

            return result.Html;
        }




        /// <summary>
        /// 获取网络图片，失败时返回null
        /// </summary>
        /// <param name="url">图片地址</param>
        /// <returns>图片</returns>
        public System.Drawing.Bitmap Get_img(string url)
        {
            HttpResult result;
            MemoryStream mystream;

            // This uses the same reset sequence as Get_txt, but asks for the raw bytes instead of
            // text.
            item.URL = url;

            item.Method = "GET";

            item.ResultType = ResultType.Byte;

            item.Postdata = "";
            item.ContentType = "application/x-www-form-urlencoded";

            result = http.GetHtml(item);

            // Unlike Get_txt, the cookie is always taken from the response here; there is no
            // option to skip it.
            Cooki = result.Cookie;

            mystream = new MemoryStream(result.ResultByte);
            
            try
            {
                // The second argument asks GDI+ to validate the data. Bytes that are not a
                // readable image throw, and the catch below turns that into null.
                return (Bitmap)Image.FromStream(mystream,true);
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// 获取浏览器的Cookie并且获取一个byByte返回。
        /// </summary>
        /// <param name="url">地址</param>
        /// <returns>返回一byBy数据格式。</returns>
        public byte[] Get_Byte(string url)
        {
            HttpResult result;


            item.Method = "GET";

            item.ResultType = ResultType.Byte;
            item.URL = url;

            item.Postdata = "";
            item.ContentType = "application/x-www-form-urlencoded";
            
            result = http.GetHtml(item);

            Cooki = result.Cookie;

            // The bytes are returned whatever the response status was; only Get_File checks
            // StatusCode.
            return result.ResultByte;
        }


        /// <summary>
        /// 下载网上的文件保存在本地。
        /// </summary>
        /// <param name="url">文件绝对路径。</param>
        /// <param name="savePath">文件名称和路径。</param>
        public bool Get_File(string url, string savePath)
        {
            try
            {
                // The target folder is created before the request, so it exists afterwards even
                // when the download fails.
                CoreSYS.OSEnvironment.CreateDirectory(CoreSYS.OSEnvironment.GetDir(savePath));

                item.URL = url;
                item.Method = "GET";
                item.ResultType = ResultType.Byte;
                item.Postdata = "";
                item.ContentType = "application/x-www-form-urlencoded";

                HttpResult result = http.GetHtml(item);
                // The cookie is stored before the status check, so a failed download still updates
                // it.
                Cooki = result.Cookie;
                // A failed request (no answer, or a 4xx/5xx one) leaves the file as it was.
                if (result.StatusCode != HttpStatusCode.OK) return(false);

                // FileMode.Create truncates an existing file, and FileShare.Read lets other
                // readers open it during the write. Any exception here or earlier makes the method
                // return false.
                using (Stream sw = new FileStream(savePath, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    sw.Write(result.ResultByte, 0, result.ResultByte.Length);
                    sw.Close();
                }

                return(true);
            }
            catch (Exception)
            {
                return(false);
            }
        }








        /// <summary>向远程服务器发送POST请求，并返回返回流文字。</summary>
        /// <param name="url">向服务器发送POST请求的地址。</param>
        /// <param name="dat">类型：({KEY => stringVALUE => string})要与POST一起发送的名称/值对数据集合。</param>
        /// <returns>返回远程服务器POST请求后的信息。</returns>
        public string Post_txt(string url, params string[] dat)
        {
            int t;
            HttpResult result;

            // 组合数据
            item.URL = url;
            item.Method = "POST";
            // The body type and encoding are put back to string and null, because Post_File and
            // PostByte switch the shared item to bytes and Encoding.Default.
            item.PostDataType = PostDataType.String;
            item.PostEncoding = null;
            item.ResultType = ResultType.String;
            item.Postdata = "";
            item.ContentType = "application/x-www-form-urlencoded";

            // 过滤传输信息
            if (dat.Length == 1)
            {
                // A single argument is sent unchanged as an already-formatted body, and the method
                // returns right after this request.
                item.Postdata = dat[0];

                result = http.GetHtml(item);
                Cooki = result.Cookie;

                return result.Html;
            }
            else
            {
                // 构建数据
                for (t = 0; t + 1 < dat.Length; t = t + 2)
                {
                    // Arguments are read in key/value pairs and inserted as given, without URL
                    // encoding. For example, {"a","1","b","2"} builds "a=1&b=2&". With an odd
                    // count, the last key has no value and is skipped because t + 1 must stay
                    // below the length.
                    item.Postdata += string.Format("{0}={1}&", dat[t], dat[t + 1]);
                }
            }

            if (item.Postdata.Length > 0)
            {
                // Removes the trailing '&', so "a=1&b=2&" becomes "a=1&b=2". With no arguments the
                // body stays empty and nothing is trimmed.
                item.Postdata = item.Postdata.Substring(0, item.Postdata.Length - 1);
            }

            // This point is reached only when more or fewer than one argument was passed.
            result = http.GetHtml(item);
            Cooki = result.Cookie;

            return result.Html;
        }






        /// <summary>
        /// 上传文件 - 重构方法
        /// </summary>
        /// <param name="url">站点地址</param>
        /// <param name="dat">({KEY = stringVALUE = string})要与POST一起发送的名称/值对数据集合。</param>
        /// <param name="file">需要传输的文件</param>
        /// <returns>备用</returns>
        public string Post_fileANDtxt(string url, string file, params string[] dat)
        {
            int t;
            HttpResult result;
            // 初始化
            item.URL = url;

            item.Method = "POST";
            item.ResultType = ResultType.String;
            item.Postdata = "";
            // As in Post_txt, the string body type and null encoding are restored before the form
            // text is built.
            item.PostDataType = PostDataType.String;
            item.PostEncoding = null;

            // 设置内容编码
            item.ContentType = "application/x-www-form-urlencoded";

            // 整合数据
            if (dat.Length == 1) { item.Postdata = dat[0]; }

            // 过滤传输信息
            else
            {
                // 构建数据
                for (t = 0; t + 1 < dat.Length; t = t + 2)
                {
                    // This uses the same pairing rule as Post_txt: {"k","v"} gives "k=v&", which
                    // is then trimmed to "k=v". Here the trim happens inside the else branch,
                    // because the single-argument body is used as-is.
                    item.Postdata += string.Format("{0}={1}&", dat[t], dat[t + 1]);
                }

                // 过滤传输信息
                if (item.Postdata.Length > 0)
                {
                    item.Postdata = item.Postdata.Substring(0, item.Postdata.Length - 1);
                }
            }

            // Both branches send here, so a single preformatted argument and paired arguments go
            // through the same request.
            result = http.GetHtml(item);
            Cooki = result.Cookie;

            return result.Html;
        }




        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="file">本地文件全路径</param>
        /// <param name="url">远程URL地址</param>
        public string Post_File(string url, string file)
        {
            byte[] fileC;
            HttpResult result;

            item.Method = "POST";
            item.ResultType = ResultType.String;

            item.URL = url;
            // This switches the shared request to byte bodies and this encoding; the string posts
            // switch both back.
            item.PostDataType = PostDataType.Byte;
            // The shared item stays in byte mode with Encoding.Default until a string POST method
            // resets it.
            item.PostEncoding = Encoding.Default;
            item.ContentType = "application/x-www-form-urlencoded";

            // 获取文件
            fileC = ReadFile(file);
            // ReadFile returns null on any read error. In that case no request is sent and the
            // fixed text "Not Read File" is returned instead of a server response. An empty file
            // gives an empty array and is still posted.
            if (fileC != null)
            {
                // 传值
                item.PostdataByte = fileC;

                // PostdataByte is set just before this call, so the file content goes out as the
                // body.
                result = http.GetHtml(item);
                Cooki = result.Cookie;

                return result.Html;
            }
            else { return "Not Read File"; }
        }



        /// <summary>
        /// 读取文件二进制流
        /// </summary>
        /// <param name="fileName">文件路径</param>
        /// <returns>文件内容，读取失败时返回null</returns>
        private static byte[] ReadFile(string fileName)
        {
            FileStream fileStream = null;
            // This empty array is never returned. The try block either returns the bytes it reads
            // or null from the catch.
            byte[] buffer = new byte[0];
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader bread = new BinaryReader(fileStream);
                bread.BaseStream.Seek(0, SeekOrigin.Begin);
                // The whole file is read in one call, using its length at this moment as the byte
                // count.
                buffer = bread.ReadBytes((int)bread.BaseStream.Length); //将 BinaryReader 的内容复制到buffer中
                return buffer;
            }
            catch
            {
                // Open or read failures return null, and callers treat null as "could not read".
                return null;
            }
            finally
            {
                // The finally block runs after both the return of bytes and the return of null, so
                // the handle is released either way.
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }


        /// <summary>
        /// 远程执行的文件
        /// </summary>
        /// <param name="address">要上传的URL地址</param>
        /// <param name="fileNamePath">文件路径</param>
        /// <param name="progressBar">进度条</param>
        /// <param name="title">提示信息</param>
        /// <returns>返回服务器的响应，失败时返回异常提示</returns>
        public static string Upload_Request(string address, string fileNamePath, ProgressBar progressBar, string title)
        {
            // Only the first line of the server reply ends up here. On any failure in the try
            // block the method returns the fixed error text at the end instead.
            string result = "";
            FileStream fs = new FileStream(fileNamePath, FileMode.Open, FileAccess.Read);
            BinaryReader r = new BinaryReader(fs);

            //时间戳
            string strBoundary = "----------" + DateTime.Now.Ticks.ToString("x");
            // The closing delimiter is written as "--boundary--" followed by CRLF.
            byte[] boundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + strBoundary + "--\r\n");

            //请求头部信息
            StringBuilder sb = new StringBuilder("--");
            sb.Append(strBoundary);
            sb.Append("\r\n");
            sb.Append("Content-Disposition: form-data; name=\"");
            sb.Append("file");
            sb.Append("\"; filename=\"");
            // The filename the server sees is whatever OSEnvironment.GetDirName returns for the
            // path.
            sb.Append(CoreSYS.OSEnvironment.GetDirName(fileNamePath));
            sb.Append("\"");
            sb.Append("\r\n");
            sb.Append("Content-Type: ");
            sb.Append("application/octet-stream");
            sb.Append("\r\n");
            sb.Append("\r\n");
            string strPostHeader = sb.ToString();
            // The part header is UTF-8 encoded. Its byte count, not its character count, goes into
            // the declared length below.
            byte[] postHeaderBytes = Encoding.UTF8.GetBytes(strPostHeader);

            //根据uri创建HttpWebRequest对象
            HttpWebRequest httpReq = (HttpWebRequest)HttpWebRequest.Create(address);
            httpReq.Method = "POST";

            //对发送的数据不使用缓存
            httpReq.AllowWriteStreamBuffering = false;

            //设置获得响应的超时时间（300秒）
            httpReq.Timeout = 300000;
            httpReq.ContentType = "multipart/form-data; boundary=" + strBoundary;
            // Write buffering is off, so ContentLength must equal exactly the bytes written:
            // header, then file, then closing boundary. For example, a 180-byte header, a
            // 10000-byte file and a 40-byte trailer give 10220.
            long length = fs.Length + postHeaderBytes.Length + boundaryBytes.Length;
            long fileLength = fs.Length;
            httpReq.ContentLength = length;
            try
            {
                // The bar runs from 0 to int.MaxValue, and each update scales the byte offset into
                // that range.
                progressBar.Maximum = int.MaxValue;
                progressBar.Minimum = 0;
                progressBar.Value = 0;

                //每次上传4k
                int bufferLength = 4096;
                byte[] buffer = new byte[bufferLength];

                //已上传的字节数
                long offset = 0;
                int size = r.Read(buffer, 0, bufferLength);
                // The first chunk is read before the request stream opens. An empty file therefore
                // writes only the header and trailer.
                Stream postStream = httpReq.GetRequestStream();

                //发送请求头部消息
                postStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);
                while (size > 0)
                {
                    postStream.Write(buffer, 0, size);
                    offset += size;

                    // The division is done in integer math first. For example, with length 1000000
                    // the step is 2147 per byte, so an offset of 500000 gives 1073500000, about
                    // half. Offset counts file bytes only, while length also includes the header
                    // and trailer, so the bar stops just short of full.
                    progressBar.Value = (int)(offset * (Int32.MaxValue / length)); //更新进度条

                    string strPercent = (offset * 100.0 / length).ToString("f2") + "%";
                    // Megabyte figures use 1048576 bytes and the file size alone, while the
                    // percentage uses the full body length.
                    string strSize = (offset / 1048576.0).ToString("f2") + "M/" + (fileLength / 1048576.0).ToString("f2") + "M";
                    progressBar.Text = string.Format("{0}({1}        {2})", title, strPercent, strSize);
                    Application.DoEvents(); //必须加注这句代码，否则进度条将因为循环执行太快而来不及显示信息
                    // When Read returns 0 the loop ends, and the closing boundary is written next.
                    size = r.Read(buffer, 0, bufferLength);
                }

                //添加尾部的时间戳
                postStream.Write(boundaryBytes, 0, boundaryBytes.Length);
                // The request body must be complete and its stream closed before GetResponse is
                // called.
                postStream.Close();
                //获取服务器端的响应
                WebResponse webRespon = httpReq.GetResponse();
                Stream s = webRespon.GetResponseStream();
                StreamReader sr = new StreamReader(s);

                //读取服务器端返回的消息
                result = sr.ReadLine();

                s.Close();
                sr.Close();
                return result;
            }
            catch
            {
            }
            finally
            {
                fs.Close();
                r.Close();
            }
            // This is reached only when the try block threw, because the success path returns
            // inside it.
            return "远程环境异常";
        }

        #region .IIS Http Client 方法.

        /// <summary>
        /// IIS Http Client 上传文件并获取代码
        /// </summary>
        /// <param name="url">服务器地址</param>
        /// <param name="file">上传文件路径和</param>
        /// <returns>服务器返回代码</returns>
        public static string IIS(string url, string file)
        {
            CoreSYS.Http.Client.Common.Helper.HttpRequestClient httpClient;
            byte[] imgdata;
            string returnString;

            httpClient = new CoreSYS.Http.Client.Common.Helper.HttpRequestClient();
            // A plain form field "dir" is sent alongside the file. Its value is whatever
            // OSEnvironment.GetDirName returns for the path.
            httpClient.SetFieldValue("dir", CoreSYS.OSEnvironment.GetDirName(file));

            imgdata = ReadFile(file);
            // As in Post_File, an unreadable file gives "Not Read File" and no upload is
            // attempted.
            if (imgdata == null){ return "Not Read File"; }

            // The file bytes go in field "imgby" under the local file name, typed as
            // application/octet-stream.
            httpClient.SetFieldValue("imgby",Path.GetFileName(file),"application/octet-stream",imgdata);

            // The method returns whatever the helper puts in the out parameter.
            httpClient.Upload(url, out returnString);

            return returnString;
        }




        #endregion








        /// <summary>
        /// 跨平台上传文件（单文件上传） 
        /// </summary>
        /// <remarks>
        /// contenttype="application/octet-stream"---代表直接传的二进制，
        /// contenttype="multipart/form-data"---form表单格式。
        /// </remarks>
        /// <param name="uploadfile">本地文件全路径</param>
        /// <param name="url">远程URL地址</param>
        /// <param name="poststring">需要一起POST的名称/值对集合</param>
        /// <param name="name">上传时使用的文件名，为空则使用本地文件名</param>
        public string UploadFileEx(string uploadfile, string url, NameValueCollection poststring,string name = "")
        {
            // The Uri constructor throws on a malformed address, before any request is built.
            Uri httpUrl = new Uri(url);
               
            //trancontentType 是 multipart/form-data
            String vStrBoundary = "----------" + DateTime.Now.Ticks.ToString("x");

            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(httpUrl);
            httpWebRequest.ContentType = "multipart/form-data; boundary=" + vStrBoundary;
            httpWebRequest.Method = "POST";

            StringBuilder vStrPostData = new StringBuilder();

            // 获取到需要POST的数据
            foreach (string vStrKey in poststring.Keys)
            {
                // Each key becomes its own form-data part. NameValueCollection.Get joins several
                // values stored under one key with commas.
                vStrPostData.Append("--");
                vStrPostData.Append(vStrBoundary);
                vStrPostData.Append("\r\n");
                vStrPostData.Append("Content-Disposition: form-data; name=\"");
                vStrPostData.Append(vStrKey);
                vStrPostData.Append("\"");
                vStrPostData.Append("\r\n");
                vStrPostData.Append("\r\n");
                vStrPostData.Append(poststring.Get(vStrKey));
                vStrPostData.Append("\r\n");
            }

            // 文件头信息
            vStrPostData.Append("--");
            vStrPostData.Append(vStrBoundary);
            vStrPostData.Append("\r\n");
            vStrPostData.Append("Content-Disposition: form-data; name=\"file\"; ");
            vStrPostData.Append("filename=\"");

            ///所带文件的名称
            if (name != "")
            {
                // Any name other than the empty string replaces the local file name in the part
                // header.
                vStrPostData.Append(name);
            }
            else
            {
                vStrPostData.Append(Path.GetFileName(uploadfile));
            }

            vStrPostData.Append("\"");
            vStrPostData.Append("\r\n");
            // Two CRLFs follow this header line, and the file bytes start right after the blank
            // line.
            vStrPostData.Append("Content-Type:application/octet-stream;");
            vStrPostData.Append("\r\n");
            vStrPostData.Append("\r\n");

            // 把得到的字符串转成二进制数据
            byte[] vBytArry = Encoding.UTF8.GetBytes(vStrPostData.ToString());
            // The closing delimiter starts with CRLF, which ends the file part before
            // "--boundary--".
            byte[] vBytBoundary = Encoding.ASCII.GetBytes("\r\n--" + vStrBoundary + "--\r\n");

            FileStream fileStream = new FileStream(uploadfile, FileMode.Open, FileAccess.Read);

            // 需要上传的总长度
            long length = vBytArry.Length + fileStream.Length + vBytBoundary.Length;

            // 开始请求
            httpWebRequest.ContentLength = length;
            // ContentLength must be set before this call, and it must match the form text, file
            // and trailer bytes written below.
            Stream requestStream = httpWebRequest.GetRequestStream();

            // 开始POST数据
            requestStream.Write(vBytArry, 0, vBytArry.Length);

            // The buffer is capped at 4096 bytes but shrinks for smaller files. A zero-byte file
            // gives a zero-length buffer, so the first Read returns 0 and only the trailer
            // follows.
            byte[] buffer = new byte[Math.Min(4096,(int)fileStream.Length)];
            int bytesRead = 0;

            // 开始向WebRequest写入

            while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
            {
                requestStream.Write(buffer, 0, bytesRead);
            }
            
            requestStream.Write(vBytBoundary, 0, vBytBoundary.Length);   

            // 设置等待时间
            httpWebRequest.Timeout = 1000000;
            // The timeout set just above applies to waiting for the response, 1000000 ms here.
            WebResponse responce = httpWebRequest.GetResponse();
            Stream s = responce.GetResponseStream();
            StreamReader sr = new StreamReader(s);

            //获取服务器端的响应
            string getResponset = sr.ReadToEnd();

            // Unlike Upload_Request, the whole reply is read with ReadToEnd before the file,
            // streams and response are closed.
            fileStream.Close();
            requestStream.Close();
            sr.Close();
            s.Close();
            responce.Close();

            return getResponset;
        }









        /// <summary>发送HTTP的请求的值</summary>
        /// <param name="url">链接URL</param>
        /// <param name="bytes">请求的值</param>
        public string PostByte(string url, byte[] bytes)
        {
            HttpResult result;

            item.URL = url;
            item.Method = "POST";
            item.ResultType = ResultType.String;

            item.ContentType = "application/x-www-form-urlencoded";
            // Post_txt and Post_fileANDtxt switch the shared item back to string bodies.
            item.PostDataType = PostDataType.Byte;
            item.PostEncoding = Encoding.Default;
            // The caller's array is assigned to the item and sent as the body on the next GetHtml.
            item.PostdataByte = bytes;

            result = http.GetHtml(item);
            Cooki = result.Cookie;

            return result.Html;
        }







        /// <summary>
        /// Url编码
        /// </summary>
        /// <param name="url">需要编码的字符串</param>
        /// <returns>编码后的字符串，转义的十六进制位为大写</returns>
        public static string Utf8ToUrl(string url)
        {
            // HttpUtility.UrlEncode writes spaces as '+' and escapes in lowercase hex. For
            // example, "a b/é" becomes "a+b%2f%c3%a9", and the replace below turns it into
            // "a+b%2F%C3%A9".
            string s = HttpUtility.UrlEncode(url, Encoding.UTF8);
            // Only the percent escapes' hex digits are upper-cased; the plain text keeps its case.
            return System.Text.RegularExpressions.Regex.Replace(s, "%[0-9a-f]{2}", m => m.Value.ToUpper());
        }


        /// <summary>
        /// Url解码
        /// </summary>
        /// <param name="str">需要解码的字符串</param>
        /// <returns>解码后的字符串</returns>
        public static string UrlToUtf8(string str)
        {
            // The input is decoded as given, so the case of plain-text letters is kept.
            return HttpUtility.UrlDecode(str, Encoding.UTF8);
        }



    }
}
