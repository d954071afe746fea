/*
 * Executes spI_VtkParkingSticker through ADO.NET, passing the station profile, sticker number,
 * state, license plate and version from the matching parameters object and returning the generated
 * or updated Id. Execute drives four stages in order (connect, declare parameters, run, read
 * outputs) and records a stage code in ErrorSource before each one. The helpers convert exceptions
 * into a false result plus a stored exception, so callers inspect the parameters object rather
 * than catch. The command is always disposed, and a connection the class opened is closed unless a
 * transaction is set.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.StoredProcedures{
  public class spI_VtkParkingSticker :
    System.IDisposable			
  {				
		#region Implementation of IDisposable
		//-----------------------> Public Dispose Methods
		public void Dispose()
		{			Dispose(true);
			GC.SuppressFinalize(this);
		}
		//----------------------> Protected Dispose Method
		protected void Dispose(bool Disposing)
		{ if(Disposing)
			{	
			}
		}
		//--------------------> Deconstructor to Clean Up
		~spI_VtkParkingSticker()
		{Dispose(false);
		} 
		#endregion Implementation of IDisposable

		#region General
		//General Variable
		private string ConnectionString = "";
		#endregion

		#region Support Methods
		/// <summary>
		/// A non-null Parameters.SqlConnection is used as is, and the out connection is set to null
		/// to mark it as not owned here; otherwise a connection is built and opened.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkParkingSticker Parameters,
			out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{try
		 {if(Parameters.SqlConnection == null)
			{string ConnStr;
			 // Only an exact empty string triggers the fallback to the ConnectionString field and
			 // then to the registry; a null value, which Dispose leaves in the parameters object,
			 // is passed to SqlConnection as is.
			 if(Parameters.ConnectionString=="" ) {if(ConnectionString=="" ) 
							             ConnStr= Information.GetConnectionStringFromRegistry(); 
							    else ConnStr= ConnectionString;
							   }				    				    
			  else ConnStr=Parameters.ConnectionString;
			  // This ArgumentException is caught by the general catch below, so the caller sees
			  // false, otherException set and ErrorSource still at Err1_ConnectionInitialization.
			  if(ConnStr=="" ) 
				   throw new System.ArgumentException("The connection string cannot be empty.","ConnectionString");			 
			  // Any failure from here to the end of the connection setup reports
			  // Err3_ConnectionOpening.
			  Parameters.errorSource=ErrorSourceEnum.Err3_ConnectionOpening;
		      SqlConnection = new SqlConnection(ConnStr);
			  SqlConnection.Open();
			  SqlCommand = SqlConnection.CreateCommand();			
			}
		   else
			{//Get Connection From Connection Object
			 SqlConnection=null;
			 SqlCommand = Parameters.SqlConnection.CreateCommand();
			}			  
			  //Finish Initialization
			  SqlCommand.Transaction	 = Parameters.SqlTransaction;
			  // The parameters' setter keeps this above zero, defaulting to 30 seconds.
			  SqlCommand.CommandTimeout  = Parameters.CommandTimeOut;
			  SqlCommand.CommandType     = CommandType.StoredProcedure;
			  SqlCommand.CommandText     = "spI_VtkParkingSticker";
			  return true;
		  }
		 catch(SqlException E)
		  {//Connection Failed
		   // Nulling both outputs keeps Execute's finally from touching a half-built connection or
		   // command.
		   SqlConnection=null;
		   SqlCommand=null;
		   Parameters.sqlException =E;
		   return false;
		  }
		 catch(Exception E)
		  {//Another Exception
		   SqlConnection=null;
		   SqlCommand=null;
		   Parameters.otherException =E;
		   return false;
		  }
		}

		/// <summary>
		/// Builds the argument list from the parameters object, sending DBNull.Value for every null
		/// property. SourceColumn has no effect on a direct ExecuteNonQuery call.
		/// </summary>
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkParkingSticker Parameters, 
			                           ref SqlCommand SqlCommand)
		{try
		 {SqlParameter SqlParameter;
		  SqlParameter = new SqlParameter ("@RETURN_VALUE",SqlDbType.Int,4);
		  SqlParameter.Direction =ParameterDirection.ReturnValue;
		  SqlParameter.IsNullable =true;
		  SqlParameter.Value=System.DBNull.Value; 
		  SqlCommand.Parameters.Add(SqlParameter);

				SqlParameter = new SqlParameter ("@Id",SqlDbType.Int,4);
		SqlParameter.SourceColumn ="Id";
		// InputOutput so the procedure's value for @Id replaces the caller's, for example a null
		// Id sent and a new key returned.
		SqlParameter.Direction =ParameterDirection.InputOutput;
		if (Parameters._Id!=null) SqlParameter.Value=Parameters._Id; 
		else {SqlParameter.IsNullable =true;
				  SqlParameter.Value=System.DBNull.Value; }
		SqlCommand.Parameters.Add(SqlParameter);

			
				SqlParameter = new SqlParameter ("@StationProfileFK",SqlDbType.Int,4);
		SqlParameter.SourceColumn ="StationProfileFK";
		SqlParameter.Direction =ParameterDirection.Input;
		if (Parameters._StationProfileFK!=null) SqlParameter.Value=Parameters._StationProfileFK; 
		else {SqlParameter.IsNullable =true;
				  SqlParameter.Value=System.DBNull.Value; }
		SqlCommand.Parameters.Add(SqlParameter);

			
				// Size 13: longer sticker numbers are cut to 13 characters by SqlClient before
				// sending.
				SqlParameter = new SqlParameter ("@StickerNumber",SqlDbType.NVarChar,13);
		SqlParameter.SourceColumn ="StickerNumber";
		SqlParameter.Direction =ParameterDirection.Input;
		if (Parameters._StickerNumber!=null) SqlParameter.Value=Parameters._StickerNumber; 
		else {SqlParameter.IsNullable =true;
				  SqlParameter.Value=System.DBNull.Value; }
		SqlCommand.Parameters.Add(SqlParameter);

			
				SqlParameter = new SqlParameter ("@StateFK",SqlDbType.Int,4);
		SqlParameter.SourceColumn ="StateFK";
		SqlParameter.Direction =ParameterDirection.Input;
		if (Parameters._StateFK!=null) SqlParameter.Value=Parameters._StateFK; 
		else {SqlParameter.IsNullable =true;
				  SqlParameter.Value=System.DBNull.Value; }
		SqlCommand.Parameters.Add(SqlParameter);

			
				// Size 12: a longer license plate reaches the procedure as its first 12
				// characters.
				SqlParameter = new SqlParameter ("@LicensePlate",SqlDbType.NVarChar,12);
		SqlParameter.SourceColumn ="LicensePlate";
		SqlParameter.Direction =ParameterDirection.Input;
		if (Parameters._LicensePlate!=null) SqlParameter.Value=Parameters._LicensePlate; 
		else {SqlParameter.IsNullable =true;
				  SqlParameter.Value=System.DBNull.Value; }
		SqlCommand.Parameters.Add(SqlParameter);

			
				SqlParameter = new SqlParameter ("@Ver",SqlDbType.Int,4);
		SqlParameter.SourceColumn ="Ver";
		SqlParameter.Direction =ParameterDirection.Input;
		if (Parameters._Ver!=null) SqlParameter.Value=Parameters._Ver; 
		else {SqlParameter.IsNullable =true;
				  SqlParameter.Value=System.DBNull.Value; }
		SqlCommand.Parameters.Add(SqlParameter);

			
		  return true;
		 }
		catch(SqlException E)
		 {Parameters.sqlException =E;
		  return false;
		  }
		catch(Exception E)
		 {Parameters.otherException =E;
		  return false;
		  }
		}

		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkParkingSticker Parameters, 
									ref SqlCommand SqlCommand)
		{try
		 {//Out Parameters Set Their Value Again For Output
if(SqlCommand.Parameters["@RETURN_VALUE"].Value!=System.DBNull.Value) 
                  Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
         else                            
                  Parameters.setRETURN_VALUE(null); 
if(SqlCommand.Parameters["@Id"].Value!=System.DBNull.Value) 
                  Parameters._Id=SqlCommand.Parameters["@Id"].Value;
         else                            
                  Parameters._Id=null; 
		  return true;
		 }
		catch(SqlException E)
		 {Parameters.sqlException =E;
		  return false;
		  }
		catch(Exception E)
		 {Parameters.otherException =E;
		  return false;
		  }
		}
		#endregion

        #region Execute Method
        /// <summary>
        /// Returns true only after all four stages succeed; on false, ErrorSource holds the last
        /// stage entered, for example Err2_ParametersSetting if DeclareParameters failed.
        /// </summary>
        public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkParkingSticker Parameters)
		{SqlConnection SqlConnection=null;
		 SqlCommand   SqlCommand   =null;
		 bool Ret=false;
		 try  
		  {//Initializing Connection
		   Parameters.errorSource=ErrorSourceEnum.Err1_ConnectionInitialization;
		   Ret= InitializeConnection(ref Parameters,out SqlConnection,out SqlCommand);
		   if(!Ret) return false;
		   
		   //Declaring Parameters
		   Parameters.errorSource=ErrorSourceEnum.Err2_ParametersSetting;
		   Ret=DeclareParameters(ref Parameters,ref SqlCommand);
		   if(!Ret) return false;
		   
		   //Execute a Non-Query Statement
		   Parameters.errorSource=ErrorSourceEnum.Err4_QueryExecution;
		   // A SqlException thrown here reaches the catch below with ErrorSource left at
		   // Err4_QueryExecution; any other exception changes it to Err6_Other.
		   SqlCommand.ExecuteNonQuery();
		   
		   //Retrieving Parameters
		   Parameters.errorSource=ErrorSourceEnum.Err5_ParametersRetrieval;
		   Ret= RetrieveParameters(ref Parameters,ref SqlCommand);
		  }
		 catch(SqlException E)
		  {Parameters.sqlException =E;
		   Ret=false;
		  }
		 catch(Exception E)
		  {Parameters.otherException =E;Ret=false;
		   Parameters.errorSource=ErrorSourceEnum.Err6_Other;
		  }
		  finally
		   {if(SqlCommand!=null) SqlCommand.Dispose();
		   // The class closes only a connection it opened itself, and leaves it open while a
		   // transaction is set, since closing would roll that transaction back.
		   if((Parameters.SqlTransaction ==null )&& SqlConnection!=null) 
		                 if(SqlConnection.State ==ConnectionState.Open ) SqlConnection.Close();		   
		    // Success resets the code to Err0_NoError, but exceptions from an earlier run remain
		    // until Reset is called on the parameters object.
		    if(Ret) Parameters.errorSource=ErrorSourceEnum.Err0_NoError;     
		   }
		 return Ret;
		}
		#endregion Execute Method
  }
}
