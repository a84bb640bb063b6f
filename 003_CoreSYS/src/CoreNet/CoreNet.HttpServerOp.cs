/*
 * Serves HTTP with HttpListener. Run registers prefixes for loopback and, when asked, every IPv4
 * address of the host, starts the listener and, if none is running, a background thread that loops
 * on GetContext. That loop keeps going while isRun, which only the constructor sets true. Each
 * request gets status 200 and, when RequestEvent has subscribers, is handed to them and then
 * closed. SenText, SenDat and SenFile write a string, raw bytes or a file's bytes into a response
 * from inside such a handler.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Ookii.Dialogs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
namespace CoreNet
{
	public partial class HttpServerOp
	{
		public HttpListener httpListener;
		private Thread httpThread;
		private bool isRun;
		/// <summary>
		/// Backing delegate for RequestEvent, read by the listener thread for each request.
		/// </summary>
		private Request ap;

		public event Request RequestEvent
		{
			add
			{
				// Lock-free combine: if another thread changed ap between the read and the swap,
				// CompareExchange returns the newer value and the loop retries with it.
				Request request = ap;
				Request request2;
				do
				{
					request2 = request;
					Request request3 = (Request)Delegate.Combine(request2, value);
					request = Interlocked.CompareExchange(ref ap, request3, request2);
				}
				while (request != request2);
			}
			remove
			{
				Request request = ap;
				Request request2;
				do
				{
					request2 = request;
					Request request3 = (Request)Delegate.Remove(request2, value);
					request = Interlocked.CompareExchange(ref ap, request3, request2);
				}
				while (request != request2);
			}
		}

		public bool Run(int Port = 80, bool isPublic = true)
		{
			bool result;
			try
			{
				httpListener = new HttpListener();
				httpListener.AuthenticationSchemes = AuthenticationSchemes.Anonymous;
				List<string> list = GetIP(Port, isPublic, "http://");
				foreach (string current in list)
				{
					httpListener.Prefixes.Add(current);
				}
				httpListener.Start();
				// A thread that left its loop after Stop has cleared this field, so a later Run
				// starts a fresh one.
				if (httpThread == null)
				{
					httpThread = new Thread(new ThreadStart(HttpThread));
					httpThread.IsBackground = true;
					httpThread.Start();
				}
				result = true;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		public bool End()
		{
			bool result;
			try
			{
				// Clearing isRun ends the loop, and Abort makes a waiting GetContext throw so the
				// thread exits.
				isRun = false;
				httpThread = null;
				httpListener.Abort();
				result = true;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		public bool Stop()
		{
			bool result;
			try
			{
				// Stop keeps isRun set; the pending GetContext throws and the thread exits,
				// leaving Run able to restart.
				httpListener.Stop();
				result = true;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		private void HttpThread()
		{
			HttpListenerContext httpListenerContext;
			while (isRun)
			{
				try
				{
					httpListenerContext = httpListener.GetContext();
				}
				catch (Exception ex)
				{
					// The listener was stopped or closed; the thread ends so a later Run starts a new one.
					ProjectData.SetProjectError(ex);
					ProjectData.ClearProjectError();
					// Clears the field only if it still refers to this thread, so a thread started
					// meanwhile by Run is not forgotten.
					Interlocked.CompareExchange(ref httpThread, null, Thread.CurrentThread);
					break;
				}
				// Set before the handlers run, so a handler can still change it.
				httpListenerContext.Response.StatusCode = 200;
				if (ap != null)
				{
					try
					{
						ap(httpListenerContext.Request, httpListenerContext.Response, httpListenerContext.User);
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					try
					{
						httpListenerContext.Response.Close();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
				}
			}
		}

		public void SenText(string text, HttpListenerResponse Sdat)
		{
			// Disposing the writer flushes the text and closes the response's output stream, so
			// write everything in one call.
			using (StreamWriter streamWriter = new StreamWriter(Sdat.OutputStream))
			{
				try
				{
					streamWriter.Write(text);
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					ProjectData.ClearProjectError();
				}
			}
		}

		public void SenDat(byte[] bytes, HttpListenerResponse Sdat)
		{
			try
			{
				Sdat.OutputStream.Write(bytes, 0, bytes.Length);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		public void SenFile(string file, HttpListenerResponse Sdat)
		{
			FileStream fileStream = null;
			// A missing path writes nothing and throws nothing.
			if (System.IO.File.Exists(file))
			{
				fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
				try
				{
					using (BinaryReader binaryReader = new BinaryReader(fileStream))
					{
						// Reads the whole file into memory; the length is cast to int.
						byte[] bytes = binaryReader.ReadBytes((int)fileStream.Length);
						SenDat(bytes, Sdat);
					}
				}
				finally
				{
					if (fileStream != null)
					{
						((IDisposable)fileStream).Dispose();
					}
				}
			}
		}

		public static List<string> GetIP(int Port, bool isPublic, string xy = "http://")
		{
			string text = "";
			if (Port != 80)
			{
				text = string.Format(":{0}", Port);
			}
			List<string> list = new List<string>();
			list.Add(string.Format("{2}{0}{1}/", "127.0.0.1", text, xy));
			list.Add(string.Format("{2}{0}{1}/", "localhost", text, xy));
			if (isPublic)
			{
				IPHostEntry hostEntry = Dns.GetHostEntry(Dns.GetHostName());
				foreach (IPAddress item in hostEntry.AddressList)
				{
					// Addresses whose text contains ':' are IPv6 and are skipped.
					if (item.ToString().IndexOf(':') == -1)
					{
						list.Add(string.Format("{2}{0}{1}/", item, text, xy));
					}
				}
			}
			return list;
		}

		public static List<string> GetIPPublic(int Port, bool isPublic, string xy = "http://")
		{
			string text = "";
			if (Port != 80)
			{
				text = string.Format(":{0}", Port);
			}
			List<string> list = new List<string>();
			// With isPublic false this returns an empty list.
			if (isPublic)
			{
				IPHostEntry hostEntry = Dns.GetHostEntry(Dns.GetHostName());
				foreach (IPAddress item in hostEntry.AddressList)
				{
					if (item.ToString().IndexOf(':') == -1)
					{
						list.Add(string.Format("{2}{0}{1}/", item, text, xy));
					}
				}
			}
			return list;
		}

		public HttpServerOp()
		{
			isRun = true;
		}
	}
}
