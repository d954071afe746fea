namespace Welneria.Vtk.Kernel.Common
{
	/// <summary>
	/// Return status indicator for check code functions.
	/// </summary>
	public enum ReturnStatusIndicator { Pass, Fail, Error, Code };
}
