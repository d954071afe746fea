/*
 * Runs the spD_VtkLanguages stored procedure with the @Id and @Ver values from a matching
 * parameter object and returns whether it succeeded. Execute drives the steps in order:
 * InitializeConnection picks or opens a connection and builds the command, DeclareParameters binds
 * the inputs, ExecuteNonQuery runs it, and RetrieveParameters copies the return code back. Each
 * helper catches its own exceptions, saves them on the parameter object and returns false.
 * errorSource is set before each step so it names where a failure happened. A connection opened
 * here is closed at the end unless a transaction is attached.
 */
using System;
using System.Data.SqlClient;

using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	public class spD_VtkLanguages:IDisposable
	{	
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected void Dispose(bool Disposing)
		{
			if(Disposing)
			{
			}			
		}//void Dispose

		protected void Finalize()
		{
			Dispose(false);
		}

		private string ConnectionString="";

		/// <summary>
		/// Returns true with a ready command, or false with both out values null and the exception
		/// stored on Parameters.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkLanguages Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			try
			{		
				if(Parameters.SqlConnection==null)
				{
					string conString;
					// Connection string order: the parameter object's value, then this instance's
					// field, then Information.GetConnectionStringFromRegistry.
					if (string.IsNullOrEmpty(Parameters.ConnectionString))
						if (this.ConnectionString == "")
							conString = Information.GetConnectionStringFromRegistry();
						else
							conString = this.ConnectionString;
					else
						conString = Parameters.ConnectionString;

					// The ArgumentException is caught by the generic catch below, so Execute
					// returns false with otherException set and errorSource still at
					// Err1_ConnectionInitialization.
					if (conString == "")
						throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");

					Parameters.errorSource=ErrorSourceEnum.Err3_ConnectionOpening;					
					SqlConnection = new SqlConnection(conString);
					SqlConnection.Open();
					
					SqlCommand=SqlConnection.CreateCommand();
				}
				else
				{
					// With a caller-supplied connection the out connection stays null, so
					// Execute's finally block never closes a connection it did not open.
					SqlConnection=null;
					SqlCommand=Parameters.SqlConnection.CreateCommand();							
				}

				// A supplied transaction must belong to the connection the command runs on, or
				// ADO.NET rejects the command at execution.
				SqlCommand.Transaction=Parameters.SqlTransaction;
				SqlCommand.CommandTimeout=Parameters.CommandTimeOut;
				SqlCommand.CommandType=System.Data.CommandType.StoredProcedure;
				SqlCommand.CommandText="spD_VtkLanguages";
								
				return true;
			}

			catch(SqlException ex)
			{
				SqlConnection=null;
				SqlCommand=null;
				Parameters.sqlException=ex;
				return false;
			}
			catch(Exception ex)
			{
				SqlConnection=null;
				SqlCommand=null;
				Parameters.otherException=ex;
				return false;
			}
		}//bool InitializeConnection							  


		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkLanguages Parameters, ref SqlCommand SqlCommand)
		{
			try
			{		
				SqlParameter Param;
				
				// The return-value slot is declared first so RetrieveParameters can read
				// @RETURN_VALUE by name after execution.
				Param=new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int,4);
				Param.Direction=System.Data.ParameterDirection.ReturnValue ;
				Param.IsNullable=true;
				Param.Value=System.DBNull.Value;
				SqlCommand.Parameters.Add(Param);

				Param = new SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
				Param.SourceColumn = "Id";
				Param.Direction = System.Data.ParameterDirection.Input;
				// A null input is bound as DBNull, so leaving _Id unset passes SQL NULL to the
				// procedure.
				if (Parameters._Id != null)
					Param.Value = Parameters._Id;
				else
				{
					Param.IsNullable=true;
					Param.Value=System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(Param);
				
				Param = new SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
				Param.SourceColumn = "Ver";
				Param.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._Ver != null)
					Param.Value = Parameters._Ver;
				else
				{
					Param.IsNullable=true;
					Param.Value=System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(Param);
				
									
				return true;
			}
			catch(SqlException ex)
			{
				Parameters.sqlException=ex;
				return false;
			}
			catch(Exception ex)
			{
				Parameters.otherException=ex;
				return false;
			}
		}//bool DeclareParameters


		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkLanguages Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				
				// A DBNull return code is stored as null, so _RETURN_VALUE is either null or the
				// integer the procedure returned.
				if(SqlCommand.Parameters["@RETURN_VALUE"].Value!=System.DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);
								
				return true;
			}
			catch(SqlException ex)
			{
				Parameters.sqlException=ex;
				return false;
			}
			catch(Exception ex)
			{
				Parameters.otherException=ex;
				return false;
			}
		}//bool RetrieveParameters

		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkLanguages Parameters)
		{
			SqlConnection SqlConnection=null;
			SqlCommand SqlCommand=null;
			Boolean mustContinue=false;

			try
			{			
				Parameters.errorSource=ErrorSourceEnum.Err1_ConnectionInitialization;
				mustContinue=InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				if(!mustContinue)
					return false;
						
				Parameters.errorSource=ErrorSourceEnum.Err2_ParametersSetting;
				mustContinue=DeclareParameters(ref Parameters,ref SqlCommand);
				// Returning inside try still runs the finally block, so the command is disposed
				// and a connection opened by InitializeConnection is closed.
				if(!mustContinue)
					return false;
									
				Parameters.errorSource=ErrorSourceEnum.Err4_QueryExecution;		
				SqlCommand.ExecuteNonQuery();							

				Parameters.errorSource=ErrorSourceEnum.Err5_ParametersRetrieval;
				mustContinue=RetrieveParameters(ref Parameters,ref SqlCommand);	
				

			}
			catch(SqlException ex)
			{
				// A SqlException leaves errorSource at the stage where it was thrown, such as
				// Err4_QueryExecution when the procedure fails; only other exceptions switch it to
				// Err6_Other.
				Parameters.sqlException=ex;
				mustContinue=false;
			}
			catch(Exception ex)
			{
				Parameters.otherException=ex;
				mustContinue=false;
				Parameters.errorSource=ErrorSourceEnum.Err6_Other;
			}
			finally
			{								
				if(SqlCommand!=null)
					SqlCommand.Dispose();				

				// Closes only a connection opened in this call, and only when no transaction is
				// attached, so transactional work on it can continue.
				if(Parameters.SqlTransaction==null)
					if(SqlConnection!=null)
						if(SqlConnection.State==System.Data.ConnectionState.Open)
							SqlConnection.Close();

				// errorSource goes back to Err0_NoError only when every step succeeded.
				if(mustContinue)
					Parameters.errorSource=ErrorSourceEnum.Err0_NoError;
			}
		
			return mustContinue;
		}//bool Execute		
	}
}
