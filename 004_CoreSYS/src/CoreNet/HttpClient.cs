/*
 * Wraps one shared HttpRequest and HttpTransport so callers can fetch text, images, raw bytes or
 * files, or post form text or a byte body, with one call each. Every Get_ and Post_ method
 * rewrites the URL, method, result type, body and Accept on the same request object, sends it
 * through the transport and usually copies the reply's cookie back, so the next call carries it.
 * Settings left by one call, such as the cookie and a raised timeout, carry into the next. Uploads
 * take other routes: PostFile goes through a separate helper client, and UploadFileEx builds a
 * multipart body by hand over HttpWebRequest.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
namespace CoreNet
{
	public class HttpClient
	{
		/// <summary>
		/// Sends the shared request and returns an HttpResponse whose Html, ResultByte and Cookie
		/// the callers read.
		/// </summary>
		private HttpTransport transport;

		/// <summary>
		/// Holds every setting reused from call to call; each public call overwrites only the
		/// fields it needs.
		/// </summary>
		private HttpRequest request;

		/// <summary>
		/// Counts Get_txt replies in a row that contain a marker string; a reply without the marker
		/// resets it to 0.
		/// </summary>
		private int 开关_增量超时;

		/// <summary>
		/// Defaults are a 100000 ms timeout, a 30000 ms read/write timeout, no redirects, no
		/// keep-alive, UTF-8 both ways and a string result.
		/// </summary>
		public HttpClient()
		{
			this.transport = new HttpTransport();
			this.request = new HttpRequest();
			this.request.ResponseEncoding = Encoding.UTF8;
			this.request.Encoding = Encoding.UTF8;
			this.request.Url = "";
			this.request.Method = Resources2.StringTable.Get(25956);
			this.request.AllowAutoRedirect = false;
			this.request.Cookie = "";
			this.request.Referer = "";
			this.request.PostData = "";
			this.request.Timeout = 100000;
			this.request.ReadWriteTimeout = 30000;
			this.request.UserAgent = Resources2.StringTable.Get(25966);
			this.request.Accept = Resources2.StringTable.Get(26174);
			this.request.KeepAlive = false;
			this.request.ContentType = "";
			this.request.ResultType = ResultType.String;
		}

		public string Cooki
		{
			get
			{
				return this.request.Cookie;
			}
			// Only null is ignored, so a null reply cookie keeps the earlier one while an empty
			// string clears it.
			set
			{
				bool flag = value != null;
				if (flag)
				{
					this.request.Cookie = value;
				}
			}
		}

		public int TimeOut
		{
			get
			{
				return this.request.Timeout;
			}
			// Values of 500 or less are dropped silently, which stops the timeout from being set
			// near zero.
			set
			{
				bool flag = value > 500;
				if (flag)
				{
					bool flag2 = value != this.request.Timeout;
					if (flag2)
					{
						this.request.Timeout = value;
					}
				}
			}
		}

		/// <summary>
		/// Once three or more marker replies have come in a row, each further one adds 500 ms while
		/// the timeout is below 10000. The check comes before the add, so 9800 becomes 10300. The
		/// default of 100000 is already above the limit, so this only acts after the timeout has
		/// been lowered.
		/// </summary>
		private void 为Cookie_Null与超时增加超时()
		{
			bool flag = this.开关_增量超时 >= 3;
			if (flag)
			{
				bool flag2 = this.TimeOut < 10000;
				if (flag2)
				{
					this.TimeOut += 500;
				}
			}
		}

		/// <summary>
		/// SetCookie false leaves the stored cookie alone, for calls whose reply cookie should not
		/// replace the session.
		/// </summary>
		public string Get_txt(string url, bool SetCookie = true)
		{
			this.request.Url = url;
			this.request.Method = Resources2.StringTable.Get(25956);
			this.request.ResultType = ResultType.String;
			this.request.PostData = "";
			this.request.Accept = Resources2.StringTable.Get(26196);
			HttpResponse response = this.transport.Send(this.request);
			if (SetCookie)
			{
				this.Cooki = response.Cookie;
			}
			// With the counter at 2, a third marker reply in a row makes it 3 and gives the first
			// timeout bump.
			bool flag = response.Html.IndexOf(Resources2.StringTable.Get(26266)) != -1;
			if (flag)
			{
				this.开关_增量超时++;
				this.为Cookie_Null与超时增加超时();
			}
			else
			{
				this.开关_增量超时 = 0;
			}
			return response.Html;
		}

		/// <summary>
		/// Returns null when the bytes cannot be decoded as an image, or when the image is not a
		/// Bitmap, since both throw inside the try.
		/// </summary>
		public Bitmap Get_img(string url)
		{
			this.request.Url = url;
			this.request.Method = Resources2.StringTable.Get(25956);
			this.request.ResultType = ResultType.Byte;
			this.request.PostData = "";
			this.request.Accept = Resources2.StringTable.Get(26196);
			HttpResponse response = this.transport.Send(this.request);
			this.Cooki = response.Cookie;
			MemoryStream memoryStream = new MemoryStream(response.ResultByte);
			Bitmap result;
			try
			{
				result = (Bitmap)Image.FromStream(memoryStream, true);
			}
			catch (Exception)
			{
				result = null;
			}
			return result;
		}

		public byte[] Get_Byte(string url)
		{
			this.request.Url = url;
			this.request.Method = Resources2.StringTable.Get(25956);
			this.request.ResultType = ResultType.Byte;
			this.request.PostData = "";
			this.request.Accept = Resources2.StringTable.Get(26196);
			HttpResponse response = this.transport.Send(this.request);
			this.Cooki = response.Cookie;
			return response.ResultByte;
		}

		/// <summary>
		/// Creates the target folder first; any failure, from the folder, the request or the write,
		/// gives false. FileMode.Create overwrites an existing file.
		/// </summary>
		public bool Get_File(string url, string savePath)
		{
			bool result;
			try
			{
				CoreSYS.OSEnvironment.CreateDirectory(CoreSYS.OSEnvironment.GetDir(savePath));
				this.request.Url = url;
				this.request.Method = Resources2.StringTable.Get(25956);
				this.request.ResultType = ResultType.Byte;
				this.request.PostData = "";
				this.request.Accept = Resources2.StringTable.Get(26196);
				HttpResponse response = this.transport.Send(this.request);
				this.Cooki = response.Cookie;
				using (Stream stream = new FileStream(savePath, FileMode.Create, FileAccess.Write, FileShare.Read))
				{
					stream.Write(response.ResultByte, 0, response.ResultByte.Length);
					stream.Close();
				}
				result = true;
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// A single argument is sent as the raw body. Otherwise arguments are read as name/value
		/// pairs, each formatted with a table format string. An odd last argument is skipped, since
		/// the loop needs i + 1 &lt; Length: with five arguments, pairs (0,1) and (2,3) are sent
		/// and index 4 is dropped. No arguments gives an empty body.
		/// </summary>
		public string Post_txt(string url, params string[] dat)
		{
			this.request.Url = url;
			this.request.Method = Resources2.StringTable.Get(26274);
			this.request.ResultType = ResultType.String;
			this.request.PostData = "";
			this.request.Accept = Resources2.StringTable.Get(26196);
			bool flag = dat.Length == 1;
			if (flag)
			{
				this.request.PostData = dat[0];
			}
			else
			{
				for (int i = 0; i + 1 < dat.Length; i += 2)
				{
					this.request.PostData = this.request.PostData + string.Format(Resources2.StringTable.Get(26286), dat[i], dat[i + 1]);
				}
				bool flag2 = this.request.PostData.Length > 0;
				if (flag2)
				{
					// Cuts the last character off the joined pairs; this is skipped when the body
					// is empty.
					this.request.PostData = this.request.PostData.Substring(0, this.request.PostData.Length - 1);
				}
			}
			HttpResponse response = this.transport.Send(this.request);
			this.Cooki = response.Cookie;
			return response.Html;
		}

		/// <summary>
		/// The body is built exactly as in Post_txt.
		/// </summary>
		public string Post_fileANDtxt(string url, string file, params string[] dat)
		{
			this.request.Url = url;
			this.request.Method = Resources2.StringTable.Get(26274);
			this.request.ResultType = ResultType.String;
			this.request.PostData = "";
			this.request.Accept = Resources2.StringTable.Get(26196);
			bool flag = dat.Length == 1;
			if (flag)
			{
				this.request.PostData = dat[0];
			}
			else
			{
				for (int i = 0; i + 1 < dat.Length; i += 2)
				{
					this.request.PostData = this.request.PostData + string.Format(Resources2.StringTable.Get(26286), dat[i], dat[i + 1]);
				}
				bool flag2 = this.request.PostData.Length > 0;
				if (flag2)
				{
					this.request.PostData = this.request.PostData.Substring(0, this.request.PostData.Length - 1);
				}
			}
			HttpResponse response = this.transport.Send(this.request);
			this.Cooki = response.Cookie;
			return response.Html;
		}

		/// <summary>
		/// Sends a field with the file's directory name and a file field holding its bytes. When
		/// the file cannot be read, a fixed table string is returned and nothing is sent.
		/// </summary>
		public string PostFile(string url, string file)
		{
			CoreSYS.Http.Client.Common.Helper.HttpRequestClient httpRequestClient = new CoreSYS.Http.Client.Common.Helper.HttpRequestClient();
			string text = null;
			httpRequestClient.SetFieldValue(Resources2.StringTable.Get(26306), CoreSYS.OSEnvironment.GetDirName(file));
			byte[] array = this.ReadFileBytes(file);
			bool flag = array != null;
			if (flag)
			{
				httpRequestClient.SetFieldValue(Resources2.StringTable.Get(26316), Path.GetFileName(file), Resources2.StringTable.Get(26340), array);
				httpRequestClient.Upload(url, out text);
				return text;
			}
			return Resources2.StringTable.Get(26392);
		}

		/// <summary>
		/// Returns null on any open or read error; the finally closes the stream on both paths.
		/// </summary>
		private byte[] ReadFileBytes(string path)
		{
			Stream stream = null;
			byte[] result2;
			try
			{
				stream = new FileStream(path, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReader = new BinaryReader(stream);
				binaryReader.BaseStream.Seek(0L, SeekOrigin.Begin);
				result2 = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);
			}
			catch
			{
				result2 = null;
			}
			finally
			{
				bool flag = stream != null;
				if (flag)
				{
					stream.Close();
				}
			}
			return result2;
		}

		/// <summary>
		/// The boundary is a table prefix plus the current tick count, so each call gets a fresh
		/// one. Each key of poststring becomes its own part, then a file part headed with name, or
		/// with the file's own name when name is empty.
		/// </summary>
		public string UploadFileEx(string uploadfile, string url, NameValueCollection poststring, string name = "")
		{
			Uri uri = new Uri(url);
			string text = Resources2.StringTable.Get(26406) + DateTime.Now.Ticks.ToString(Resources2.StringTable.Get(26430));
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);
			httpWebRequest.ContentType = Resources2.StringTable.Get(26436) + text;
			httpWebRequest.Method = Resources2.StringTable.Get(26500);
			StringBuilder stringBuilder = new StringBuilder();
			foreach (string text2 in poststring.Keys)
			{
				stringBuilder.Append(Resources2.StringTable.Get(26512));
				stringBuilder.Append(text);
				stringBuilder.Append(Resources2.StringTable.Get(26520));
				stringBuilder.Append(Resources2.StringTable.Get(26528));
				stringBuilder.Append(text2);
				stringBuilder.Append(Resources2.StringTable.Get(26608));
				stringBuilder.Append(Resources2.StringTable.Get(26520));
				stringBuilder.Append(Resources2.StringTable.Get(26520));
				stringBuilder.Append(poststring.Get(text2));
				stringBuilder.Append(Resources2.StringTable.Get(26520));
			}
			stringBuilder.Append(Resources2.StringTable.Get(26512));
			stringBuilder.Append(text);
			stringBuilder.Append(Resources2.StringTable.Get(26520));
			stringBuilder.Append(Resources2.StringTable.Get(26614));
			stringBuilder.Append(Resources2.StringTable.Get(26714));
			bool flag = name != "";
			if (flag)
			{
				stringBuilder.Append(name);
			}
			else
			{
				stringBuilder.Append(Path.GetFileName(uploadfile));
			}
			stringBuilder.Append(Resources2.StringTable.Get(26608));
			stringBuilder.Append(Resources2.StringTable.Get(26520));
			stringBuilder.Append(Resources2.StringTable.Get(26738));
			stringBuilder.Append(Resources2.StringTable.Get(26520));
			stringBuilder.Append(Resources2.StringTable.Get(26520));
			string text3 = stringBuilder.ToString();
			byte[] bytes = Encoding.UTF8.GetBytes(text3);
			byte[] bytes2 = Encoding.ASCII.GetBytes(Resources2.StringTable.Get(26808) + text + Resources2.StringTable.Get(26520));
			FileStream fileStream = new FileStream(uploadfile, FileMode.Open, FileAccess.Read);
			// ContentLength is fixed before any write, so the bytes sent must match it. For
			// example, a 300-byte header, a 10000-byte file and a 40-byte trailer give 10340.
			long num = (long)bytes.Length + fileStream.Length + (long)bytes2.Length;
			httpWebRequest.ContentLength = num;
			Stream stream = httpWebRequest.GetRequestStream();
			stream.Write(bytes, 0, bytes.Length);
			// For an empty file the buffer has length 0, the first Read returns 0 and the loop
			// ends at once.
			byte[] array = new byte[Math.Min(4096, (int)fileStream.Length)];
			int count;
			while ((count = fileStream.Read(array, 0, array.Length)) != 0)
			{
				stream.Write(array, 0, count);
			}
			stream.Write(bytes2, 0, bytes2.Length);
			// Set after the body is written, so it governs the wait in GetResponse.
			httpWebRequest.Timeout = 1000000;
			WebResponse httpWebResponse = httpWebRequest.GetResponse();
			Stream responseStream = httpWebResponse.GetResponseStream();
			StreamReader streamReader = new StreamReader(responseStream);
			string result = streamReader.ReadToEnd();
			fileStream.Close();
			stream.Close();
			streamReader.Close();
			responseStream.Close();
			httpWebResponse.Close();
			return result;
		}

		/// <summary>
		/// Sets the encoding and body type to byte on the shared request for this call only. Both
		/// are put back to their previous values once the reply arrives.
		/// </summary>
		public string PostByte(string url, byte[] bytes)
		{
			// Saved so the shared request goes back to text posting for later calls.
			var oldPostDataType = this.request.PostDataType;
			Encoding oldEncoding = this.request.Encoding;
			this.request.Url = url;
			this.request.Method = Resources2.StringTable.Get(26274);
			this.request.ResultType = ResultType.String;
			this.request.PostDataType = PostDataType.Byte;
			this.request.Encoding = Encoding.Default;
			this.request.Accept = Resources2.StringTable.Get(26196);
			this.request.PostDataByte = bytes;
			HttpResponse response = this.transport.Send(this.request);
			this.request.PostDataType = oldPostDataType;
			this.request.Encoding = oldEncoding;
			this.Cooki = response.Cookie;
			return response.Html;
		}

		public static string Utf8ToUrl(string url)
		{
			// Upper-casing covers the whole result, both hex escapes and plain letters: "a b"
			// gives "A+B".
			return System.Web.HttpUtility.UrlEncode(url, Encoding.UTF8).ToUpper();
		}

		public static string UrlToUtf8(string str)
		{
			// The input is decoded as given; percent escapes are read in either case.
			return System.Web.HttpUtility.UrlDecode(str, Encoding.UTF8);
		}
	}
}
