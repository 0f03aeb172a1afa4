/*
 * Sends text to the Windows debug output through kernel32 OutputDebugString, where an attached
 * debugger or debug-output viewer can read it.
 */
using System.Runtime.InteropServices;

namespace Common
{
    /// <summary>
    /// 버퍼에서 출력형태로 받아주기 위해 사용
    /// </summary>
    public static class Log
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern void OutputDebugString(string message);

        public static void DebugString(string str)
        {
            OutputDebugString(str);
        }
    }
}
