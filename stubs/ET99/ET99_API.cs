// Stand-in for the ET99 hardware key SDK (ET99Tools.ET99_API, a wrapper of the key maker's native
// library): no key can be plugged in here, so every call answers with a non-zero code ("no key"),
// as the SDK does when no token is present. CalbeVio.UserReg then falls back to the licence file.
using System;

namespace ET99Tools
{
    public static class ET99_API
    {
        /// <summary>未找到加密锁</summary>
        public const uint ET_E_NO_TOKEN = 0xF0000001;

        public static uint et_OpenToken(ref IntPtr hHandle, byte[] pid, int index) { hHandle = IntPtr.Zero; return ET_E_NO_TOKEN; }
        public static uint et_CloseToken(IntPtr hHandle) { return ET_E_NO_TOKEN; }
        public static uint et_Verify(IntPtr hHandle, int flags, byte[] pin) { return ET_E_NO_TOKEN; }
        public static uint et_Read(IntPtr hHandle, ushort offset, int len, byte[] data) { return ET_E_NO_TOKEN; }
        public static uint et_GetSN(IntPtr hHandle, byte[] sn) { return ET_E_NO_TOKEN; }
    }
}
