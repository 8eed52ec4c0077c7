/*
 * Reads rows of the Person_Wirtschaftsjahr table, either as a materialized list or as a stream
 * serialized in the background. A filter template is turned into a parameterized WHERE clause by
 * DatabaseConditionCreator, which looks up column names and types in the lazily built column
 * information. An optional permission fragment is then prefixed to that clause. The query methods
 * join the column list, the table name, the join text and that clause into SQL. Each public entry
 * point runs inside ExceptionManager.Process, which supplies an empty sequence or null as the
 * fallback result. The overloads without a connection open their own connection and pass it to the
 * overloads that take one.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.ServiceModel;
using System.Xml.Serialization;
using System.Transactions;

using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Composite;
		   
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Framework.Shared.Core.System;
using Daltetec.Framework.Shared.Core.Encryption;

using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Server.Core.Infrastructure.BusinessEntities;
using Daltetec.Framework.Server.Core.Infrastructure.Security;
using Daltetec.Framework.Server.Core.Infrastructure.AccessControl;
using Daltetec.Framework.Server.Core.Infrastructure.GraphData;
using Daltetec.Framework.Server.Core.Infrastructure.Monitoring;
using Daltetec.Framework.Server.Core.Infrastructure.System;
using Daltetec.Framework.Server.Core.DataLayerInterfaces;

using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
using Daltetec.Pelriro.Shared.Core.OffenePosten;   
#endregion

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
#region Class PelriroAllgemeinDataLayerBase
/// <summary>
/// This partial class is used by the code generator.
/// This part should reference all sql tables.
/// </summary>
public abstract partial class PelriroAllgemeinDataLayerBase
{
#region Person_Wirtschaftsjahr

	#region FilterConditions
	/// <summary>
    /// Returns the database filter conditions of a PersonWirtschaftsjahrPoco instance.
	/// </summary>
	/// <param name="connection">The database connection.</param>
    /// <param name="filterTemplate">The Person_WirtschaftsjahrPoco instance.</param>
    /// <param name="includePermissions">Include sql tables conditions for permissions when true.</param>
	/// <returns>A DatabaseConditionResult containing n XMLColumnFilters.</returns>
    public DatabaseConditionResult GetPersonWirtschaftsjahrFilterCondition(IDatabaseConnection connection, PersonWirtschaftsjahrPoco filterTemplate, bool includePermissions = true)
    {
		// A null template yields no condition at all, and callers then build a query without a
		// WHERE clause.
		if(filterTemplate == null)
		{
			return null;
		}
		
        // Only templates that implement IFilterConditions carry filter criteria, so any other
        // instance also returns null rather than failing.
        var filterConditions = filterTemplate as IFilterConditions;
		
        if (filterConditions == null)
            return null;

	    // The column information supplies the bracketed SQL name and the Db and Sql types for each
	    // filtered property, and SetCustomConditionParameter handles parameters the creator cannot
	    // build on its own; the result carries both the condition text and its DbParameter array.
	    var ret = DatabaseConditionCreator.CreateDatabaseCondition(filterConditions.FilterConditions, 
                                                                   this.GetPerson_WirtschaftsjahrDatabaseTableColumnInformation,
                                                                   connection, 
                                                                   this.SetCustomConditionParameter);
		
		// A null result from the creator is passed on unchanged, and callers treat it the same as
		// an empty filter.
		if(ret == null)
		{	
			return null;
		}
		
		// Errors from condition creation are raised as a fault exception instead of being
		// returned, so callers never receive a half-built condition.
		if(ret.HasErrors)
        {
			throw ret.Error.CreateFaultException();
        }
		
		// Passing false skips the permission prefix and leaves only the condition from the
		// template's filters.
		if (includePermissions)
		{
		    // The permission generator in this class returns string.Empty, so with it the
		    // combining steps below leave the template condition as it is.
		    var permFilter = this.GeneratePermissionSqlPerson_Wirtschaftsjahr();

		    // With a non-empty template condition, the permission text is placed first and joined
		    // with " AND " only when it has content.
		    if (!string.IsNullOrEmpty(ret.Condition))
		    {
		        // For example, permission "" with condition "[WJ_Id] = @p0" gives "[WJ_Id] = @p0",
		        // and permission "X" with the same condition gives "X AND [WJ_Id] = @p0".
		        ret.Condition = string.Format("{0}{1}{2}",
		                                      permFilter,
		                                      string.IsNullOrEmpty(permFilter) ? "" : " AND ",
		                                      ret.Condition);
		    }
		    else
		    {
		        // With no template condition, an empty permission fragment becomes null so that
		        // callers add no WHERE keyword.
		        ret.Condition = string.IsNullOrEmpty(permFilter) ? null : permFilter;
		    }
		}

		return ret;
    }
	
    /// <summary>
    /// Executes an sql query against the Person_Wirtschaftsjahr.
    /// </summary>
    /// <param name="template">The PersonWirtschaftsjahrPoco instance used as a filter.</param>
    /// <returns>PersonWirtschaftsjahrPoco instances.</returns>
    public IEnumerable<PersonWirtschaftsjahrPoco> GetPersonWirtschaftsjahrByTemplate(PersonWirtschaftsjahrPoco template)
    {
        // Any exception thrown while opening the connection or querying is handled by
        // ExceptionManager.Process, which then returns an empty sequence instead.
        return ExceptionManager.Process(() =>
        {
            // The connection lives only for this call, which is safe because the inner overload
            // returns a list that has already been filled.
            using(IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                return GetPersonWirtschaftsjahrByTemplate(connection, template);
            }
        }, Enumerable.Empty<PersonWirtschaftsjahrPoco>());
    }

    /// <summary>
    /// Executes an sql query against the Person_Wirtschaftsjahr.
    /// </summary>
	/// <param name="connection">The connection used to run the query.</param>
    /// <param name="template">The PersonWirtschaftsjahrPoco instance used as a filter.</param>
    /// <returns>PersonWirtschaftsjahrPoco instances.</returns>
    public IEnumerable<PersonWirtschaftsjahrPoco> GetPersonWirtschaftsjahrByTemplate(IDatabaseConnection connection, PersonWirtschaftsjahrPoco template)
    {
        return ExceptionManager.Process(() =>
        {
            // Permissions are included by default here, because the optional argument is left at
            // true.
            DatabaseConditionResult filterCondition = this.GetPersonWirtschaftsjahrFilterCondition(connection, template);

	        // Both a null result and an empty condition give an empty string, so the query has no
	        // WHERE clause and returns every row the join yields.
	        string condition = filterCondition == null ? "" : string.IsNullOrEmpty(filterCondition.Condition) ? "" : string.Format(" WHERE {0}", filterCondition.Condition);

            // With a condition "[WJ_Id] = @p0", the SQL reads "SELECT <columns> FROM <table><join>
            // WHERE [WJ_Id] = @p0", where the column list comes from the template and the join
            // text is appended directly after the table name.
            string sql = string.Format("SELECT {0} FROM {1}{2}{3}", 
                GetPerson_WirtschaftsjahrDefaulSqlColumsFromTemplate(template), 
				PelriroAllgemeinDataLayerBase.Person_WirtschaftsjahrTableName,
				this.Person_WirtschaftsjahrJoin,
				condition);

	        // The parameter array from the condition result is sent along with the text, and null
	        // is sent when there was no condition result.
	        using (DbDataReader r = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, filterCondition == null ? null : filterCondition.DbParameter))
	        {
	            // ToList reads every row before the reader is disposed; if evaluation were left
	            // lazy, the reader would already be closed when the caller enumerates.
	            return GetAllByTemplate(r, template, this.CreateNewPerson_WirtschaftsjahrPocoByTemplate).ToList();
            }
        }, Enumerable.Empty<PersonWirtschaftsjahrPoco>());
    }
	
    /// <summary>
    /// Returns the result of the query as an andvanced serialized stream.
    /// </summary>
    /// <param name="template">The PersonWirtschaftsjahrPoco instance used as filter.</param>
	/// <param name="extendedDataAction">Custom action used after regular data is serialized.</param> 
    /// <param name="extendedDataContext">Injected into the action. Typically contains the custom data.</param> 
    /// <returns>A stream that receives the result of the query.</returns>
    public System.IO.Stream GetPersonWirtschaftsjahrByTemplateAsStream(PersonWirtschaftsjahrPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
    {
        return ExceptionManager.Process(() =>
        {
            // The stream object comes from the service locator, so its concrete setup is decided
            // by that registration.
            AsyncSerializePocoStream stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

            // The stream is handed a SQL builder, the command type and behaviour, a row mapper and
            // the caller's extended data action and context; it runs the query itself with a
            // connection it supplies.
            stream.InitializeByTemplate(
                delegate(IDatabaseConnection connection)
                {
                    // The filter is built against the connection the stream passes in, using the
                    // same rules as the list query, permissions included.
                    DatabaseConditionResult filterCondition = this.GetPersonWirtschaftsjahrFilterCondition(connection, template);
           
	                // The same empty-string rule as in the list query applies, so a missing filter
	                // drops the WHERE clause.
	                string condition = filterCondition == null ? "" : string.IsNullOrEmpty(filterCondition.Condition) ? "" : string.Format(" WHERE {0}", filterCondition.Condition);

                    // Two statements run in one batch: first a COUNT_BIG(*) over the same table,
                    // join and condition, then the column select with OPTION (FAST 100) appended;
                    // placeholder 0 holds the columns, 1 the table, 2 the join, 3 the condition
                    // and 4 the hint, so the count statement carries no hint.
                    string sql = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", 
                       GetPerson_WirtschaftsjahrDefaulSqlColumsFromTemplate(template),
					   PelriroAllgemeinDataLayerBase.Person_WirtschaftsjahrTableName,
					   this.Person_WirtschaftsjahrJoin,			   
                       condition,
                       " OPTION (FAST 100)");

                    // Both statements share one parameter array, which works because they
                    // reference the same condition parameters.
                    return new Tuple<string, DbParameter[]>(sql, filterCondition == null ? null : filterCondition.DbParameter);
                },
                CommandType.Text, 
                CommandBehavior.Default, 
                (r, p) =>
                {
                    // Each row is mapped through the same factory as the list query, with the
                    // template passed back in and cast to PersonWirtschaftsjahrPoco.
                    return this.CreateNewPerson_WirtschaftsjahrPocoByTemplate(r, (PersonWirtschaftsjahrPoco)p);
                }, 
                extendedDataAction, 
                extendedDataContext,
                template);

            // The stream is returned once it is initialized, and if initialization throws,
            // ExceptionManager.Process returns null instead of a stream.
            return stream;
        }, null);
    }
	#endregion	

    /// <summary>
    /// Returns all Person_Wirtschaftsjahr.
    /// </summary>
    /// <param name="wJ_Id">New parameter of type int.</param>
    /// <returns>A collection of PersonWirtschaftsjahrPoco instances.</returns>
    public IEnumerable<PersonWirtschaftsjahrPoco> GetAllPersonWirtschaftsjahr(int wJ_Id)
    {
        // Failures become an empty sequence, just as in the template query.
        return ExceptionManager.Process(() =>
        {
            using(IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                // The connection is disposed when this call returns; the wJ_Id value is passed to
                // the overload that takes a connection without any check.
                return GetAllPersonWirtschaftsjahr(connection, wJ_Id);
            }
        }, Enumerable.Empty<PersonWirtschaftsjahrPoco>());
    }
#region Helper Methods
	#region Generate Permissions

	/// <summary>
	/// Supplies the permission SQL fragment that the filter method prefixes to the template
	/// condition; an empty string adds no restriction.
	/// </summary>
	private string GeneratePermissionSqlPerson_Wirtschaftsjahr()
	{
		return string.Empty;
	}
 
    #endregion
    #region Default Columns and Get Columns methods

    #region Table: Person_Wirtschaftsjahr

    /// <summary>
    /// Returns the database table column information of table Person_Wirtschaftsjahr.
    /// </summary>
    /// <value>The IDatabaseTableColumnInformation instance.</value>
    public IDatabaseTableColumnInformation GetPerson_WirtschaftsjahrDatabaseTableColumnInformation
    {
	    // Builds the column map on first access and returns the cached field afterwards, so every
	    // filter call shares one instance.
	    get
	    {
            if (_Person_WirtschaftsjahrDatabaseTableColumnInformation == null)
            {
                // The new object is stored in the field before any columns are added, and the
                // column additions fill that same cached instance.
                _Person_WirtschaftsjahrDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                // The table name comes from the same constant the query methods use in their FROM
                // clause.
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.TableName = PelriroAllgemeinDataLayerBase.Person_WirtschaftsjahrTableName;
                // Each key is the plain column name and ColumnName is the bracketed SQL
                // identifier, so the condition creator looks a column up by key and writes the
                // bracketed form into SQL; adding the same key twice would fail on the first
                // access.
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("WJ_Id", new DatabaseColumnInformation { ColumnName = "[WJ_Id]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("PS_Id", new DatabaseColumnInformation { ColumnName = "[PS_Id]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("Zt_Id", new DatabaseColumnInformation { ColumnName = "[Zt_Id]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("Kr_Id", new DatabaseColumnInformation { ColumnName = "[Kr_Id]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("KKr_Id", new DatabaseColumnInformation { ColumnName = "[KKr_Id]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("KKk_Id_1", new DatabaseColumnInformation { ColumnName = "[KKk_Id_1]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("KKk_Id_2", new DatabaseColumnInformation { ColumnName = "[KKk_Id_2]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("KKk_Id_3", new DatabaseColumnInformation { ColumnName = "[KKk_Id_3]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                // Columns marked SmallInt map to DbType.Int16, so their parameters are created as
                // 16-bit values; this one is not nullable.
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("WJ_EUR", new DatabaseColumnInformation { ColumnName = "[WJ_EUR]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("WJ_BuchForm", new DatabaseColumnInformation { ColumnName = "[WJ_BuchForm]", DataType = DbType.Int16, IsNullable = true, SqlDataType = SqlDbType.SmallInt });
                // The only text column is NVarChar and nullable, mapped to DbType.String.
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("WJ_Bezeichnung", new DatabaseColumnInformation { ColumnName = "[WJ_Bezeichnung]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("WJ_Sachkto_von", new DatabaseColumnInformation { ColumnName = "[WJ_Sachkto_von]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("WJ_Sachkto_bis", new DatabaseColumnInformation { ColumnName = "[WJ_Sachkto_bis]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("WJ_Debitor_von", new DatabaseColumnInformation { ColumnName = "[WJ_Debitor_von]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("WJ_Debitor_bis", new DatabaseColumnInformation { ColumnName = "[WJ_Debitor_bis]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("WJ_Kreditor_von", new DatabaseColumnInformation { ColumnName = "[WJ_Kreditor_von]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("WJ_Kreditor_bis", new DatabaseColumnInformation { ColumnName = "[WJ_Kreditor_bis]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("Wj_KostErfassung", new DatabaseColumnInformation { ColumnName = "[Wj_KostErfassung]", DataType = DbType.Int16, IsNullable = true, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("Wj_VerarbKs1", new DatabaseColumnInformation { ColumnName = "[Wj_VerarbKs1]", DataType = DbType.Int16, IsNullable = true, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("Wj_VerarbKs2", new DatabaseColumnInformation { ColumnName = "[Wj_VerarbKs2]", DataType = DbType.Int16, IsNullable = true, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("Wj_VerarbKs3", new DatabaseColumnInformation { ColumnName = "[Wj_VerarbKs3]", DataType = DbType.Int16, IsNullable = true, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("Wj_VerarbKa", new DatabaseColumnInformation { ColumnName = "[Wj_VerarbKa]", DataType = DbType.Int16, IsNullable = true, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("Wj_OPBuchhaltung", new DatabaseColumnInformation { ColumnName = "[Wj_OPBuchhaltung]", DataType = DbType.Int16, IsNullable = true, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("Wj_Personenkonten", new DatabaseColumnInformation { ColumnName = "[Wj_Personenkonten]", DataType = DbType.Int16, IsNullable = true, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("Wj_Istversteuerung", new DatabaseColumnInformation { ColumnName = "[Wj_Istversteuerung]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                // This is the single date column, a nullable DateTime.
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("WJ_Datum", new DatabaseColumnInformation { ColumnName = "[WJ_Datum]", DataType = DbType.DateTime, IsNullable = true, SqlDataType = SqlDbType.DateTime });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("WJ_Mitarbeiter", new DatabaseColumnInformation { ColumnName = "[WJ_Mitarbeiter]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("WJ_Basis", new DatabaseColumnInformation { ColumnName = "[WJ_Basis]", DataType = DbType.Int16, IsNullable = true, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("WJ_KostAufw", new DatabaseColumnInformation { ColumnName = "[WJ_KostAufw]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("WJ_KostErtrag", new DatabaseColumnInformation { ColumnName = "[WJ_KostErtrag]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("WJ_KostPerson", new DatabaseColumnInformation { ColumnName = "[WJ_KostPerson]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                // This column and the ones up to dbFibuLeistungsmonat are mostly not nullable, and
                // their IsNullable flag is passed to the condition creator along with each type.
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("diBuchungskreise", new DatabaseColumnInformation { ColumnName = "[diBuchungskreise]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("diKKK1Zuord", new DatabaseColumnInformation { ColumnName = "[diKKK1Zuord]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("diKKK2Zuord", new DatabaseColumnInformation { ColumnName = "[diKKK2Zuord]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("diKKK3Zuord", new DatabaseColumnInformation { ColumnName = "[diKKK3Zuord]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("flFremdKrId", new DatabaseColumnInformation { ColumnName = "[flFremdKrId]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("dbMitDevisen", new DatabaseColumnInformation { ColumnName = "[dbMitDevisen]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                // Both exchange-difference columns are nullable decimals; no precision or scale is
                // recorded here.
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("dzKursDiffErtrag", new DatabaseColumnInformation { ColumnName = "[dzKursDiffErtrag]", DataType = DbType.Decimal, IsNullable = true, SqlDataType = SqlDbType.Decimal });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("dzKursDiffAufwand", new DatabaseColumnInformation { ColumnName = "[dzKursDiffAufwand]", DataType = DbType.Decimal, IsNullable = true, SqlDataType = SqlDbType.Decimal });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("diLenFibuendnr", new DatabaseColumnInformation { ColumnName = "[diLenFibuendnr]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("dbEingabeFibuendnr", new DatabaseColumnInformation { ColumnName = "[dbEingabeFibuendnr]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("diGewinneinkunftsart", new DatabaseColumnInformation { ColumnName = "[diGewinneinkunftsart]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("dbKoreMitLeistungsmonat", new DatabaseColumnInformation { ColumnName = "[dbKoreMitLeistungsmonat]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("dbGutschrMitFaell", new DatabaseColumnInformation { ColumnName = "[dbGutschrMitFaell]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("dlWJTyp", new DatabaseColumnInformation { ColumnName = "[dlWJTyp]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("dbKkeErweitert", new DatabaseColumnInformation { ColumnName = "[dbKkeErweitert]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                _Person_WirtschaftsjahrDatabaseTableColumnInformation.Columns.Add("dbFibuLeistungsmonat", new DatabaseColumnInformation { ColumnName = "[dbFibuLeistungsmonat]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
           }    
		   
		    // After the first call this returns the already populated instance without rebuilding
		    // it.
		    return _Person_WirtschaftsjahrDatabaseTableColumnInformation;			
        }
	}
	#endregion

    #endregion
#endregion
#endregion
}                            
#endregion
}
