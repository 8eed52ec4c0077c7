/*
 * Builds the column metadata for the tKonzOrganGes table and reads its rows, either all of them,
 * by idKonzOrganGes, or filtered by a template. Template queries first turn the template's filter
 * conditions into a SQL predicate and parameters, checked against that metadata. Each method
 * without a connection opens one and delegates to its overload that takes a connection. List
 * variants read every row into a list before the reader closes. Stream variants hand the SQL, a
 * row counter and a mapper to an AsyncSerializePocoStream, and every query runs inside
 * ExceptionManager.Process with an empty sequence or null as its second argument.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System.IO;
using System.Data.Common;


namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
  public abstract partial class PelriroAllgemeinDataLayerBase
  {
    // Konstanten

    

    #region tKonzOrganGesdatabaseTableColumnInformation


    public IDatabaseTableColumnInformation GettKonzOrganGesDatabaseTableColumnInformation
    {
      // Lazily builds the metadata on first access and caches it in the backing field, so later
      // reads return the same instance.
      get
      {
        if (_tKonzOrganGesDatabaseTableColumnInformation == null)
				{
					_tKonzOrganGesDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
					_tKonzOrganGesDatabaseTableColumnInformation.TableName = tKonzOrganGesTableName;

					// Dictionary keys are the bare column names, while ColumnName carries the
					// bracket-quoted SQL Server identifier; IsNullable and the DbType/SqlDbType
					// pair describe each column to DatabaseConditionCreator.
					_tKonzOrganGesDatabaseTableColumnInformation.Columns.Add("idKonzOrganGes", new DatabaseColumnInformation() { ColumnName = "[idKonzOrganGes]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int }); 
					_tKonzOrganGesDatabaseTableColumnInformation.Columns.Add("dcKey", new DatabaseColumnInformation() { ColumnName = "[dcKey]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.VarChar }); 
					_tKonzOrganGesDatabaseTableColumnInformation.Columns.Add("flMandant", new DatabaseColumnInformation() { ColumnName = "[flMandant]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int }); 
					_tKonzOrganGesDatabaseTableColumnInformation.Columns.Add("flMandantParent", new DatabaseColumnInformation() { ColumnName = "[flMandantParent]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int }); 
					_tKonzOrganGesDatabaseTableColumnInformation.Columns.Add("dlLfdNr", new DatabaseColumnInformation() { ColumnName = "[dlLfdNr]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int }); 
					_tKonzOrganGesDatabaseTableColumnInformation.Columns.Add("ddGueltigVon", new DatabaseColumnInformation() { ColumnName = "[ddGueltigVon]", DataType = DbType.DateTime, IsNullable = true, SqlDataType = SqlDbType.DateTime }); 
					_tKonzOrganGesDatabaseTableColumnInformation.Columns.Add("ddGueltigBis", new DatabaseColumnInformation() { ColumnName = "[ddGueltigBis]", DataType = DbType.DateTime, IsNullable = true, SqlDataType = SqlDbType.DateTime }); 
					_tKonzOrganGesDatabaseTableColumnInformation.Columns.Add("dlTyp", new DatabaseColumnInformation() { ColumnName = "[dlTyp]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int }); 
					_tKonzOrganGesDatabaseTableColumnInformation.Columns.Add("dcInfo", new DatabaseColumnInformation() { ColumnName = "[dcInfo]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.VarChar }); 
					_tKonzOrganGesDatabaseTableColumnInformation.Columns.Add("flMitCreated", new DatabaseColumnInformation() { ColumnName = "[flMitCreated]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int }); 
					_tKonzOrganGesDatabaseTableColumnInformation.Columns.Add("flMitUpdated", new DatabaseColumnInformation() { ColumnName = "[flMitUpdated]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int }); 
					_tKonzOrganGesDatabaseTableColumnInformation.Columns.Add("ddCreated", new DatabaseColumnInformation() { ColumnName = "[ddCreated]", DataType = DbType.DateTime, IsNullable = false, SqlDataType = SqlDbType.DateTime }); 
					_tKonzOrganGesDatabaseTableColumnInformation.Columns.Add("ddUpdated", new DatabaseColumnInformation() { ColumnName = "[ddUpdated]", DataType = DbType.DateTime, IsNullable = true, SqlDataType = SqlDbType.DateTime }); 
				}

				return _tKonzOrganGesDatabaseTableColumnInformation;
      }
    }
    #endregion
    #region tKonzOrganGesgeneratePermissionSql

		/// <summary>
		/// Returns an empty string, so every caller that adds this text to a WHERE clause leaves it
		/// unchanged.
		/// </summary>
		private string GeneratePermissionSqltKonzOrganGes()
		{
      return string.Empty;
		}
    #endregion

		#region GetTestByTemplate
		
    /// <summary>
    /// Returns null when the template is null, does not implement IFilterConditions, or yields no
    /// condition; throws when the creator reports errors; otherwise returns the predicate with its
    /// parameters.
    /// </summary>
    public DatabaseConditionResult GetKonzOrganGesFilterCondition(IDatabaseConnection connection, Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco filterTemplate, bool includePermissions = true)
    {
      if (filterTemplate == null)
        return null;

      var filterConditions = filterTemplate as Daltetec.Framework.Shared.Core.BasicServices.IFilterConditions;

      if (filterConditions == null)
        return null;

			// The column metadata lets filter entries be mapped onto real columns, and
			// SetCustomConditionParameter is passed as a callback for the creator to use.
			var orgFilterCondition = DatabaseConditionCreator.CreateDatabaseCondition(filterConditions.FilterConditions, GettKonzOrganGesDatabaseTableColumnInformation, connection, SetCustomConditionParameter);

			if (orgFilterCondition == null)
				return null;

			if (orgFilterCondition.HasErrors)
				throw orgFilterCondition.Error.CreateFaultException();

      // The permission text and the filter are joined with " AND " only when both are non-empty.
      // For example, an empty permission and "x = @p" give "x = @p". Two empty parts give a null
      // Condition, which callers treat as "no WHERE".
      if (includePermissions)
      {
        var permissionSql = GeneratePermissionSqltKonzOrganGes();

        if (!String.IsNullOrEmpty(orgFilterCondition.Condition))
          orgFilterCondition.Condition = String.Format("{0}{1}{2}",
            permissionSql, String.IsNullOrEmpty(permissionSql) ? "" : " AND ", orgFilterCondition.Condition);
        else
          orgFilterCondition.Condition = String.IsNullOrEmpty(permissionSql) ? null : permissionSql;
      }
      
      return orgFilterCondition;
    }


		/// <summary>
		/// Opens its own connection and disposes it after the overload returns. This is safe
		/// because that overload materializes the rows with ToList first.
		/// </summary>
		public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco> GetKonzOrganGesByTemplate(Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco template)
    {
      return ExceptionManager.Process<IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco>>(() =>
      {
        using (var connection = DatabaseConnectionsManager.CreateConnection())
        {
          return GetKonzOrganGesByTemplate(connection, template);
        }
      }, Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco>());
    }

    public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco> GetKonzOrganGesByTemplate(IDatabaseConnection connection, Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco template)
    {
      return ExceptionManager.Process<IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco>>(() =>
      {
        DatabaseConditionResult orgFilterCondition = GetKonzOrganGesFilterCondition(connection, template);

        // A null result or an empty condition produces no WHERE clause at all; otherwise " WHERE "
        // is prefixed to the predicate.
        var condition = (orgFilterCondition == null ? "" : (String.IsNullOrEmpty(orgFilterCondition.Condition) ? "" : String.Format(" WHERE {0}", orgFilterCondition.Condition)));

        // The column list comes from the template rather than the fixed default list, so the
        // selected columns can vary per call.
        var sql =	String.Format("SELECT {0} FROM {1}{2}{3}",
                      GettKonzOrganGesDefaulSqlColumsFromTemplate(template),
                      tKonzOrganGesTableName, tKonzOrganGesJoin, condition);

				// Parameters are passed only when a filter result exists; with no filter the query
				// runs without parameters.
				using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, orgFilterCondition == null ? null : orgFilterCondition.DbParameter))
				{
					// ToList forces all rows to be read while the reader, and with it the
					// connection, is still open.
					return GetAllByTemplate<KonzOrganGesPoco>(reader, template, CreateNewtKonzOrganGesPocoByTemplate).ToList();
        }

      }, Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco>());
    }

    /// <summary>
    /// The SQL is not built here but inside the callback, which receives a connection later. This
    /// means the filter condition and its parameters are created against the connection the stream
    /// actually uses.
    /// </summary>
    public Stream GetKonzOrganGesByTemplateAsStream(Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
    {
      return ExceptionManager.Process<Stream>(() =>
      {
        var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

				result.InitializeByTemplate((IDatabaseConnection connection) =>
				{
					DatabaseConditionResult orgFilterCondition = GetKonzOrganGesFilterCondition(connection, template);

					var condition = (orgFilterCondition == null ? "" : (String.IsNullOrEmpty(orgFilterCondition.Condition) ? "" : String.Format(" WHERE {0}", orgFilterCondition.Condition)));

          // Two statements in one batch: a COUNT_BIG over the same table, join and predicate, then
          // the row SELECT. OPTION (FAST 100) is a SQL Server hint to optimize for returning the
          // first 100 rows quickly.
          var sql = String.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}",
                        GettKonzOrganGesDefaulSqlColumsFromTemplate(template),
                        tKonzOrganGesTableName, tKonzOrganGesJoin, condition, " OPTION (FAST 100)");

					return Tuple.Create(sql, orgFilterCondition == null ? null : orgFilterCondition.DbParameter);

				}, CommandType.Text, CommandBehavior.Default, (DbDataReader r, object p) =>
				{
					// The state object is cast with "as", so anything other than a
					// KonzOrganGesPoco reaches the mapper as a null template.
					return CreateNewtKonzOrganGesPocoByTemplate(r, p as KonzOrganGesPoco);

				}, extendedDataAction, extendedDataContext, template);

        return result;

      }, null);
    }

    #endregion



		#region GetById with Stream

    /// <summary>
    /// Despite the GetAll name, this overload filters on idKonzOrganGes and returns a list of zero
    /// or more matching rows.
    /// </summary>
    public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco> GetAllKonzOrganGes(Int32 idKonzOrganGes)
    {
      return ExceptionManager.Process<IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco>>(() =>
      {
        using (var connection = DatabaseConnectionsManager.CreateConnection())
        {
          return GetAllKonzOrganGes(connection, idKonzOrganGes);
        }
      }, Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco>());
    }

    public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco> GetAllKonzOrganGes(IDatabaseConnection connection, Int32 idKonzOrganGes)
    {
      return ExceptionManager.Process<IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco>>(() =>
      {
        var permissionSql = GeneratePermissionSqltKonzOrganGes();
        var orderByClause = GettKonzOrganGesOrderBy("");

        // Traced with an empty permission string and an order clause "c", this gives "SELECT cols
        // FROM table join WHERE [dbo].[tKonzOrganGes].[idKonzOrganGes] = @idKonzOrganGes ORDER BY
        // c". With an empty order clause the " ORDER BY " text is dropped too.
        var sql =	String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
          tKonzOrganGesDefaulSqlColums,
          tKonzOrganGesTableName,
          tKonzOrganGesJoin,
          " WHERE ",
          "[dbo].[tKonzOrganGes].[idKonzOrganGes] = @idKonzOrganGes",
          permissionSql,
          String.IsNullOrEmpty(orderByClause)?"" : " ORDER BY ", orderByClause);

        // The id is bound as a parameter and not placed in the SQL text; its value is supplied
        // through a lambda.
        using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, new DbParameter[]
				  {
					  connection.CreateParameter("@idKonzOrganGes", () => idKonzOrganGes, DbType.Int32, 4, 10, 0),
				  }))
				{
					// Rows are read through GetAll using IstKonzOrganGes and
					// CreateNewtKonzOrganGesPoco, then copied to a list before the reader is
					// disposed.
					return GetAll<KonzOrganGesPoco>(reader, IstKonzOrganGes, CreateNewtKonzOrganGesPoco).ToList();
				}
      }, Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco>());
    }

    public Stream GetAllKonzOrganGesAsStream(Int32 idKonzOrganGes, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
    {
      return ExceptionManager.Process<Stream>(() =>
      {
        var permissionSql = GeneratePermissionSqltKonzOrganGes();
				var orderByClause = GettKonzOrganGesOrderBy("");

				// The count statement uses only placeholders {0},{3},{4},{5}. It counts over the
				// table with the same WHERE predicate and permission text, but without the join
				// {2}, ordering or the FAST hint that the row statement carries.
				var sql = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
					tKonzOrganGesTableName,
					tKonzOrganGesDefaulSqlColums,
					tKonzOrganGesJoin,
					" WHERE ",
					"[dbo].[tKonzOrganGes].[idKonzOrganGes] = @idKonzOrganGes",
					permissionSql,
					String.IsNullOrEmpty(orderByClause) ? "" : " ORDER BY ", orderByClause, " OPTION (FAST 100)");

				var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

				// Unlike the template stream, the SQL is fixed here, and only the parameters are
				// produced per connection by the factory lambda. Each call gets a new parameter
				// array.
				result.Initialize(sql, CommandType.Text, CommandBehavior.Default,
        (IDatabaseConnection connection) =>
        {
          return new DbParameter[]
            {
              connection.CreateParameter("@idKonzOrganGes", () => idKonzOrganGes, DbType.Int32, 4, 10, 0)
            };

				}, CreateNewtKonzOrganGesPoco, extendedDataAction, extendedDataContext);

        return result;

      }, null);
    }
		#endregion

		#region GetAll

		/// <summary>
		/// Opens its own connection for the unfiltered read; the overload returns a materialized
		/// list before the connection is disposed.
		/// </summary>
		public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco> GetAllKonzOrganGes()
    {
      return ExceptionManager.Process<IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco>>(() =>
      {
        using (var connection = DatabaseConnectionsManager.CreateConnection())
        {
          return GetAllKonzOrganGes(connection);
        }
      }, Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco>());
    }

		public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco> GetAllKonzOrganGes(IDatabaseConnection connection)
    {
      return ExceptionManager.Process<IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco>>(() =>
      {
        var permissionSql = GeneratePermissionSqltKonzOrganGes();
        var orderByClause = GettKonzOrganGesOrderBy("");

        // Empty strings stand in for the " WHERE " keyword and the id predicate, keeping the same
        // placeholder layout as the by-id query. The result has no WHERE unless the permission
        // text supplies one.
        var sql =	String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
          tKonzOrganGesDefaulSqlColums,
          tKonzOrganGesTableName,
          tKonzOrganGesJoin,
          "",
          "",
          permissionSql,
          String.IsNullOrEmpty(orderByClause)?"" : " ORDER BY ", orderByClause);

				// No parameters are passed because the SQL has no placeholders.
				using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default))
				{
					return GetAll<KonzOrganGesPoco>(reader, IstKonzOrganGes, CreateNewtKonzOrganGesPoco).ToList();
				}
      }, Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KonzOrganGesPoco>());
    }

    public Stream GetAllKonzOrganGesAsStream(Action<object, Object> extendedDataAction = null, Object extendedDataContext = null)
    {
      return ExceptionManager.Process<Stream>(() =>
      {
        var permissionSql = GeneratePermissionSqltKonzOrganGes();
				var orderByClause = GettKonzOrganGesOrderBy("");

				// Same two-statement layout as the by-id stream, with the WHERE and predicate
				// slots left empty. Both statements therefore cover the whole table; only the
				// second applies the join, ordering and the FAST 100 hint.
				var sql = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
					tKonzOrganGesTableName,
					tKonzOrganGesDefaulSqlColums,
					tKonzOrganGesJoin,
					"",
					"",
					permissionSql,
					String.IsNullOrEmpty(orderByClause) ? "" : " ORDER BY ", orderByClause, " OPTION (FAST 100)");

				var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

				result.Initialize(sql, CommandType.Text, CommandBehavior.Default,
        (IDatabaseConnection connection) =>
        {
          // An empty parameter array is returned because neither statement references a parameter.
          return new DbParameter[]
            {
            };

        }, CreateNewtKonzOrganGesPoco, extendedDataAction, extendedDataContext);

        return result;

      }, null);
    }
    #endregion


  }
}
#pragma warning restore
