/*
 * Exception for a failed validation rule; Source becomes the class and property joined by a dot,
 * so Order and Total give Order.Total.
 */
namespace Welneria.Vtk.Kernel.Common
{
	using System;

	public class WelneriaValidationException : Exception
	{
		#region - Declarations -

		private string className;
		private string propertyName;

		#endregion

		#region - Properties -

		public string ClassName
		{
			get
			{
				return className;
			}
		}

		public string PropertyName
		{
			get
			{
				return propertyName;
			}
		}

		#endregion

		public WelneriaValidationException(string msg, string className, string propertyName) : base(msg)
		{
			Source = className + "." + propertyName;
			this.className = className;
			this.propertyName = propertyName;
		}
	}
}
