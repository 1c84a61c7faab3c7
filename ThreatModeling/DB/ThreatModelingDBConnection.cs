using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using MySqlConnector;

namespace ThreatModeling.DB
{
	/// <summary>
	/// Runs the program's stored procedures on MariaDB (standing in for SQL Server) through
	/// MySqlConnector. Callers keep building SqlParameter arrays: each becomes a MySqlParameter of
	/// the same name, value and direction, and output values are copied back into it.
	/// </summary>
	public class ThreatModelingDbConnection
	{
		/// <summary>
		/// Never assigned here, so commands run without a transaction unless a subclass sets it.
		/// </summary>
		protected MySqlTransaction _Transaction = null;
		protected DbException _LastException = null;

		public DbException LastException 
		{
			get { return(_LastException); }
		}

		public string StrLastException
		{
			get 
			{ 
				string strLastException = "";
				
				// Null means the last call raised no database error.
				if (_LastException == null) return(null);
				
				strLastException += _LastException.Message;
				strLastException += "\r\n";

				return strLastException;
			}
		}

		protected MySqlConnection _Connection = null;
        protected string _ConnectString = "Persist Security Info=False;Integrated Security=SSPI;database=TM;server=127.0.0.1";
		protected bool _Connected = false;

		public ThreatModelingDbConnection()
		{
			_Connection = new MySqlConnection(TranslateConnectString(_ConnectString));
		}

		public ThreatModelingDbConnection(string ConnectString)
		{
			_ConnectString = String.Copy(ConnectString);
			_Connection = new MySqlConnection(TranslateConnectString(_ConnectString));
		}

		/// <summary>
		/// Turns the SqlClient-style string the program builds into MySqlConnector's: server and
		/// database carry over; integrated security means the operating-system user, with no
		/// password.
		/// </summary>
		protected static string TranslateConnectString(string ConnectString)
		{
			DbConnectionStringBuilder	sql = new DbConnectionStringBuilder();
			MySqlConnectionStringBuilder	my = new MySqlConnectionStringBuilder();
			object						v;

			sql.ConnectionString = ConnectString;
			if (sql.TryGetValue("server", out v))
				my.Server = v.ToString();
			if (sql.TryGetValue("database", out v))
				my.Database = v.ToString();
			if (sql.ContainsKey("integrated security"))
				my.UserID = Environment.UserName;
			return my.ConnectionString;
		}

		/// <summary>
		/// A MySqlParameter with the SqlParameter's name, value and direction; a null value is
		/// sent as NULL.
		/// </summary>
		protected static MySqlParameter ToMySqlParameter(SqlParameter sp)
		{
			MySqlParameter mp = new MySqlParameter(sp.ParameterName, sp.Value == null ? DBNull.Value : sp.Value);
			mp.Direction = sp.Direction;
			return mp;
		}

		/// <summary>
		/// Procedure parameters the caller leaves out are sent as NULL, as SQL Server's "= NULL"
		/// defaults did.
		/// </summary>
		protected void AddMissingParameters(MySqlCommand cmd)
		{
			MySqlCommand	derived = new MySqlCommand(cmd.CommandText, _Connection);

			derived.CommandType = CommandType.StoredProcedure;
			MySqlCommandBuilder.DeriveParameters(derived);
			foreach (MySqlParameter dp in derived.Parameters)
			{
				if (!cmd.Parameters.Contains(dp.ParameterName))
				{
					MySqlParameter mp = new MySqlParameter(dp.ParameterName, DBNull.Value);
					mp.Direction = dp.Direction;
					cmd.Parameters.Add(mp);
				}
			}
		}

		/// <summary>
		/// Copies output values back into the caller's parameters; MySqlConnector already gives
		/// them the procedure's types (Guid for CHAR(36), bool for TINYINT(1)).
		/// </summary>
		protected static void CopyOutputValues(MySqlCommand cmd, SqlParameter[] Parameters)
		{
			if (Parameters == null)
				return;
			foreach (SqlParameter sp in Parameters)
			{
				if (sp.Direction != ParameterDirection.Input)
					sp.Value = cmd.Parameters[sp.ParameterName].Value;
			}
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
			catch(DbException sqlx)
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
			catch(DbException sqlx)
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
				MySqlDataAdapter lpDataAdapter = new MySqlDataAdapter();
				MySqlCommand lpSqlCommand = new MySqlCommand(ProcName,_Connection);
				
				if (_Transaction != null)
				{
					lpSqlCommand.Transaction = _Transaction;
				}

				DataSet ds = new DataSet();
				lpSqlCommand.CommandType = CommandType.StoredProcedure;

				// add parameters if they are there
				if (Parameters != null)
				{
					foreach(SqlParameter sp in Parameters)
						lpSqlCommand.Parameters.Add(ToMySqlParameter(sp));
				}
				AddMissingParameters(lpSqlCommand);

				lpDataAdapter.SelectCommand = lpSqlCommand;
				lpDataAdapter.Fill(ds);
				CopyOutputValues(lpSqlCommand, Parameters);

				return ds;
			}
			catch(DbException sqlx)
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
			MySqlCommand lpSqlCommand = new MySqlCommand(ProcName,_Connection);
			lpSqlCommand.CommandType = CommandType.StoredProcedure;

			// add parameters if they are there
			if (Parameters != null)
			{
				foreach(SqlParameter sp in Parameters)
					lpSqlCommand.Parameters.Add(ToMySqlParameter(sp));
			}

			try 
			{
				AddMissingParameters(lpSqlCommand);
				if (_Transaction != null)
				{
					lpSqlCommand.Transaction = _Transaction;
				}

				lpSqlCommand.ExecuteNonQuery();
				CopyOutputValues(lpSqlCommand, Parameters);

				return true;
			}
			catch (DbException sqlx)
			{
				_LastException = sqlx;
			}

			return false;
		}
	}
}
