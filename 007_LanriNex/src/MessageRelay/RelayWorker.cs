using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using CoreSYS;

using System.IO;



using CoreNet;

namespace MessageRelay
{
	internal partial class RelayWorker
	{
		#region Private


		private Control invokeTarget;
		private ThreadOp timerThread;
		private bool sendEnabled;
		private string baseUrl;

		public string GetBaseUrl()
		{
			return baseUrl;
		}
		HttpClient httpClient;
		private List<QueuedMessage> messages;

		/// <summary>
		/// An empty url makes the worker use the address from the string table.
		/// </summary>
		public RelayWorker(bool reserved, Control owner, string url = "")
		{
			baseUrl = "";
			httpClient = new HttpClient();
			messages = new List<QueuedMessage>();

			if (url == "")
			{
				url = Codec.PayloadCodec.DecodeAndDecompress(Resources2.StringTable.GetString2(42));
			}
			baseUrl = url;

			sendEnabled = true;
			invokeTarget = owner;
			// Every 33 ms, sleeping 1 ms between checks of the clock (a sleep of 0 kept a core busy).
			timerThread = new CoreSYS.ThreadOp(Resources2.StringTable.GetString2(126), TimerTick, 33, 1, System.Threading.ThreadPriority.Normal);

			timerThread.Start();
		}

		bool TimerTick(string unused)
		{
			if ((messages).Count == 0)
			{
				return false;
			}

			for (int index = 0; index < messages.Count; index++)
			{
				// Enqueue adds under the lock from another thread: an item is read under it too, so a slot
				// that Add has counted but not yet filled is never read as null.
				QueuedMessage message;
				lock (messages) message = messages[index];
				if (message.IsSent)
				{
					continue;
				}

				string compressed = Codec.PayloadCodec.CompressAndEncode(message.Payload);
				// While sending is disabled, messages stay unsent and are tried again on the next
				// tick.
				if (!sendEnabled)
				{
					continue;
				}

				string endpoint = Codec.PayloadCodec.DecodeAndDecompress(Resources2.StringTable.GetString2(148));
				string reply = httpClient.Post_txt(baseUrl + endpoint, new string[] { compressed });

				string response;
				try
				{
					// A reply that does not decompress is passed to the callback as it arrived.
					response = Codec.PayloadCodec.DecodeAndDecompress(reply);
				}
				catch (Exception)
				{
					response = reply;
				}
				// The message is marked sent before its callback runs, so the removal pass below
				// drops it whatever the callback does.
				message.IsSent = true;

				// Invoke blocks this worker until the callback has run on the owner's UI thread,
				// so a slow callback delays the rest of the queue.
				invokeTarget.Invoke(new ResponseCallback(message.Callback), new object[] { response });
			}

			var syncRoot = messages;

			Monitor.Enter(syncRoot);
			try
			{
				for (int index = 0; index < messages.Count; index++)
				{
					if (messages[index].IsSent)
					{
						messages.RemoveAt(index);
						// Stepping back after RemoveAt keeps the shifted item from being skipped:
						// removing index 2 moves item 3 into index 2.
						index--;
					}
				}
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}

			return false;
		}

		/// <summary>
		/// Locks the same list that the removal pass in TimerTick locks.
		/// </summary>
		public void Enqueue(string payload, ResponseCallback callback)
		{
			List<QueuedMessage> syncRoot = messages;

			Monitor.Enter(syncRoot);

			try
			{
				messages.Add(new QueuedMessage(payload, callback));
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}

		#endregion

		public delegate void ResponseCallback(string reply);

		public partial class QueuedMessage
		{
			public QueuedMessage(string payload, ResponseCallback callback)
			{
				Payload = payload;
				Callback = callback;
			}
			public string Payload;
			public ResponseCallback Callback;
			public bool IsSent;
		}
	}
}
