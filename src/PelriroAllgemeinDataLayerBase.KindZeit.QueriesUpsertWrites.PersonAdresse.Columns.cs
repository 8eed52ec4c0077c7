using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.IO;
using System.Text;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
  public abstract partial class PelriroAllgemeinDataLayerBase
  {
    #region Properties für Kind_Zeit


    #endregion Properties für Kind_Zeit

    #region Methoden für POCO KindZeitPoco

    /// <summary>
    /// Funktion für das Suchen aller KindZeitPoco-Datensätze über den übergebenen Suchkriterien
    /// </summary>
    /// <param name="connection">Die Datenbankconnection.</param>
    /// <param name="template">Die Suchkriterien worüber gesucht wird.</param>
    /// <returns>Liste mit gefundenen KindZeitPocos</returns>
    public IEnumerable<KindZeitPoco> GetKindZeitByTemplate(IDatabaseConnection connection, KindZeitPoco template)
    {
      return ExceptionManager.Process(() =>
      {
        DatabaseConditionResult filterCondition = GetKindZeitFilterCondition(connection, template, true);
        // An absent filter or an empty condition both give no WHERE clause, which returns every
        // row of the table, with no permission SQL added here.
        string __filter = filterCondition == null ? "" : (String.IsNullOrEmpty(filterCondition.Condition) ? "" : String.Format(" WHERE {0}", filterCondition.Condition));
        string __sql = String.Format("SELECT {0} FROM {1}{2}{3}",
          GetKind_ZeitDefaulSqlColumsFromTemplate(template), Kind_ZeitTableName,
          Kind_ZeitJoin, __filter);

        // Parameters come from the filter condition; with no condition no parameters are passed.
        using (DbDataReader __reader = connection.ExecuteReader(__sql, CommandType.Text, CommandBehavior.Default,
          filterCondition == null ? null : filterCondition.DbParameter))
        {
          // ToList reads every row before the reader is disposed at the end of the using block.
          return GetAllByTemplate(__reader, template, CreateNewKind_ZeitPocoByTemplate).ToList();
        }
      }, Enumerable.Empty<KindZeitPoco>());
    }

    /// <summary>
    /// Funktion für das Suchen aller KindZeitPoco-Datensätze über den übergebenen Suchkriterien als Stream
    /// </summary>
    /// <param name="template">Die Suchkriterien worüber gesucht wird.</param>
    /// <param name="extendedDataAction">CallBack-Methode zum Ausführen von zusätzlichen Operationen für einen Poco (Übergabeparameter object = Datensatzobjekt, object - Datenbankdatensatz).</param>
    /// <param name="extendedDataContext">Kontext Daten der Aufrufenden Methode.</param>
    /// <returns>Ein Stream</returns>
    public Stream GetKindZeitByTemplateAsStream(KindZeitPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
    {
      return ExceptionManager.Process(() =>
      {
        var __target = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
        // The SQL is built inside the callback because the filter condition needs the connection
        // the stream itself opens.
        __target.InitializeByTemplate((connection) =>
        {
          DatabaseConditionResult filterCondition = GetKindZeitFilterCondition(connection, template, true);
          string __filter = filterCondition == null ? "" : (String.IsNullOrEmpty(filterCondition.Condition) ? "" : String.Format(" WHERE {0}", filterCondition.Condition));
          // The first statement returns the total row count for the stream and the second the rows
          // themselves; both reuse the same FROM, JOIN and filter text so the count matches the
          // data. FAST 100 asks the server to return the first rows quickly.
          string __sql = String.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", GetKind_ZeitDefaulSqlColumsFromTemplate(template), Kind_ZeitTableName, Kind_ZeitJoin, __filter, " OPTION (FAST 100)");
          
          return Tuple.Create(__sql,
            (filterCondition == null ? null : filterCondition.DbParameter));
        }, CommandType.Text, CommandBehavior.Default, (r, p) => CreateNewKind_ZeitPocoByTemplate(r, (KindZeitPoco)p), extendedDataAction, extendedDataContext, template);

        return __target;
      }, null);
    }

    /// <summary>
    /// Funktion für das Suchen aller KindZeitPoco-Datensätze
    /// </summary>
    /// <param name="pl_Id">Übergabewert für Pl_Id</param>
    /// <param name="zt_Id">Übergabewert für Zt_Id</param>
    /// <returns>Liste mit gefundenen KindZeitPocos</returns>
    public IEnumerable<KindZeitPoco> GetAllKindZeit(int pl_Id, int zt_Id)
    {
      return ExceptionManager.Process(() =>
      {
        using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
        {
          return GetAllKindZeit(connection, pl_Id, zt_Id);
        }
      }, Enumerable.Empty<KindZeitPoco>());
    }

    /// <summary>
    /// Funktion für das Suchen aller KindZeitPoco-Datensätze
    /// </summary>
    /// <param name="connection">Die Datenbankconnection.</param>
    /// <param name="pl_Id">Übergabewert für Pl_Id</param>
    /// <param name="zt_Id">Übergabewert für Zt_Id</param>
    /// <returns>Liste mit gefundenen KindZeitPocos</returns>
    public IEnumerable<KindZeitPoco> GetAllKindZeit(IDatabaseConnection connection, int pl_Id, int zt_Id)
    {
      return ExceptionManager.Process(() =>
      {
        // The permission SQL is appended directly after the key condition, so it must begin with
        // its own connector such as AND.
        string __permissionSql = GeneratePermissionSqlKind_Zeit();
        string __orderBy = GetKind_ZeitOrderBy("");
        string __sql = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
          Kind_ZeitDefaulSqlColums, Kind_ZeitTableName, Kind_ZeitJoin, " WHERE ", "[dbo].[Kind_Zeit].[Pl_Id] = @Pl_Id AND [dbo].[Kind_Zeit].[Zt_Id] = @Zt_Id", __permissionSql, String.IsNullOrEmpty(__orderBy) ? "" : " ORDER BY ", __orderBy);
        using (DbDataReader __reader = connection.ExecuteReader(__sql, CommandType.Text, CommandBehavior.Default, connection.CreateParameter("@Pl_Id", () => pl_Id, DbType.Int32, 4, 10, 0),
          connection.CreateParameter("@Zt_Id", () => zt_Id, DbType.Int32, 4, 10, 0)))
        {
          return GetAll(__reader, IsKind_Zeit, CreateNewKind_ZeitPoco)
          .ToList();
        }
      }, Enumerable.Empty<KindZeitPoco>());
    }

    /// <summary>
    /// Funktion für das Suchen aller KindZeitPoco-Datensätze als Stream
    /// </summary>
    /// <param name="pl_Id">Übergabewert für Pl_Id</param>
    /// <param name="zt_Id">Übergabewert für Zt_Id</param>
    /// <param name="extendedDataAction">CallBack-Methode zum Ausführen von zusätzlichen Operationen für einen Poco (Übergabeparameter object = Datensatzobjekt, object - Datenbankdatensatz).</param>
    /// <param name="extendedDataContext">Kontext Daten der Aufrufenden Methode.</param>
    /// <returns>Ein AsyncSerializePocoStream</returns>
    public Stream GetAllKindZeitAsStream(int pl_Id, int zt_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
    {
      return ExceptionManager.Process(() =>
      {
        string __permissionSql = GeneratePermissionSqlKind_Zeit();
        string __orderBy = GetKind_ZeitOrderBy("");
        // The count statement leaves out the JOIN and ORDER BY but keeps the WHERE and permission
        // text, so a JOIN that narrows rows would make the count differ from the data.
        string __sql = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", Kind_ZeitTableName,
          Kind_ZeitDefaulSqlColums, Kind_ZeitJoin, " WHERE ", "[dbo].[Kind_Zeit].[Pl_Id] = @Pl_Id AND [dbo].[Kind_Zeit].[Zt_Id] = @Zt_Id", __permissionSql, String.IsNullOrEmpty(__orderBy) ? "" : " ORDER BY ", __orderBy, " OPTION (FAST 100)");

        var __target = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
        // The parameter factory runs against the stream's own connection, so fresh parameters are
        // created there and not shared with this method.
        __target.Initialize(__sql, CommandType.Text, CommandBehavior.Default, (connection) => new DbParameter[] {        connection.CreateParameter("@Pl_Id", () => pl_Id, DbType.Int32, 4, 10, 0),
        connection.CreateParameter("@Zt_Id", () => zt_Id, DbType.Int32, 4, 10, 0)
}, (r) => CreateNewKind_ZeitPoco(r),
        extendedDataAction, extendedDataContext);
        return __target;
      }, null);
    }

    /// <summary>
    /// Funktion für das Suchen aller KindZeitPoco-Datensätze
    /// </summary>
    /// <returns>Liste mit gefundenen KindZeitPocos</returns>
    public IEnumerable<KindZeitPoco> GetAllKindZeit()
    {
      return ExceptionManager.Process(() =>
      {
        using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
        {
          return GetAllKindZeit(connection);
        }
      }, Enumerable.Empty<KindZeitPoco>());
    }

    /// <summary>
    /// Funktion für das Suchen aller KindZeitPoco-Datensätze
    /// </summary>
    /// <param name="connection">Die Datenbankconnection.</param>
    /// <returns>Liste mit gefundenen KindZeitPocos</returns>
    public IEnumerable<KindZeitPoco> GetAllKindZeit(IDatabaseConnection connection)
    {
      return ExceptionManager.Process(() =>
      {
        string __permissionSql = GeneratePermissionSqlKind_Zeit();
        string __orderBy = GetKind_ZeitOrderBy("");
        // With no key filter, no WHERE is written, so the permission SQL follows the table name
        // directly and has to bring its own WHERE or JOIN.
        string __sql = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
          Kind_ZeitDefaulSqlColums, Kind_ZeitTableName, Kind_ZeitJoin, "", "", __permissionSql, String.IsNullOrEmpty(__orderBy) ? "" : " ORDER BY ", __orderBy);
        using (DbDataReader __reader = connection.ExecuteReader(__sql, CommandType.Text, CommandBehavior.Default))
        {
          return GetAll(__reader, IsKind_Zeit, CreateNewKind_ZeitPoco)
          .ToList();
        }
      }, Enumerable.Empty<KindZeitPoco>());
    }

    /// <summary>
    /// Funktion für das Suchen aller KindZeitPoco-Datensätze als Stream
    /// </summary>
    /// <param name="extendedDataAction">CallBack-Methode zum Ausführen von zusätzlichen Operationen für einen Poco (Übergabeparameter object = Datensatzobjekt, object - Datenbankdatensatz).</param>
    /// <param name="extendedDataContext">Kontext Daten der Aufrufenden Methode.</param>
    /// <returns>Ein AsyncSerializePocoStream</returns>
    public Stream GetAllKindZeitAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
    {
      return ExceptionManager.Process(() =>
      {
        string __permissionSql = GeneratePermissionSqlKind_Zeit();
        string __orderBy = GetKind_ZeitOrderBy("");
        // The same count and data pair as the filtered stream, with an empty parameter array
        // because the statement has no placeholders.
        string __sql = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", Kind_ZeitTableName,
          Kind_ZeitDefaulSqlColums, Kind_ZeitJoin, "", "", __permissionSql, String.IsNullOrEmpty(__orderBy) ? "" : " ORDER BY ", __orderBy, " OPTION (FAST 100)");

        var __target = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
        __target.Initialize(__sql, CommandType.Text, CommandBehavior.Default, (connection) => new DbParameter[] { }, (r) => CreateNewKind_ZeitPoco(r),
        extendedDataAction, extendedDataContext);
        return __target;
      }, null);
    }

    /// <summary>
    /// Erstellt für das DBCommand für die übergebene Connection und Kind_Zeit POCO.
    /// </summary>
    /// <param name="connection">Die DB Connection für welche dieser Command erstellt wird</param>
    /// <param name="poco">Das übergebene Kind_Zeit POCO</param>
    /// <returns>Ein IDatabaseCommand</returns>
    static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, KindZeitPoco poco)
    {
      StringBuilder __sql = new StringBuilder();
      // Despite its name, this flag is true once at least one item has been written; it controls
      // whether a ", " separator is emitted and is reset before each new list.
      bool __isFirst = false;
      __sql.Append(@"DECLARE @tmpTab table(");
      __sql.Append("[Pl_Id] int");
      __sql.Append(",[Zt_Id] int");
      __sql.Append(",[dbSteuerrelevant] smallint");
      __sql.Append("); ");

      // The MERGE branch only runs when the server reports major version 10 or higher; older
      // servers take the UPDATE-then-INSERT path below, so both branches must be kept in step when
      // a column is added.
      if (connection.GetDatabaseVersion().Major >= 10)
      {
        __sql.Append(@"MERGE [dbo].[Kind_Zeit] ");
        __sql.Append("USING (SELECT ");

        // Only properties the poco marks as valid become part of the source row, the INSERT column
        // list and the parameter list. The same GetIsValidFast checks must appear in all three
        // places, or the statement and its parameters will not match.
        if (poco.GetIsValidFast("Pl_Id"))
        {
          __sql.Append(__isFirst ? ", " : "");
          __sql.Append("@Pl_Id AS [Pl_Id]");
          __isFirst = true;
        }

        if (poco.GetIsValidFast("Zt_Id"))
        {
          __sql.Append(__isFirst ? ", " : "");
          __sql.Append("@Zt_Id AS [Zt_Id]");
          __isFirst = true;
        }

        if (poco.GetIsValidFast("dbSteuerrelevant"))
        {
          __sql.Append(__isFirst ? ", " : "");
          __sql.Append("@dbSteuerrelevant AS [dbSteuerrelevant]");
          __isFirst = true;
        }

        __sql.Append(") [source] ");
        // The match always uses both key columns, so the source row needs Pl_Id and Zt_Id; if
        // either is not marked valid, [source] lacks that column and the statement fails.
        __sql.Append(" ON [dbo].[Kind_Zeit].[Pl_Id] = [source].[Pl_Id]");

        __sql.Append(" AND [dbo].[Kind_Zeit].[Zt_Id] = [source].[Zt_Id]");

        __sql.Append(" WHEN MATCHED");

        // When dbSteuerrelevant is not valid, nothing follows SET, so the generated MERGE is only
        // well-formed if that flag is present.
        __sql.Append(" THEN UPDATE SET ");
        __isFirst = false;

        if (poco.GetIsValidFast("dbSteuerrelevant"))
        {
          __sql.Append(__isFirst ? ", " : "");
          __sql.Append("[dbSteuerrelevant] = source.[dbSteuerrelevant]");
          __isFirst = true;
        }

        __sql.Append(" WHEN NOT MATCHED THEN INSERT(");
        __isFirst = false;

        if (poco.GetIsValidFast("Pl_Id"))
        {
          __sql.Append(__isFirst ? ", " : "");
          __sql.Append("[Pl_Id]");
          __isFirst = true;
        }

        if (poco.GetIsValidFast("Zt_Id"))
        {
          __sql.Append(__isFirst ? ", " : "");
          __sql.Append("[Zt_Id]");
          __isFirst = true;
        }

        if (poco.GetIsValidFast("dbSteuerrelevant"))
        {
          __sql.Append(__isFirst ? ", " : "");
          __sql.Append("[dbSteuerrelevant]");
          __isFirst = true;
        }

        __sql.Append(") VALUES (");
        __isFirst = false;

        if (poco.GetIsValidFast("Pl_Id"))
        {
          __sql.Append(__isFirst ? ", " : "");
          __sql.Append("@Pl_Id");
          __isFirst = true;
        }

        if (poco.GetIsValidFast("Zt_Id"))
        {
          __sql.Append(__isFirst ? ", " : "");
          __sql.Append("@Zt_Id");
          __isFirst = true;
        }

        if (poco.GetIsValidFast("dbSteuerrelevant"))
        {
          __sql.Append(__isFirst ? ", " : "");
          __sql.Append("@dbSteuerrelevant");
          __isFirst = true;
        }

        // COALESCE picks the inserted values for inserts and updates and falls back to the deleted
        // values, so every affected row yields exactly one full row in @tmpTab.
        __sql.Append(") OUTPUT ");
        __sql.Append(@"COALESCE(Inserted.[Pl_Id], Deleted.[Pl_Id]) AS [Pl_Id]");
        __sql.Append(@",COALESCE(Inserted.[Zt_Id], Deleted.[Zt_Id]) AS [Zt_Id]");
        __sql.Append(@",COALESCE(Inserted.[dbSteuerrelevant], Deleted.[dbSteuerrelevant]) AS [dbSteuerrelevant]");

        __sql.Append(" INTO @tmpTab; ");
        // The caller reads this final result set to rebuild the stored record, so the database's
        // values are returned, not the input.
        __sql.Append("SELECT * FROM @tmpTab; ");
      }
      else
      {
      __sql.Append(@" UPDATE [dbo].[Kind_Zeit] SET ");
      __isFirst = false;

      if (poco.GetIsValidFast("dbSteuerrelevant"))
      {
        __sql.Append(__isFirst ? ", " : "");
        __sql.Append("[dbo].[Kind_Zeit].[dbSteuerrelevant] = @dbSteuerrelevant");
        __isFirst = true;
      }

      __sql.Append(" OUTPUT ");
      __sql.Append(@"Inserted.[Pl_Id] AS [Pl_Id]");
      __sql.Append(@",Inserted.[Zt_Id] AS [Zt_Id]");
      __sql.Append(@",Inserted.[dbSteuerrelevant] AS [dbSteuerrelevant]");

      __sql.Append(" INTO @tmpTab ");

      __sql.Append(" WHERE [dbo].[Kind_Zeit].[Pl_Id] = @Pl_Id");
      __sql.Append(" AND [dbo].[Kind_Zeit].[Zt_Id] = @Zt_Id");
      __sql.Append("; ");

      // The insert runs only when the UPDATE touched no row, which makes the fallback an upsert
      // keyed on Pl_Id and Zt_Id. Both statements must agree on that key.
      __sql.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
      __sql.Append("INSERT INTO [dbo].[Kind_Zeit](");
      __isFirst = false;

        if (poco.GetIsValidFast("Pl_Id"))
        {
          __sql.Append(__isFirst ? ", " : "");
          __sql.Append("[dbo].[Kind_Zeit].[Pl_Id]");
          __isFirst = true;
        }

        if (poco.GetIsValidFast("Zt_Id"))
        {
          __sql.Append(__isFirst ? ", " : "");
          __sql.Append("[dbo].[Kind_Zeit].[Zt_Id]");
          __isFirst = true;
        }

        if (poco.GetIsValidFast("dbSteuerrelevant"))
        {
          __sql.Append(__isFirst ? ", " : "");
          __sql.Append("[dbo].[Kind_Zeit].[dbSteuerrelevant]");
          __isFirst = true;
        }

      __sql.Append(") OUTPUT ");
      __sql.Append(@"Inserted.[Pl_Id] AS [Pl_Id]");
      __sql.Append(@",Inserted.[Zt_Id] AS [Zt_Id]");
      __sql.Append(@",Inserted.[dbSteuerrelevant] AS [dbSteuerrelevant]");

      __sql.Append(" INTO @tmpTab ");
      __sql.Append("VALUES (");
      __isFirst = false;

        if (poco.GetIsValidFast("Pl_Id"))
        {
          __sql.Append(__isFirst ? ", " : "");
          __sql.Append("@Pl_Id");
          __isFirst = true;
        }

        if (poco.GetIsValidFast("Zt_Id"))
        {
          __sql.Append(__isFirst ? ", " : "");
          __sql.Append("@Zt_Id");
          __isFirst = true;
        }

        if (poco.GetIsValidFast("dbSteuerrelevant"))
        {
          __sql.Append(__isFirst ? ", " : "");
          __sql.Append("@dbSteuerrelevant");
          __isFirst = true;
        }

        __sql.Append("); ");
        __sql.Append("SELECT * FROM @tmpTab;");
      }

      // Parameters are created without values here; InsertOrUpdatePreparedKindZeit fills them per
      // item. Their names must match the placeholders built above.
      List<DbParameter> __dynPars = new List<DbParameter>();

      if (poco.GetIsValidFast("Pl_Id"))
      {
        __dynPars.Add(connection.CreateParameter("@Pl_Id", DbType.Int32, 4, 10, 0));
      }

      if (poco.GetIsValidFast("Zt_Id"))
      {
        __dynPars.Add(connection.CreateParameter("@Zt_Id", DbType.Int32, 4, 10, 0));
      }

      if (poco.GetIsValidFast("dbSteuerrelevant"))
      {
        __dynPars.Add(connection.CreateParameter("@dbSteuerrelevant", DbType.Int16, 2, 5, 0));
      }

      return connection.CreateCommand(__sql.ToString(), CommandType.Text, __dynPars.ToArray());
    }

    /// <summary>
    /// Funktion zum Einfügen oder Aktualisieren von Kind_Zeit POCO-Datensätzen, je nachdem ob der Primärschlüssel bereits vorhanden ist oder nicht.
    /// </summary>
    /// <param name="poco">KindZeitPoco-Datensätz welcher aktualisiert oder eingefügt werden muss.</param>
    /// <returns>Aktualisierter Datensatz des KindZeitPoco</returns>
    public KindZeitPoco InsertOrUpdateKindZeit(KindZeitPoco poco)
    {
      // A single poco yields at most one row, so FirstOrDefault gives the stored record, or null
      // when no row came back.
      return InsertOrUpdatePreparedKindZeit(poco.AsEnumerable()).FirstOrDefault();
    }

    /// <summary>
    /// Funktion zum Einfügen oder Aktualisieren von Kind_Zeit POCO-Datensätzen, je nachdem ob der Primärschlüssel bereits vorhanden ist oder nicht.
    /// </summary>
    /// <param name="connection">Die Datenbankconnection.</param>
    /// <param name="poco">KindZeitPoco-Datensätz welcher aktualisiert oder eingefügt werden muss.</param>
    /// <returns>Aktualisierter Datensatz des KindZeitPoco</returns>
    public KindZeitPoco InsertOrUpdateKindZeit(IDatabaseConnection connection, KindZeitPoco poco)
    {
      return InsertOrUpdatePreparedKindZeit(connection, poco.AsEnumerable()).FirstOrDefault();
    }

    /// <summary>
    /// Funktion zum Einfügen oder Aktualisieren von Kind_Zeit POCO-Datensätzen, je nachdem ob der Primärschlüssel bereits vorhanden ist oder nicht.
    /// </summary>
    /// <param name="pocos">KindZeitPoco-Datensätze welcher aktualisiert oder eingefügt werden müssen.</param>
    /// <returns>Aktualisierte Datensätze des KindZeitPoco</returns>
    public IEnumerable<KindZeitPoco> InsertOrUpdatePreparedKindZeit(IEnumerable<KindZeitPoco> pocos)
    {
      using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
      {
        // ToList forces full enumeration while the connection is still open; returning the lazy
        // sequence would run it after the using block had disposed the connection.
        return InsertOrUpdatePreparedKindZeit(connection, pocos).ToList();
      }
    }

    /// <summary>
    /// Funktion zum Einfügen oder Aktualisieren von Kind_Zeit POCO-Datensätzen, je nachdem ob der Primärschlüssel bereits vorhanden ist oder nicht.
    /// </summary>
    /// <param name="connection">Die Datenbankconnection.</param>
    /// <param name="pocos">KindZeitPoco-Datensätze welcher aktualisiert oder eingefügt werden müssen.</param>
    /// <returns>Aktualisierte Datensätze des KindZeitPoco</returns>
    public IEnumerable<KindZeitPoco> InsertOrUpdatePreparedKindZeit(IDatabaseConnection connection, IEnumerable<KindZeitPoco> pocos)
    {
      IDatabaseCommand __preparedCommand = null;

      // This is an iterator: nothing runs until the result is enumerated, and the finally block
      // disposes the command only when enumeration ends or is abandoned.
      try
      {
        foreach (var __item in pocos)
        {
          // The command is built from each item's own valid fields, so no item reuses another
          // item's values.
          if (__preparedCommand != null)
          {
            __preparedCommand.Dispose();
          }
          __preparedCommand = CreateInsertOrUpdateCommand(connection, __item);
          __preparedCommand.Prepare();

          if (__item.GetIsValidFast("Pl_Id"))
          {
            __preparedCommand["@Pl_Id"] = __item.Pl_Id;
          }

          if (__item.GetIsValidFast("Zt_Id"))
          {
            __preparedCommand["@Zt_Id"] = __item.Zt_Id;
          }

          if (__item.GetIsValidFast("dbSteuerrelevant"))
          {
            __preparedCommand["@dbSteuerrelevant"] = __item.dbSteuerrelevant;
          }

          using (DbDataReader __reader = connection.ExecuteReader(__preparedCommand))
          {
            // The reader is drained into a list before yielding, so it is closed before the caller
            // resumes and can run the next item on the same connection.
            foreach (var __item2 in GetAll(__reader, IsKind_Zeit, CreateNewKind_ZeitPoco).ToList())
            {
              yield return __item2;
            }
          }
        }
      }
      finally
      {
        if (__preparedCommand != null)
        {
          __preparedCommand.Dispose();
        }
      }
    }

    /// <summary>
    /// Funktion zum Löschen von Kind_Zeit POCO-Datensätzen.
    /// </summary>
    /// <param name="pocos">Kind_Zeit POCO-Datensätze welcher gelöscht werden muss.</param>
    public void DeletePreparedKindZeit(IEnumerable<KindZeitPoco> pocos)
    {
      using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
      {
        DeletePreparedKindZeit(connection, pocos);
      }
    }

    /// <summary>
    /// Funktion zum Löschen von Kind_Zeit POCO-Datensätzen.
    /// </summary>
    /// <param name="connection">Die Datenbankconnection.</param>
    /// <param name="pocos">Kind_Zeit POCO-Datensätze welcher gelöscht werden muss.</param>
    public void DeletePreparedKindZeit(IDatabaseConnection connection, IEnumerable<KindZeitPoco> pocos)
    {
      using (IDatabaseCommand __preparedCommand = connection.CreateCommand(@"DELETE FROM [dbo].[Kind_Zeit]  
                           WHERE [dbo].[Kind_Zeit].[Pl_Id] = @Pl_Id
                             AND [dbo].[Kind_Zeit].[Zt_Id] = @Zt_Id
                            ", CommandType.Text, new DbParameter[] { connection.CreateParameter("@Pl_Id", DbType.Int32, 4, 10, 0),
        connection.CreateParameter("@Zt_Id", DbType.Int32, 4, 10, 0)
}))
      {
        __preparedCommand.Prepare();
        // All deletes share one prepared command, and only the key columns are bound;
        // dbSteuerrelevant plays no part in which row is removed.
        pocos.AllExecute( (p) =>
        {
          __preparedCommand["@Pl_Id"] = p.Pl_Id;
          __preparedCommand["@Zt_Id"] = p.Zt_Id;
          connection.ExecuteNonQuery(__preparedCommand);
        });
      }
    }

    /// <summary>
    /// Funktion um LookUpId von Kind_Zeit POCO-Datensätzen auszulesen.
    /// </summary>
    /// <returns>Integerwert der Tabelle in der DB</returns>
    public int? GetLookupIdKindZeit(bool startTransaction)
    {
      using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
      {
        return GetLookupIdKindZeit(connection, startTransaction);
      }
    }

    /// <summary>
    /// Funktion um LookUpId von Kind_Zeit POCO-Datensätzen auszulesen.
    /// </summary>
    /// <param name="connection">Die Datenbankconnection.</param>
    /// <returns>Integerwert der Tabelle in der DB</returns>
    public int? GetLookupIdKindZeit(IDatabaseConnection connection, bool startTransaction)
    {
      // The table name passed here must match the database table exactly for the lookup to find
      // it.
      return GetLookupId(connection, "Kind_Zeit", startTransaction);
    }
    #endregion Methoden für POCO KindZeitPoco

    #region Properties für Person_Adresse

    /// <summary>
    /// Der vorcodierte JOIN für die Person_AdressePoco.
    /// </summary>
    protected virtual string Person_AdresseJoin
    {
      get { return @""; }
    }

    /// <summary>
    /// Die virtuelle Methode für Person_AdressePoco zur Defininiton eines Default-Sortierung bei Abfragen.
    /// </summary>
    protected virtual string GetPerson_AdresseOrderBy(string orderBy)
    {
      return orderBy;
    }
    #endregion Properties für Person_Adresse
    #region CreateNew-Methode

    /// <summary>
    /// Kernmethode zum Kreieren eines Person_AdressePoco-Objekt anhand der übermittelten Daten (DB).
    /// </summary>
    /// <param name="dbDataReader">Der zu deserialisierende Datensatz.</param>
    /// <returns>Person_AdressePoco, kreiert anhand der übermittelten Datensatz-Daten</returns>
    protected PersonAdressePoco CreateNewPerson_AdressePoco(DbDataReader dbDataReader)
    {
      return new PersonAdressePoco()
      {
        Zt_Id = dbDataReader.GetInt32("Zt_Id"),
        Adr_Id = dbDataReader.GetInt32("Adr_Id"),
        Ps_Id = dbDataReader.GetInt32("Ps_Id"),
        Adr_Typ = dbDataReader.GetNullableInt32("Adr_Typ"),
        dbElster = dbDataReader.GetInt16("dbElster"),
        RowVersion = dbDataReader.GetBinary("RowVersion")
      };
    }

    /// <summary>
    /// Kernmethode zum Kreieren eines Person_AdressePoco-Objekt anhand der übermittelten Daten (DB).
    /// </summary>
    /// <returns>Person_AdressePoco, kreiert anhand der übermittelten Datensatz-Daten</returns>
    protected PersonAdressePoco CreateNewPerson_AdressePocoByTemplate(DbDataReader dbDataReader, PersonAdressePoco template)
    {
      // Without a template, or with no valid-property list, every column is read; otherwise only
      // the flagged columns are read and the rest keep their defaults.
      if (template != null && template.ValidProperties != null)
      {
        PersonAdressePoco __target = new PersonAdressePoco();
        if (template.GetIsValidFast("Zt_Id")) { __target.Zt_Id = dbDataReader.GetInt32("Zt_Id"); }
        if (template.GetIsValidFast("Adr_Id")) { __target.Adr_Id = dbDataReader.GetInt32("Adr_Id"); }
        if (template.GetIsValidFast("Ps_Id")) { __target.Ps_Id = dbDataReader.GetInt32("Ps_Id"); }
        // Adr_Typ is read as nullable, so a database NULL stays null instead of failing the read
        // like the non-nullable columns would.
        if (template.GetIsValidFast("Adr_Typ")) { __target.Adr_Typ = dbDataReader.GetNullableInt32("Adr_Typ"); }
        if (template.GetIsValidFast("dbElster")) { __target.dbElster = dbDataReader.GetInt16("dbElster"); }
        if (template.GetIsValidFast("RowVersion")) { __target.RowVersion = dbDataReader.GetBinary("RowVersion"); }
        return __target;
      }
      return CreateNewPerson_AdressePoco(dbDataReader);
    }
    #endregion CreateNew-Methode

  }

}
