/*
 * Checks that ImpersonationContext switches the acting account for the process and then switches
 * it back. It reads the current account through the native Win32LogonActingAs export. The
 * constructor registers one account and its password in the WIN32LOGON_ACCOUNTS environment
 * variable before each test.
 */
using System;
using System.Runtime.InteropServices;
using Welneria.Fennodex.Security;
using Welneria.Fennodex.Utility;
using Xunit;

namespace Welneria.Vtk.Tests
{
	// Runs on stubs/Win32Logon, the stand-in for the Windows logon calls.
	public class ImpersonationTests
	{
		[DllImport("libwin32logon.so")]
		static extern IntPtr Win32LogonActingAs();

		/// <summary>
		/// Copies the native ANSI string into a managed one. A null pointer yields null, which the
		/// first test reads as no impersonation in effect.
		/// </summary>
		static string ActingAs() => Marshal.PtrToStringAnsi(Win32LogonActingAs());

		public ImpersonationTests() => Environment.SetEnvironmentVariable("WIN32LOGON_ACCOUNTS", @"VTK\tester:s3cret");

		[Fact]
		public void ImpersonatesWithPlainPasswordAndReturnsToOriginalUser()
		{
			var context = new ImpersonationContext(@"VTK\tester", "s3cret");
			context.BeginImpersonate();
			Assert.Equal(@"VTK\tester", ActingAs());
			context.EndImpersonate();
			// After EndImpersonate, the native call reports no acting account.
			Assert.Null(ActingAs());
		}

		[Fact]
		public void ImpersonatesWithEncodedPassword()
		{
			// The password goes in encoded by DataEncoder and wrapped in square brackets, and the
			// user name uses a forward slash. The acting account still comes back in backslash
			// form.
			var context = new ImpersonationContext("VTK/tester", "[" + new DataEncoder().EncodeString("s3cret") + "]");
			context.BeginImpersonate();
			Assert.Equal(@"VTK\tester", ActingAs());
			context.EndImpersonate();
		}

		[Fact]
		public void WrongPasswordThrows()
		{
			var e = Assert.Throws<WelneriaSecurityException>(() => new ImpersonationContext(@"VTK\tester", "wrong").BeginImpersonate());
			Assert.Equal(@"Logon failed for User: VTK\tester", e.Message);
		}
	}
}
