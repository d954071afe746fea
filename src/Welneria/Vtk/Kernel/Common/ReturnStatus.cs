/*
 * Result object for validation and save calls: a status plus error code, text, class name and
 * property name, which Clear resets to a passing state.
 */
namespace Welneria.Vtk.Kernel.Common
{
	using System.Windows.Forms;

	public class ReturnStatus
	{
		ReturnStatusIndicator	status;
		int						errorCode;
		string					errorText;
		string					className;
		string					propertyName;

		public ReturnStatusIndicator Status
		{
			get 
			{
				return status;
			}
			set
			{
				status = value;
			}
		}

		public int ErrorCode
		{
			get 
			{
				return errorCode;
			}
			set
			{
				errorCode = value;
			}
		}

		public string ErrorText
		{
			get 
			{
				return errorText;
			}
			set
			{
				errorText = value;
			}
		}

		public string ClassName
		{
			get 
			{
				return className;
			}
			set
			{
				className = value;
			}
		}

		public string PropertyName
		{
			get 
			{
				return propertyName;
			}
			set
			{
				propertyName = value;
			}
		}

		public ReturnStatus()
		{
			Clear();
		}

		public void Clear()
		{
			status = ReturnStatusIndicator.Pass;
			errorCode = 0;
			errorText = "<No Errors>";
			className = "";
			propertyName = "";
		}

		/// <summary>
		/// Shows the error text in a Windows Forms message box, so it needs an interactive session.
		/// </summary>
		public void DisplayErrorInfo()
		{
			MessageBox.Show(this.ErrorText);
		}

		/// <summary>
		/// Compares against the four base values, so an alias such as Valid or Failure prints as
		/// Pass or Fail; Unknown appears only for a value outside the enum's named values.
		/// </summary>
		public override string ToString()
		{
			if (status == ReturnStatusIndicator.Pass)
				return "Pass";
			else if (status == ReturnStatusIndicator.Error)
				return "Error";
			else if (status == ReturnStatusIndicator.Code)
				return "Code";
			else if (status == ReturnStatusIndicator.Fail)
				return "Fail";
			else
				return "Unknown";
		}
	}
}
