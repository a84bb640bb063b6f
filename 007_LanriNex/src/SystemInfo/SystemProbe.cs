/*
 * Gathers host facts: IPv4 addresses, primary screen size, OS product details read from the
 * registry and WMI, NetBIOS adapter hardware addresses, and hashes of the machine and run path.
 * Most results are computed on first request and then cached in static fields for the process
 * lifetime. MachineKey builds on GetMacAddress, HostName and RegistryInfo, so its value depends on
 * what those return at first call. Display text comes from format strings in
 * Resources2.StringTable, so the exact output shape lives in that table.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Management;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;
using BaseLib;
using Microsoft.Win32;

namespace SystemInfo {
	internal static class SystemProbe {
		public static Product ProductInfo;

		/// <summary>
		/// Cached values; null means not yet computed, and a cached result is returned unchanged on
		/// every later call.
		/// </summary>
		private static string registryInfo = null;
		private static string ipAddressText = null;
		/// <summary>
		/// Unlike the other caches, this one uses the empty string as its "not yet computed"
		/// marker.
		/// </summary>
		private static string machineKey = "";
		private static string runPathHash = null;




		// 获取IP列表
		public static string GetIpAddressText() {
			if(ipAddressText == null) {
				// Renders the address list into one string using a separator from the string
				// table; it is computed once, so addresses that change later are not reflected.
				ipAddressText = ListCounter.ListToText<string>(GetIpv4Addresses(), Resources2.StringTable.GetString2(6712), "", new int[0]);
			}

			return ipAddressText;
		}

		// 获得IP列表
		public static List<string> GetIpv4Addresses() {
			List<string> r = new List<string>();
			IPAddress[] ips = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
			int ii;
			for(ii = 0; ii < ips.Length; ii++) {
				IPAddress ip = ips[ii];
				if(ip.ToString().IndexOf(':') == -1) {
					r.Add(string.Format(Resources2.StringTable.GetString2(18744), ip));
				}
			}

			return r;
		}


		// 分辨率
		public static string ScreenResolution() {
			// Only the primary screen's bounds are used; other monitors are ignored.
			Rectangle r = Screen.PrimaryScreen.Bounds;
			return string.Format(Resources2.StringTable.GetString2(32110), r.Width, r.Height);
		}




		// 获取操作系统
		public static string RegistryInfo() {
			if(registryInfo == null) {
				registryInfo = ReadRegistryInfo();
			}

			return registryInfo;
		}

		// 获取操作系统版本
		private static string ReadRegistryInfo() {
			// Reads two values from one HKLM subkey; the OS version text and GetBuildNumber are
			// added to them in the formatted result.
			RegistryKey key = Registry.LocalMachine.OpenSubKey(Resources2.StringTable.GetString2(2050));
			string ProductName = key.GetValue(Resources2.StringTable.GetString2(2142)).ToString();
			string SystemRoot = key.GetValue(Resources2.StringTable.GetString2(2168)).ToString();
			key.Close();

			return string.Format(Resources2.StringTable.GetString2(32136), ProductName, GetBuildNumber(), SystemRoot, Environment.OSVersion);
		}




		public static int GetBuildNumber() {
			try {
				string strCores;

				strCores = string.Empty;
				ConnectionOptions options = new ConnectionOptions();
				ManagementScope scope = new ManagementScope(Resources2.StringTable.GetString2(1912), options);
				ObjectQuery query = new ObjectQuery(Resources2.StringTable.GetString2(1938));
				// When the query returns several objects, the value from the last one wins.
				foreach(ManagementObject mo in new ManagementObjectSearcher(scope, query).Get()) {
					strCores = mo[Resources2.StringTable.GetString2(2022)].ToString();
				}

				// With no results strCores stays empty, int.Parse throws, and the catch returns
				// 32.
				return int.Parse(strCores);
			} catch(Exception e) {
				Console.WriteLine(e.ToString());
				return 32;
			}
		}


		public static string MachineKey() {
			// The key is an MD5 of the MAC list, host name and OS text, e.g. MAC
			// "00-11-22-33-44-55" + host "PC1" + OS text, hashed once and then reused.
			if(machineKey == "") {
				string t1 = GetMacAddress() + HostName() + RegistryInfo();
				// Only when the whole concatenation is blank is the logged-in user's name used in
				// place of the MAC text.
				if(t1.Trim() == "") {
					t1 = LoginSettings.LoginState.Current.user + HostName() + RegistryInfo();
				}

				t1 = MD5Op.MD5Encoding(t1);
				machineKey = t1;
			}

			return machineKey;
		}

		public static string RunPathHash() {
			// Hashes the running file's path, not its contents, so moving the executable changes
			// this value.
			if(runPathHash == null) {
				runPathHash = md5.md5_hash(OSEnvironment.RunPath_File());
			}

			return runPathHash;
		}

		// 获取主机名
		public static string HostName() {
			return Dns.GetHostName();
		}







		public static string GetFirstInstanceProperty() {
			try {
				ManagementClass mc = new ManagementClass(Resources2.StringTable.GetString2(31466));
				ManagementObjectCollection moc = mc.GetInstances();
				string result = null;
				// Returns the property of the first instance only; with no instances the result is
				// null, and any exception yields "" instead.
				foreach(ManagementObject mo in moc) {
					result = mo.Properties[Resources2.StringTable.GetString2(31520)].Value.ToString();
					break;
				}

				return result;
			} catch {
				return "";
			}
		}




		public static string GetFirstQueryValue() {
			try {
				ManagementObjectSearcher elementsQuery = new ManagementObjectSearcher(Resources2.StringTable.GetString2(32212));
				string result = null;
				// Same pattern as above: the first result is trimmed, none gives null, and a
				// failure gives "".
				foreach(ManagementObject mo in elementsQuery.Get()) {
					result = mo[Resources2.StringTable.GetString2(31718)].ToString().Trim();
					break;
				}

				return result;
			} catch {
				return "";
			}
		}



		// 获取网卡MAC地址
		public static string GetMacAddress() {
			string mac_dress = "";

			try {
				LanaEnumeration lenum;
				int cb;
				AdapterStatusBuffer adapter;
				NetbiosControlBlock ncb;

				// One control block is reused for every call, so fields set by one command carry
				// over into the next.
				ncb = new NetbiosControlBlock();
				ncb.Command = 0x37;

				// The first call fills a LanaEnumeration in unmanaged memory; the buffer is copied
				// out and freed before the return code is checked.
				cb = Marshal.SizeOf(typeof(LanaEnumeration));
				IntPtr pLenum = Marshal.AllocHGlobal(cb);
				ncb.BufferLength = (ushort)cb;
				ncb.BufferPointer = pLenum;
				char enumResult = NetbiosInterop.Netbios(ref ncb);
				lenum = (LanaEnumeration)Marshal.PtrToStructure(pLenum, typeof(LanaEnumeration));
				Marshal.FreeHGlobal(pLenum);
				if(enumResult != (char)0) {
					return "";
				}

				int i = 0;
				// Each listed adapter number gets a command followed by a status query; a failure
				// of the first command aborts the whole method with "".
				for(; i < lenum.Length; i++) {
					ncb.Command = 0x32;
					ncb.LanaNumber = lenum.Lana[i];
					if(NetbiosInterop.Netbios(ref ncb) != (char)0) {
						return "";
					}

					ncb.Command = 0x33;
					ncb.LanaNumber = lenum.Lana[i];
					ncb.CallName = new byte[16];
					ncb.CallName[0] = (byte)42;
					// Room for the AdapterStatus header plus 30 NameBuffer entries, matching
					// AdapterStatusBuffer, although only the header is copied back.
					cb = Marshal.SizeOf(typeof(AdapterStatus)) + Marshal.SizeOf(typeof(NameBuffer)) * 30;
					ncb.BufferPointer = Marshal.AllocHGlobal(cb);
					ncb.BufferLength = (ushort)cb;
					char statusResult = NetbiosInterop.Netbios(ref ncb);

					adapter.Status = (AdapterStatus)Marshal.PtrToStructure(ncb.BufferPointer, typeof(AdapterStatus));

					Marshal.FreeHGlobal(ncb.BufferPointer);

					// A failed status query skips just that adapter, and the loop moves on to the
					// next one.
					if(statusResult != (char)0) {
						continue;
					}

					// The separator is added for every index above 0, so it also follows an empty
					// result left by a skipped first adapter.
					if(i > 0) {
						mac_dress = mac_dress + Resources2.StringTable.GetString2(4508) + string.Format(Resources2.StringTable.GetString2(32282),
						adapter.Status.PermanentAddress[0], adapter.Status.PermanentAddress[1], adapter.Status.PermanentAddress[2],
						adapter.Status.PermanentAddress[3], adapter.Status.PermanentAddress[4], adapter.Status.PermanentAddress[5]);
					} else {
						mac_dress = string.Format(Resources2.StringTable.GetString2(32282),
						adapter.Status.PermanentAddress[0], adapter.Status.PermanentAddress[1], adapter.Status.PermanentAddress[2],
						adapter.Status.PermanentAddress[3], adapter.Status.PermanentAddress[4], adapter.Status.PermanentAddress[5]);
					}
				}
			} catch { }

			// Every space in the built text becomes '0'; an exception leaves whatever was built so
			// far.
			return mac_dress.Replace(' ', '0');
		}

		/// <summary>
		/// The entry point returns its status as a char; zero means success in every check above.
		/// </summary>
		public class NetbiosInterop {
			[DllImport("NETAPI32.DLL")]
			public static extern char Netbios(ref NetbiosControlBlock p0);

			public NetbiosInterop() {
			}
		}

		/// <summary>
		/// Fields are laid out sequentially to match the native block passed by reference; the
		/// fixed array sizes must stay as declared for marshaling.
		/// </summary>
		public struct NetbiosControlBlock {
			public byte Command;
			public byte ReturnCode;
			public byte Lsn;
			public byte Num;
			public IntPtr BufferPointer;
			public ushort BufferLength;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public byte[] CallName;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public byte[] ServerName;
			public byte RtoSeconds;
			public byte StoSeconds;
			public IntPtr PostRoutine;
			public byte LanaNumber;
			public byte CommandComplete;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
			public byte[] Reserved;
			public IntPtr Session;
		}

		public struct AdapterStatus {
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
			public byte[] PermanentAddress;//48位硬件地址
			public byte JumperSettings;
			public byte TestResultCode;
			public byte VersionMajor;
			public byte VersionMinor;
			public ushort ReportPeriod;
			public ushort CrcErrorCount;
			public ushort AlignmentErrorCount;
			public ushort OverrunCount;
			public ushort CollisionCount;
			public uint TransmitSuccessCount;
			public uint ReceiveSuccessCount;
			public ushort TransmitDeferredCount;
			public ushort ReceiveOverrunCount;
			public ushort ReceiveBufferErrors;
			public ushort TransmitBufferErrors;
			public uint TotalTransmitCount;
			public ushort TransmitTimeouts;
			public ushort ReceiveTimeouts;
			public ushort ReceiveBusyCount;
			public ushort TransmitAbortCount;
			public ushort PendingSessionCount;
			public ushort MaxSessionCount;
			public ushort OpenSessionCount;
			public ushort OpenCommandCount;
			public ushort MaxCommandCount;
			public ushort SessionBufferCount;
		}

		public struct NameBuffer {
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public byte[] Name;
			public byte NameNumber;
			public byte NameFlags;
		}

		/// <summary>
		/// Length gives how many leading entries of Lana are valid.
		/// </summary>
		public struct LanaEnumeration {
			public byte Length;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 254)]
			public byte[] Lana;
		}

		/// <summary>
		/// This struct is used only as a local holder for the copied Status and is never marshaled
		/// itself.
		/// </summary>
		[StructLayout(LayoutKind.Auto)]
		public struct AdapterStatusBuffer {
			public AdapterStatus Status;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
			public NameBuffer[] Names;
		}
	}
}
