/*
 * Reads, upserts and deletes rows of [dbo].[tBank_Kommunikation], keyed by the pair flBank and
 * flKommunikation, and maps BankAnsprechpartner rows from a reader. Each read comes in two forms:
 * a list form, where the overload without a connection opens one, calls the overload that takes a
 * connection and returns a finished list, and a stream form, which gets an
 * AsyncSerializePocoStream and hands it SQL text, a parameter factory and a row mapper. Stream SQL
 * has two statements: a COUNT_BIG count, then the rows with OPTION (FAST 100). Reads run inside
 * ExceptionManager.Process with an empty sequence or null as second argument. Upserts build a
 * fresh command per poco, using only the columns that poco reports as valid.
 */
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
  public abstract partial class PelriroAllgemeinDataLayerBase
  {
    public Stream GetBankKommunikationByTemplateAsStream(BankKommunikationPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
    {
      // Unlike the other stream reads, this one builds its SQL inside a callback that receives a
      // connection, because the filter and its parameters come from that connection and the
      // template.
      return ExceptionManager.Process(() =>
      {
        var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
        result.InitializeByTemplate(connection =>
        {
          var condition = GetBankKommunikationFilterCondition(connection, template, true);
          // A null condition or an empty Condition string gives no WHERE at all; a Condition of "x
          // = @p" gives " WHERE x = @p".
          var filter = condition == null ? "" : string.IsNullOrEmpty(condition.Condition) ? "" : string.Format(" WHERE {0}", condition.Condition);
          // Both statements here include the join text and the same filter, the column list comes
          // from the template, and no ORDER BY is added.
          var commandText = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", GettBank_KommunikationDefaulSqlColumsFromTemplate(template), tBank_KommunikationTableName, tBank_KommunikationJoin, filter, " OPTION (FAST 100)");
          // The parameters travel with the SQL text, so they always match the filter the text
          // contains; null means the statement has no parameters.
          return Tuple.Create(commandText, condition == null ? null : condition.DbParameter);
        }, CommandType.Text, CommandBehavior.Default, (DbDataReader reader, object pocoTemplate) => CreateNewtBank_KommunikationPocoByTemplate(reader, (BankKommunikationPoco)pocoTemplate), extendedDataAction, extendedDataContext, template);
        // The stream is returned already configured; the SQL inside the callback runs only when
        // the stream asks for it.
        return result;
      }, null);
    }

    public IEnumerable<BankKommunikationPoco> GetAllBankKommunikation(int flBank, int flKommunikation)
    {
      return ExceptionManager.Process(() =>
      {
        // Disposing the connection here is fine, because the inner overload hands back a list that
        // is already complete.
        using (var connection = DatabaseConnectionsManager.CreateConnection())
        {
          return GetAllBankKommunikation(connection, flBank, flKommunikation);
        }
      }, Enumerable.Empty<BankKommunikationPoco>());
    }

    public IEnumerable<BankKommunikationPoco> GetAllBankKommunikation(IDatabaseConnection connection, int flBank, int flKommunikation)
    {
      return ExceptionManager.Process(() =>
      {
        // The permission text is appended directly after the key condition, with no separator
        // added here.
        var permission = GeneratePermissionSqltBank_Kommunikation();
        // An empty string goes in; ORDER BY is written only when the override returns something
        // non-empty.
        var orderBy = GettBank_KommunikationOrderBy("");
        // Placeholders in order: columns, table, join, the WHERE keyword, the key condition,
        // permission, the ORDER BY keyword and the order text.
        var commandText = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
          tBank_KommunikationDefaulSqlColums
          , tBank_KommunikationTableName
          , tBank_KommunikationJoin
          , " WHERE "
          , "[dbo].[tBank_Kommunikation].[flBank] = @flBank AND [dbo].[tBank_Kommunikation].[flKommunikation] = @flKommunikation"
          , permission
          , string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "
          , orderBy);

        // The values come from lambdas capturing the method arguments; both parameters are Int32
        // with size 4 and precision 10.
        using (var dataReader = connection.ExecuteReader(commandText, CommandType.Text, CommandBehavior.Default, connection.CreateParameter("@flBank", () => flBank, DbType.Int32, 4, 10, 0), connection.CreateParameter("@flKommunikation", () => flKommunikation, DbType.Int32, 4, 10, 0)))
        {
          // ToList reads every row before the using block disposes the reader, so callers never
          // enumerate a closed reader.
          return GetAll(dataReader, IstBank_Kommunikation, CreateNewtBank_KommunikationPoco).ToList();
        }
      }, Enumerable.Empty<BankKommunikationPoco>());
    }

    public Stream GetAllBankKommunikationAsStream(int flBank, int flKommunikation, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
    {
      return ExceptionManager.Process(() =>
      {
        var permission = GeneratePermissionSqltBank_Kommunikation();
        var orderBy = GettBank_KommunikationOrderBy("");
        // Index map: {0} table, {1} columns, {2} join, {3} WHERE, {4} key condition, {5}
        // permission, {6} ORDER BY keyword, {7} order text, {8} query hint. The count statement
        // uses only {0}{3}{4}{5}, so it leaves out the join and the ordering.
        var commandText = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}"
          , tBank_KommunikationTableName
          , tBank_KommunikationDefaulSqlColums
          , tBank_KommunikationJoin
          , " WHERE "
          , "[dbo].[tBank_Kommunikation].[flBank] = @flBank AND [dbo].[tBank_Kommunikation].[flKommunikation] = @flKommunikation", permission
          , string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "
          , orderBy
          , " OPTION (FAST 100)");
        var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
        // The parameters come from a factory that takes a connection, so they are created on
        // whatever connection the stream later uses; the final argument is null because this read
        // has no template.
        result.Initialize(commandText, CommandType.Text, CommandBehavior.Default, connection => new DbParameter[] { connection.CreateParameter("@flBank", () => flBank, DbType.Int32, 4, 10, 0), connection.CreateParameter("@flKommunikation", () => flKommunikation, DbType.Int32, 4, 10, 0) }, (Func<DbDataReader, object>)(CreateNewtBank_KommunikationPoco), extendedDataAction, extendedDataContext, null);
        return result;
      }, null);
    }

    public IEnumerable<BankKommunikationPoco> GetAllBankKommunikation()
    {
      return ExceptionManager.Process(() =>
      {
        using (var connection = DatabaseConnectionsManager.CreateConnection())
        {
          return GetAllBankKommunikation(connection);
        }
      }, Enumerable.Empty<BankKommunikationPoco>());
    }

    public IEnumerable<BankKommunikationPoco> GetAllBankKommunikation(IDatabaseConnection connection)
    {
      return ExceptionManager.Process(() =>
      {
        var permission = GeneratePermissionSqltBank_Kommunikation();
        var orderBy = GettBank_KommunikationOrderBy("");
        // Passing string.Empty for the WHERE keyword and the condition keeps the same eight-slot
        // format as the filtered reads, so the permission text follows the join directly.
        var commandText = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}"
          , tBank_KommunikationDefaulSqlColums
          , tBank_KommunikationTableName
          , tBank_KommunikationJoin
          , string.Empty
          , string.Empty
          , permission
          , string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "
          , orderBy);

        using (var dataReader = connection.ExecuteReader(commandText, CommandType.Text, CommandBehavior.Default))
        {
          return GetAll(dataReader, IstBank_Kommunikation, CreateNewtBank_KommunikationPoco).ToList();
        }
      }, Enumerable.Empty<BankKommunikationPoco>());
    }

    public Stream GetAllBankKommunikationAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
    {
      return ExceptionManager.Process(() =>
      {
        var permission = GeneratePermissionSqltBank_Kommunikation();
        var orderBy = GettBank_KommunikationOrderBy("");
        var commandText = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}"
          , tBank_KommunikationTableName
          , tBank_KommunikationDefaulSqlColums
          , tBank_KommunikationJoin
          , string.Empty, string.Empty
          , permission
          , string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "
          , orderBy
          , " OPTION (FAST 100)");
        var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
        // This statement has no parameters, so the factory returns an empty array and not null.
        result.Initialize(commandText, CommandType.Text, CommandBehavior.Default, connection => new DbParameter[] { }, (Func<DbDataReader, object>)CreateNewtBank_KommunikationPoco, extendedDataAction, extendedDataContext, null);
        return result;
      }, null);
    }

    public IEnumerable<BankKommunikationPoco> GetAllBankKommunikationByBankId(int flBank)
    {
      return ExceptionManager.Process(() =>
      {
        using (var connection = DatabaseConnectionsManager.CreateConnection())
        {
          // Same shape as the two-key overload, filtered on flBank alone.
          return GetAllBankKommunikationByBankId(connection, flBank);
        }
      }, Enumerable.Empty<BankKommunikationPoco>());
    }

    public IEnumerable<BankKommunikationPoco> GetAllBankKommunikationByBankId(IDatabaseConnection connection, int flBank)
    {
      return ExceptionManager.Process(() =>
      {
        var permission = GeneratePermissionSqltBank_Kommunikation();
        var orderBy = GettBank_KommunikationOrderBy("");
        // Each row of the bank is returned, whatever its flKommunikation, in the order from
        // GettBank_KommunikationOrderBy.
        var commandText = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}"
          , tBank_KommunikationDefaulSqlColums
          , tBank_KommunikationTableName
          , tBank_KommunikationJoin
          , " WHERE "
          , "[dbo].[tBank_Kommunikation].[flBank] = @flBank"
          , permission
          , string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "
          , orderBy);

        using (var dataReader = connection.ExecuteReader(commandText, CommandType.Text, CommandBehavior.Default, connection.CreateParameter("@flBank", () => flBank, DbType.Int32, 4, 10, 0)))
        {
          return GetAll(dataReader, IstBank_Kommunikation, CreateNewtBank_KommunikationPoco).ToList();
        }
      }, Enumerable.Empty<BankKommunikationPoco>());
    }

    public Stream GetAllBankKommunikationByBankIdAsStream(int flBank, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
    {
      return ExceptionManager.Process(() =>
      {
        var permission = GeneratePermissionSqltBank_Kommunikation();
        var orderBy = GettBank_KommunikationOrderBy("");
        // The count statement again drops the join ({2}) and the ordering but keeps the flBank
        // filter and the permission.
        var commandText = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}"
          , tBank_KommunikationTableName
          , tBank_KommunikationDefaulSqlColums
          , tBank_KommunikationJoin
          , " WHERE "
          , "[dbo].[tBank_Kommunikation].[flBank] = @flBank", permission
          , string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "
          , orderBy
          , " OPTION (FAST 100)");
        var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
        result.Initialize(commandText, CommandType.Text, CommandBehavior.Default, connection => new DbParameter[] { connection.CreateParameter("@flBank", () => flBank, DbType.Int32, 4, 10, 0) }, (Func<DbDataReader, object>)(CreateNewtBank_KommunikationPoco), extendedDataAction, extendedDataContext, null);
        return result;
      }, null);
    }

    /// <summary>
    /// Builds one parameterized MERGE (SQL Server 10 and later) or IF-guarded INSERT whose text
    /// depends only on which columns this poco reports as valid.
    /// </summary>
    private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, BankKommunikationPoco poco)
    {
      // isFirst turns true once a column has been written, so every later column gets a leading ",
      // "; it is reset before each new list.
      var commandText = new StringBuilder();
      var isFirst = false;
      // @tmpTab collects the OUTPUT rows, and the final SELECT returns them to the caller as the
      // result set.
      commandText.Append("DECLARE @tmpTab table(");
      commandText.Append("[flBank] int");
      commandText.Append(",[flKommunikation] int");
      commandText.Append(",[RowVersion] binary(8)");
      commandText.Append("); ");
      // On a server whose major version is 10 or higher the text uses MERGE; on older servers it
      // uses the IF-guarded INSERT.
      if (connection.GetDatabaseVersion().Major >= 10)
      {
        commandText.Append("MERGE [dbo].[tBank_Kommunikation] ");
        // The source row holds only the parameters this poco marks as valid, each aliased to its
        // column name.
        commandText.Append("USING (SELECT ");
        if (poco.GetIsValidFast(@"flBank"))
        {
          commandText.Append(isFirst ? ", " : "");
          commandText.Append(@"@flBank AS [flBank]");
          isFirst = true;
        }
        if (poco.GetIsValidFast(@"flKommunikation"))
        {
          commandText.Append(isFirst ? ", " : "");
          commandText.Append(@"@flKommunikation AS [flKommunikation]");
          isFirst = true;
        }
        if (poco.GetIsValidFast(@"RowVersion"))
        {
          commandText.Append(isFirst ? ", " : "");
          commandText.Append(@"@RowVersion AS [RowVersion]");
          isFirst = true;
        }
        commandText.Append(") [source] ");
        commandText.Append(" ON [dbo].[tBank_Kommunikation].[flBank] = [source].[flBank]");
        commandText.Append(" AND [dbo].[tBank_Kommunikation].[flKommunikation] = [source].[flKommunikation]");
        // There is no WHEN MATCHED clause, so an existing row with the same keys is not changed
        // and produces no OUTPUT row; the caller then gets an empty result.
        commandText.Append(" WHEN NOT MATCHED THEN INSERT(");
        isFirst = false;
        // RowVersion is never in the insert column list; only the two key columns can be written.
        if (poco.GetIsValidFast(@"flBank"))
        {
          commandText.Append(isFirst ? ", " : "");
          commandText.Append(@"[flBank]");
          isFirst = true;
        }
        if (poco.GetIsValidFast(@"flKommunikation"))
        {
          commandText.Append(isFirst ? ", " : "");
          commandText.Append(@"[flKommunikation]");
          isFirst = true;
        }
        commandText.Append(") VALUES (");
        isFirst = false;
        if (poco.GetIsValidFast(@"flBank"))
        {
          commandText.Append(isFirst ? ", " : "");
          commandText.Append(@"@flBank");
          isFirst = true;
        }
        if (poco.GetIsValidFast(@"flKommunikation"))
        {
          commandText.Append(isFirst ? ", " : "");
          commandText.Append(@"@flKommunikation");
          isFirst = true;
        }
        commandText.Append(") OUTPUT ");
        // With insert as the only action, Deleted is null and COALESCE picks the Inserted value.
        commandText.Append("COALESCE(Inserted.[flBank], Deleted.[flBank]) AS [flBank]");
        commandText.Append(",COALESCE(Inserted.[flKommunikation], Deleted.[flKommunikation]) AS [flKommunikation]");
        commandText.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
        commandText.Append(" INTO @tmpTab; ");
        commandText.Append(@"SELECT * FROM @tmpTab; ");
      }
      else
      {
        // @tmpTab was just declared and is still empty here, so whether the insert runs depends on
        // the key lookup that follows.
        commandText.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
        commandText.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[tBank_Kommunikation] ");
        commandText.Append(" WHERE [dbo].[tBank_Kommunikation].[flBank] = @flBank");
        commandText.Append(" AND [dbo].[tBank_Kommunikation].[flKommunikation] = @flKommunikation");
        commandText.Append(")");
        // The insert runs only when no row has both keys, the same outcome the MERGE branch gives.
        commandText.Append("INSERT INTO [dbo].[tBank_Kommunikation](");
        isFirst = false;
        if (poco.GetIsValidFast(@"flBank"))
        {
          commandText.Append(isFirst ? ", " : "");
          commandText.Append(@"[dbo].[tBank_Kommunikation].[flBank]");
          isFirst = true;
        }
        if (poco.GetIsValidFast(@"flKommunikation"))
        {
          commandText.Append(isFirst ? ", " : "");
          commandText.Append(@"[dbo].[tBank_Kommunikation].[flKommunikation]");
          isFirst = true;
        }
        // In T-SQL an INSERT's OUTPUT ... INTO clause must come before VALUES, which is why it is
        // appended here.
        commandText.Append(") OUTPUT ");
        commandText.Append("Inserted.[flBank] AS [flBank]");
        commandText.Append(",Inserted.[flKommunikation] AS [flKommunikation]");
        commandText.Append(",Inserted.[RowVersion] AS [RowVersion]");
        commandText.Append(" INTO @tmpTab ");
        commandText.Append("VALUES (");
        isFirst = false;
        if (poco.GetIsValidFast(@"flBank"))
        {
          commandText.Append(isFirst ? ", " : "");
          commandText.Append(@"@flBank");
          isFirst = true;
        }
        if (poco.GetIsValidFast(@"flKommunikation"))
        {
          commandText.Append(isFirst ? ", " : "");
          commandText.Append(@"@flKommunikation");
          isFirst = true;
        }
        commandText.Append("); ");
        commandText.Append(@"SELECT * FROM @tmpTab;");
      }
      // Parameters are declared for the same valid columns, in the same order, with no values;
      // InsertOrUpdatePreparedBankKommunikation assigns the values after Prepare.
      var dbParameterList = new List<DbParameter>();
      if (poco.GetIsValidFast(@"flBank"))
           dbParameterList.Add(connection.CreateParameter("@flBank", DbType.Int32, 4, 10, 0));
      if (poco.GetIsValidFast(@"flKommunikation"))
           dbParameterList.Add(connection.CreateParameter("@flKommunikation", DbType.Int32, 4, 10, 0));
      if (poco.GetIsValidFast(@"RowVersion"))
           dbParameterList.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));
      return connection.CreateCommand(commandText.ToString(), CommandType.Text, dbParameterList.ToArray());
    }

    public BankKommunikationPoco InsertOrUpdateBankKommunikation(BankKommunikationPoco poco)
    {
      // FirstOrDefault returns null when the statement outputs no row, for example when the MERGE
      // finds an existing row with the same keys.
      return InsertOrUpdatePreparedBankKommunikation(poco.AsEnumerable()).FirstOrDefault();
    }

    public BankKommunikationPoco InsertOrUpdateBankKommunikation(IDatabaseConnection connection, BankKommunikationPoco poco)
    {
      // FirstOrDefault stops the lazy upsert after the first poco; the iterator's finally block
      // still disposes the command.
      return InsertOrUpdatePreparedBankKommunikation(connection, poco.AsEnumerable()).FirstOrDefault();
    }

    public IEnumerable<BankKommunikationPoco> InsertOrUpdatePreparedBankKommunikation(IEnumerable<BankKommunikationPoco> pocos)
    {
      using (var connection = DatabaseConnectionsManager.CreateConnection())
      {
        // ToList runs the lazy iterator to the end while the connection is open; without it, the
        // connection would be disposed before any row was written.
        return InsertOrUpdatePreparedBankKommunikation(connection, pocos).ToList();
      }
    }

    /// <summary>
    /// This is an iterator: no command is built or executed until the caller enumerates, and each
    /// poco is written only as the enumeration reaches it.
    /// </summary>
    public IEnumerable<BankKommunikationPoco> InsertOrUpdatePreparedBankKommunikation(IDatabaseConnection connection, IEnumerable<BankKommunikationPoco> pocos)
    {
      IDatabaseCommand preparedCommand = null;
      try
      {
        foreach (var poco in pocos)
        {
          // The command is built from each poco's own valid fields, so no row reuses another row's
          // values. An empty sequence creates no command and yields nothing.
          if (preparedCommand != null)
          {
            // The previous poco's command is disposed before a new one is built, so at most one
            // command is open at a time.
            preparedCommand.Dispose();
          }
          preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
          // Prepare runs on every new command, because each poco can produce a different text.
          preparedCommand.Prepare();
          // Only columns valid on this poco are assigned.
          if (poco.GetIsValidFast(@"flBank")) preparedCommand["@flBank"] = poco.flBank;
          if (poco.GetIsValidFast(@"flKommunikation")) preparedCommand["@flKommunikation"] = poco.flKommunikation;
          if (poco.GetIsValidFast(@"RowVersion")) preparedCommand["@RowVersion"] = poco.RowVersion;
          // The reader returns what the statement wrote, as the OUTPUT rows from @tmpTab.
          using (var dataReader = connection.ExecuteReader(preparedCommand))
          {
            // ToList reads every output row before the first yield, so the rows are fully read
            // before any caller code runs between yields.
            foreach (var dataPoco in GetAll(dataReader, IstBank_Kommunikation, CreateNewtBank_KommunikationPoco).ToList())
            {
              yield return dataPoco;
            }
          }
        }
      }
      finally
      {
        // finally also runs when the caller stops enumerating early and disposes the enumerator,
        // so the last command is disposed in that case too.
        if (preparedCommand != null)
          preparedCommand.Dispose();
      }
    }

    public void DeletePreparedBankKommunikation(IEnumerable<BankKommunikationPoco> pocos)
    {
      using (var connection = DatabaseConnectionsManager.CreateConnection())
      {
        DeletePreparedBankKommunikation(connection, pocos);
      }
    }

    public void DeletePreparedBankKommunikation(IDatabaseConnection connection, IEnumerable<BankKommunikationPoco> pocos)
    {
      // The text is fixed, with both keys in the WHERE clause, so one prepared command can be used
      // for every poco.
      var commandText = @"DELETE FROM [dbo].[tBank_Kommunikation]  
                           WHERE [dbo].[tBank_Kommunikation].[flBank] = @flBank
                             AND [dbo].[tBank_Kommunikation].[flKommunikation] = @flKommunikation
                            ";

      // The parameters are created once without values; each poco's keys are assigned just before
      // its execution.
      using (var preparedCommand = connection.CreateCommand(commandText, CommandType.Text, connection.CreateParameter("@flBank", DbType.Int32, 4, 10, 0), connection.CreateParameter("@flKommunikation", DbType.Int32, 4, 10, 0)))
      {
        preparedCommand.Prepare();
        // The action sets both keys from the poco it receives and runs the delete; a poco with no
        // matching row affects zero rows, and the affected count is not checked.
        pocos.AllExecute(p =>
        {
          preparedCommand["@flBank"] = p.flBank;
          preparedCommand["@flKommunikation"] = p.flKommunikation;
          connection.ExecuteNonQuery(preparedCommand);
        });
      }
    }

    public int? GetLookupIdBankKommunikation(bool startTransaction)
    {
      // The connection lives only as long as this call; startTransaction is passed on unchanged.
      using (var connection = DatabaseConnectionsManager.CreateConnection())
      {
        return GetLookupIdBankKommunikation(connection, startTransaction);
      }
    }

    public int? GetLookupIdBankKommunikation(IDatabaseConnection connection, bool startTransaction)
    {
       // The table name goes to the shared GetLookupId helper as a literal string.
       return GetLookupId(connection, "tBank_Kommunikation", startTransaction);
    }
    /// <summary>
    /// By default nothing is joined; an override returns join text for the BankAnsprechpartner
    /// queries, which follows the table name directly.
    /// </summary>
    protected virtual string tBankAnsprechpartnerJoin => "";
    /// <summary>
    /// By default the order text passes through unchanged, so an empty input means no ordering.
    /// </summary>
    protected virtual string GettBankAnsprechpartnerOrderBy(string orderBy) => orderBy;

    /// <summary>
    /// Reads columns by name, not position, so the SELECT list can change its column order;
    /// dbDefault is read as a 16-bit integer and RowVersion as binary.
    /// </summary>
    protected BankAnsprechpartnerPoco CreateNewtBankAnsprechpartnerPoco(DbDataReader dbDataReader)
    {
      var result = new BankAnsprechpartnerPoco()
      {
        idBankAsp = dbDataReader.GetInt32("idBankAsp"),
       flBank = dbDataReader.GetInt32("flBank"),
       flPlIDAsp = dbDataReader.GetInt32("flPlIDAsp"),
       dbDefault = dbDataReader.GetInt16("dbDefault"),
       flZeit = dbDataReader.GetInt32("flZeit"),
       RowVersion = dbDataReader.GetBinary("RowVersion")
      };
      // The poco is returned as set by the initializer, with no further validation.
      return result;
    }
  }
}
