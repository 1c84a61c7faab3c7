using System;
using System.Data;
using System.Data.SqlClient;

namespace ThreatModeling.DB
{
	public class ThreatModelingDbConnection
	{
		/// <summary>
		/// Never assigned here, so commands run without a transaction unless a subclass sets it.
		/// </summary>
		protected SqlTransaction _Transaction = null;
		protected SqlException _LastException = null;

		public SqlException LastException 
		{
			get { return(_LastException); }
		}

		public string StrLastException
		{
			get 
			{ 
				string strLastException = "";
				
				// Null means the last call raised no SqlException; an exception with no errors
				// yields an empty string.
				if (_LastException == null) return(null);
				
				foreach(SqlError se in _LastException.Errors) 
				{
					strLastException += se.ToString();
					strLastException += "\r\n";
				}

				return strLastException;
			}
		}

		protected SqlConnection _Connection = null;
        protected string _ConnectString = "Persist Security Info=False;Integrated Security=SSPI;database=TM;server=127.0.0.1";
		protected bool _Connected = false;

		public ThreatModelingDbConnection()
		{
			_Connection = new SqlConnection(_ConnectString);
		}

		public ThreatModelingDbConnection(string ConnectString)
		{
			_ConnectString = String.Copy(ConnectString);
			_Connection = new SqlConnection(_ConnectString);
		}

		public SqlParameter CreateOutputParameter(string name, 
												SqlDbType t)
		{
			SqlParameter lp = new SqlParameter(name,t);
			lp.Direction = ParameterDirection.Output;

			return lp;
		}

		public bool Connect()
		{
			// Cleared first so LastException always reflects only this call.
			_LastException = null;
			try 
			{
				_Connection.Open();
				_Connected = true;
				return true;
			}
			catch(SqlException sqlx)
			{
				_LastException = sqlx;
			}

			return false;
		}

		public bool Disconnect()
		{
			_LastException = null;

			try 
			{
				// Closing twice is skipped, so Disconnect succeeds on an already closed
				// connection.
				if (_Connection.State != ConnectionState.Closed)
				{
					_Connection.Close();
				}		
				
				_Connected = false;
				return true;
			}
			catch(SqlException sqlx)
			{
				_LastException = sqlx;
			}	

			return false;
		}

		/// <summary>
		/// Starts nothing and always reports success.
		/// </summary>
		public bool BeginTransaction()
		{
			return true;
		}

		public bool EndTransaction()
		{
			return true;
		}

		public bool RollbackTransaction()
		{
			return true;
		}

		public DataSet CallDataSetStoredProc(string ProcName, SqlParameter[] Parameters)
		{
			_LastException = null;
			// Reconnects when the flag and the actual state disagree, e.g. a connection the server
			// dropped after a successful Connect; a failed reconnect leaves its exception in
			// LastException.
			if (!_Connected || _Connection.State != ConnectionState.Open)
			{
				if (!Connect())
					return null;
			}

			try
			{
				SqlDataAdapter lpDataAdapter = new SqlDataAdapter();
				SqlCommand lpSqlCommand = new SqlCommand(ProcName,_Connection);
				
				if (_Transaction != null)
				{
					lpSqlCommand.Transaction = _Transaction;
				}

				DataSet ds = new DataSet();
				lpSqlCommand.CommandType = CommandType.StoredProcedure;

				// add parameters if they are there
				if (Parameters != null)
				{
					// Each parameter object can belong to only one command's collection, so
					// reusing an array across calls throws once it is already attached.
					foreach(SqlParameter sp in Parameters)
						lpSqlCommand.Parameters.Add(sp);
				}

				lpDataAdapter.SelectCommand = lpSqlCommand;
				lpDataAdapter.Fill(ds);

				return ds;
			}
			catch(SqlException sqlx)
			{
				_LastException = sqlx;
			}	

			return null;
		}
		
		public bool CallNonQueryStoredProc(string ProcName, 
									  SqlParameter[] Parameters)
		{
			_LastException = null;

			if (!_Connected || _Connection.State != ConnectionState.Open)
			{
				if (!Connect())
					return false;
			}
						
			// Built before the try block, so an exception from adding parameters is not recorded
			// in LastException.
			SqlCommand lpSqlCommand = new SqlCommand(ProcName,_Connection);
			lpSqlCommand.CommandType = CommandType.StoredProcedure;

			// add parameters if they are there
			if (Parameters != null)
			{
				foreach(SqlParameter sp in Parameters)
					lpSqlCommand.Parameters.Add(sp);
			}

			try 
			{
				if (_Transaction != null)
				{
					lpSqlCommand.Transaction = _Transaction;
				}

				lpSqlCommand.ExecuteNonQuery();

				return true;
			}
			catch (SqlException sqlx)
			{
				_LastException = sqlx;
			}

			return false;
		}
	}
}
