/*
 * Lists the stages at which a database call can fail, and the read-only error details a handler
 * exposes: the SQL or other exception, the failing stage and the stored procedure name.
 */
using System;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
	public enum ErrorSourceEnum
	{
		Err0_NoError = 0,
		Err1_ConnectionInitialization,
		Err2_ParametersSetting,
		Err3_ConnectionOpening,
		Err4_QueryExecution,
		Err5_ParametersRetrieval,
		Err6_Other
	};

	//
	// Public Interface the Error Handler
	//
	public interface IErrorInformation
	{
		Exception OtherException {get;}
		SqlException SqlException {get;}
		ErrorSourceEnum ErrorSource {get;}
		string StoredProcedureName {get;}
	}
}
