/*
 * Four distinct outcomes, Pass, Fail, Error and Code, each reachable under several alias names.
 */
namespace Welneria.Vtk.Kernel.Common
{
	/// <summary>
	/// Return status indicator for check code functions.
	/// </summary>
	public enum ReturnStatusIndicator { Pass, Fail, Error, Code,
		/// <summary>
		/// Every alias holds the same underlying value as Pass or Fail, so aliases compare equal to
		/// them and cannot be told apart at run time.
		/// </summary>
		Success = Pass, Successful = Pass, Succeed = Pass, Valid = Pass, OK = Pass, Ok = Pass, Okay = Pass, Good = Pass, None = Pass, NoError = Pass, Clear = Pass,
		Failure = Fail, Invalid = Fail, Failed = Fail, InValid = Fail, INVALIDATED = Fail, BusinessFailure = Fail, DomainRuleError = Fail, ValidationError = Fail, Warning = Fail };
}
