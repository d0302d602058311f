/*
 * Manages SQL Server LocalDB database files kept in a Data folder beside the executing assembly.
 * fktGetLocalDB makes sure the base .mdf exists, creating it or, on request, detaching, deleting
 * and recreating it, then hands out one open connection per caller-chosen handle from a shared
 * static dictionary. fktCloseSql closes and forgets all of those connections. CreateDatabase and
 * DetachDatabase run their commands through a connection to the master catalog. CreateDatabase
 * overwrites the static DB_NAME, so later paths and connection strings follow the last name it
 * created.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace zClassDbConnect
{
	public class ClassLocalDbConnect : IDisposable
	{

		private const string DB_DIRECTORY = "Data";
		private static string DB_NAME = "NsbBaseDb";
		private static string LOCAL_DB_NAME = "NsbLocalDb";
		/// <summary>
		/// Shared by all callers: maps each handle to the connection fktGetLocalDB opened for it,
		/// and is emptied only by fktCloseSql.
		/// </summary>
		private static Dictionary<string, SqlConnection> conList = new Dictionary<string, SqlConnection>();
		/// <summary>
		/// Points at master rather than a file, so CREATE DATABASE and sp_detach_db can run while
		/// the target database is not attached.
		/// </summary>
		private static string conString = "Data Source=(LocalDB)\\MSSQLLocalDB;Initial Catalog=master;Integrated Security=True";

		/// <summary>
		/// Returns false if closing or disposing any connection threw; the remaining connections
		/// are still handled and the dictionary is cleared regardless.
		/// </summary>
		public static bool fktCloseSql()
		{
			bool bRe = true;
			foreach (KeyValuePair<string, SqlConnection> INval in conList)
			{
				SqlConnection cL = INval.Value;
				try
				{
					if (cL.State == System.Data.ConnectionState.Open && cL != null)
					{
						cL.Close(); cL.Dispose();
						cL = null;
					}
					else if (cL != null) { cL.Dispose(); cL = null; }
				}
				catch { bRe = false; }
			}
			conList.Clear();
			return bRe;
		}
		/// <summary>
		/// A repeated handle returns the same connection object, reopened if it was closed; a new
		/// handle gets a fresh open connection built from fktGetConString.
		/// </summary>
		public static SqlConnection fktGetLocalDB(string sqlHandl, bool deleteIfExists = false)
		{
			try
			{
				SqlConnection cL = null;

				string assemblyFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
				string datadirectory = System.IO.Path.Combine(assemblyFolder, DB_DIRECTORY);

				string nameDb = DB_NAME + ".mdf";
				string fileDb = System.IO.Path.Combine(datadirectory,nameDb);
				string filelogDb = System.IO.Path.Combine(datadirectory, $"{DB_NAME}_log.ldf");

				if (!System.IO.Directory.Exists(datadirectory)) { System.IO.Directory.CreateDirectory(datadirectory); }
				// With deleteIfExists the database is detached first so the server releases its
				// files before they are deleted and recreated.
				if (System.IO.File.Exists(fileDb) & deleteIfExists)
				{
					// lösche wenn vorhanden
					DetachDatabase(DB_NAME);
					if (System.IO.File.Exists(filelogDb)) System.IO.File.Delete(filelogDb);
					System.IO.File.Delete(fileDb);
					CreateDatabase(DB_NAME);
				}
				else if (!System.IO.File.Exists(fileDb))
				{
					CreateDatabase(DB_NAME);
				}

				// Connectionstring erstellen mit Datanbankpfad

				string connection = fktGetConString();
				
				if (conList.ContainsKey(sqlHandl))
				{
					cL = conList[sqlHandl];
					if (cL.State != System.Data.ConnectionState.Open) cL.Open();
				}
				else
				{
					cL = new SqlConnection(connection);
					cL.Open();
					conList[sqlHandl] = cL;
				}

				return cL;
			}
			catch { throw; }
		}

		/// <summary>
		/// Erstelle ConeString für base database
		/// </summary>
		/// <param name="localDb"></param>
		/// <param name="postFix"></param>
		/// <returns></returns>
		public static string fktGetConString(bool localDb = false, string postFix = "")
		{
			// Connectionstring erstellen mit Datanbankpfad

			string assemblyFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			string datadirectory = System.IO.Path.Combine(assemblyFolder, DB_DIRECTORY);

			// For example, localDb true and postFix "_2" give the catalog NsbLocalDb_2 and the
			// file Data\NsbLocalDb_2.mdf.
			string name = (localDb ? LOCAL_DB_NAME : DB_NAME) + postFix;
			string nameDb = name + ".mdf";

			string fileDb = System.IO.Path.Combine(datadirectory, nameDb);

			return $"Data Source=(LocalDB)\\MSSQLLocalDB;AttachDBFileName={fileDb};" +
							$"Initial Catalog={name};Integrated Security=True;";
		}

		/// <summary>
		/// Erstelle Datenbank wenn nicht vorhanden
		/// </summary>
		/// <param name="dbName"></param>
		/// <param name="localDb"></param>
		/// <param name="postFix"></param>
		/// <returns></returns>
		public static bool CreateDatabase(string dbName = null, bool localDb = false, string postFix= "")
		{
			// A null or blank dbName falls back to the default name plus postFix, e.g. localDb
			// false and postFix "X" give NsbBaseDbX; the chosen name then replaces DB_NAME for
			// later calls.
			string name = (dbName == null || dbName.Trim() == "") ? ((localDb ? LOCAL_DB_NAME : DB_NAME) + postFix) : dbName.Trim();
			DB_NAME = name;
			string assemblyFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			string datadirectory = System.IO.Path.Combine(assemblyFolder, DB_DIRECTORY);

			string nameDb = name+".mdf";
			string fileDb = System.IO.Path.Combine(datadirectory, nameDb);

			if (!System.IO.Directory.Exists(datadirectory)) { System.IO.Directory.CreateDirectory(datadirectory); }
			try
			{
                // Connect To Server for Creating a new DB
                using (SqlConnection cL = new SqlConnection(conString))
				{
					cL.Open();
					SqlCommand command = cL.CreateCommand();
					// Detaches any database already registered under this name; a failure there is
					// swallowed inside DetachDatabase.
					DetachDatabase(name);
					{
						// Closing brackets and single quotes are doubled so the name and path stay
						// inside their identifier and string literals.
						command.CommandText = $"CREATE DATABASE [{name.Replace("]", "]]")}] ON (NAME = N'{name.Replace("'", "''")}', FILENAME = '{fileDb.Replace("'", "''")}')";
						command.ExecuteNonQuery();
					}
				}
				// Success is judged only by the .mdf file existing on disk afterwards.
				if (System.IO.File.Exists(fileDb)) return true;
				return false;
			}
			catch { throw; }
		}
		/// <summary>
		/// <para>Trenne die Datenbank vom Server</para>
		/// </summary>
		/// <param name="dbName"></param>
		/// <returns></returns>
		public static bool DetachDatabase(string dbName= null)
		{
			try
			{
				// Without a name it detaches whatever DB_NAME currently holds; any error, such as
				// an unknown database, yields false.
				string name = dbName != null ? dbName : DB_NAME;

				using (SqlConnection cL = new SqlConnection(conString))
				{
					cL.Open();
					SqlCommand command = cL.CreateCommand();
					command.CommandText = "exec sp_detach_db @dbname";
					command.Parameters.AddWithValue("@dbname", name);
					command.ExecuteNonQuery();
					return true;
				}
			}
			catch { return false; }
		}

		#region IDisposable Support
		private bool disposedValue = false;

		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
				}
			}
		}

		~ClassLocalDbConnect()
		{
			Dispose(false);
		}
		
		public void Dispose()
		{
			// Then forces a blocking collection of the generation this instance lives in.
			Dispose(true);
			// Aggressive Garbage collecting.
			System.GC.Collect(System.GC.GetGeneration(this), System.GCCollectionMode.Optimized, true);
		}
		#endregion
	}
}
