 /*
  * Managed declarations for Windows logon, impersonation, token handle and network account calls;
  * the enums supply the integer logonType and logonProvider values LogonUser expects. A typical
  * sequence is LogonUser for a token, ImpersonateLoggedOnUser with it, RevertToSelf when done,
  * then CloseHandle on the token.
  */
 using System;
using System.Runtime.InteropServices;

namespace Welneria.Fennodex.Security
{
    public enum Win32LogonType
    {
        /// <summary>
        /// Values are the Windows LOGON32_LOGON_* numbers and are passed to LogonUser as plain int.
        /// </summary>
        Interactive = 2,
        Network = 3,
        Batch = 4,
        Service = 5,
        Unlock = 7,
        NetworkClearText = 8,
        NewCredentials = 9
    }

    public enum Win32LogonProvider
    {
        Default = 0,
        WinNT35 = 1,
        WinNT40 = 2,
        WinNT50 = 3
    }


    public class Win32Wrapper
	{

        /// <summary>
        /// Returns false on failure; on success hToken holds a handle the caller owns and releases
        /// with CloseHandle.
        /// </summary>
        [
        DllImport("advapi32.dll", CharSet=CharSet.Auto)
        ]
        public static extern bool LogonUser (	string userName, 
                                                string domain, 
                                                string password, 
                                                int    logonType, 
                                                int    logonProvider, 
                                                out IntPtr hToken);

        [
        DllImport("advapi32.dll", CharSet=CharSet.Auto)
        ]
        public static extern bool RevertToSelf();

        [
        DllImport("advapi32.dll", CharSet=CharSet.Auto)
        ]
        public static extern bool ImpersonateLoggedOnUser(IntPtr hToken);

        [
        DllImport("advapi32.dll", CharSet=CharSet.Auto)
        ]
        public static extern bool ImpersonateSelf(int securityImpersonationLevel);

        [
        DllImport("advapi32.dll", CharSet=CharSet.Auto)
        ]
        public static extern bool DuplicateToken(IntPtr tokenToDup, int securityImpersonationLevel, IntPtr hToken);

        [
        DllImport("Kernel32.dll", CharSet=CharSet.Auto)
        ]
        public static extern bool CloseHandle(IntPtr  hToken);

        /// <summary>
        /// Returns a status code where zero means success, not a bool like the advapi32 calls.
        /// </summary>
        [
        DllImport("netapi32.dll", CharSet=CharSet.Auto)
        ]
        public static extern int NetUserChangePassword(string domain, string userName, string oldpassword, string newpassword);

        [
        DllImport("netapi32.dll", CharSet=CharSet.Auto)
        ]
        public static extern int NetGetDCName (string serverName, string domainName, out IntPtr ptrToMachine);


	}
}
