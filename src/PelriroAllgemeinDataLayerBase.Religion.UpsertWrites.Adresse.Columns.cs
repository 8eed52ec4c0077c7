/*
 * Builds and runs the SQL that writes Religion rows and maps Adresse rows from data readers. For
 * Religion, each poco gets its own insert-or-update batch. The batch names only the fields the
 * poco marks valid, and it refuses to overwrite a row whose stored RowVersion is newer than the
 * poco's. The rows the batch outputs come back as fresh pocos. Delete works by Rel_Id alone, and
 * lookup ids are delegated by table name. For Adresse, a template poco's valid fields pick both
 * the SELECT column list and the properties filled from the reader, so the two have to be driven
 * by the same template.
 */
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.DataLayerInterfaces.DataAccess;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.System;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.DataAccess;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
  /// <summary>
  /// Base class for concrete data layer implementations of the general module.
  /// </summary>
  public abstract partial class PelriroAllgemeinDataLayerBase
  {
    #region InsertOrUpdate, Religion

    /// <summary>
    /// Returns a command whose text and parameter list depend on which fields of this poco are
    /// valid, so it cannot be shared between pocos with different valid sets. Rel_Id is both the
    /// match key and an insert column, and RowVersion is only compared and output, never written.
    /// </summary>
    private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, ReligionPoco poco)
    {
      // appendedParam is the comma flag for the list being built: it starts false, and the first
      // entry turns it on so every later entry is prefixed with ", ". It is reset before each new
      // list.
      var sb = new StringBuilder();
      bool appendedParam = false;

      // Variable for result set output
      sb.Append("DECLARE @tmpTab table(");
      // The table variable's columns fix the order and types of the final result set. The command
      // parameters below use the same sizes: 4/10 for int, 50 and 25 for the strings, 2/5 for
      // smallint, and 8 for binary.
      sb.Append("[Rel_Id] int");
      sb.Append(",[Rel_Bezeichnung] nvarchar(50)");
      sb.Append(",[Rel_Schluessel] int");
      sb.Append(",[Rel_Kuerzel] varchar(25)");
      sb.Append(",[dbOriginal] smallint");
      sb.Append(",[dcKey] varchar(2)");
      sb.Append(",[RowVersion] binary(8)");
      sb.Append("); ");

      // SQL-2008 or above?
      if (connection.GetDatabaseVersion().Major >= 10)
      {
        // Use the MERGE version of INSERT OR UPDATE
        sb.Append("MERGE [dbo].[Religion] ");
        // Example: with only Rel_Id and Rel_Kuerzel valid, this produces "USING (SELECT @Rel_Id AS
        // [Rel_Id], @Rel_Kuerzel AS [Rel_Kuerzel]) [source]".
        sb.Append("USING (SELECT ");
        if(poco.GetIsValidFast("Rel_Id"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@Rel_Id AS [Rel_Id]"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Bezeichnung"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@Rel_Bezeichnung AS [Rel_Bezeichnung]"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Schluessel"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@Rel_Schluessel AS [Rel_Schluessel]"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Kuerzel"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@Rel_Kuerzel AS [Rel_Kuerzel]"); appendedParam = true; }
        if(poco.GetIsValidFast("dbOriginal"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@dbOriginal AS [dbOriginal]"); appendedParam = true; }
        if(poco.GetIsValidFast("dcKey"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@dcKey AS [dcKey]"); appendedParam = true; }
        if(poco.GetIsValidFast("RowVersion"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@RowVersion AS [RowVersion]"); appendedParam = true; }
        sb.Append(") [source] ");
        // Rows are matched on Rel_Id only, so at most one existing row is updated per poco.
        sb.Append(" ON [dbo].[Religion].[Rel_Id] = [source].[Rel_Id]");
        // Optimistic concurrency guard: the update runs only when the stored RowVersion is not
        // greater than the poco's, comparing the 8 bytes in order. If the stored value is
        // 0x...07D1 and the poco holds 0x...07D0, nothing is updated and nothing is output, so the
        // caller receives no row.
        sb.Append(" WHEN MATCHED AND [dbo].[Religion].[RowVersion] <= source.[RowVersion]");
        // Rel_Id is left out of SET because it is the match key. Only the valid non-key fields are
        // assigned, so fields the poco does not carry keep their stored values.
        sb.Append(" THEN UPDATE SET ");
        appendedParam = false;
        if(poco.GetIsValidFast("Rel_Bezeichnung"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[Rel_Bezeichnung] = source.[Rel_Bezeichnung]"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Schluessel"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[Rel_Schluessel] = source.[Rel_Schluessel]"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Kuerzel"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[Rel_Kuerzel] = source.[Rel_Kuerzel]"); appendedParam = true; }
        if(poco.GetIsValidFast("dbOriginal"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[dbOriginal] = source.[dbOriginal]"); appendedParam = true; }
        if(poco.GetIsValidFast("dcKey"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[dcKey] = source.[dcKey]"); appendedParam = true; }
        // The column list and the VALUES list below are built from the same valid fields in the
        // same order, which keeps each column paired with its parameter.
        sb.Append(" WHEN NOT MATCHED THEN INSERT(");
        appendedParam = false;
        if(poco.GetIsValidFast("Rel_Id"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[Rel_Id]"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Bezeichnung"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[Rel_Bezeichnung]"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Schluessel"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[Rel_Schluessel]"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Kuerzel"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[Rel_Kuerzel]"); appendedParam = true; }
        if(poco.GetIsValidFast("dbOriginal"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[dbOriginal]"); appendedParam = true; }
        if(poco.GetIsValidFast("dcKey"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[dcKey]"); appendedParam = true; }
        sb.Append(") VALUES (");
        appendedParam = false;
        if(poco.GetIsValidFast("Rel_Id"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@Rel_Id"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Bezeichnung"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@Rel_Bezeichnung"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Schluessel"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@Rel_Schluessel"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Kuerzel"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@Rel_Kuerzel"); appendedParam = true; }
        if(poco.GetIsValidFast("dbOriginal"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@dbOriginal"); appendedParam = true; }
        if(poco.GetIsValidFast("dcKey"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@dcKey"); appendedParam = true; }
        sb.Append(") OUTPUT ");
        // COALESCE of Inserted and Deleted keeps each output column filled whether the row was
        // inserted or updated. Nullable columns are read from Inserted alone, so a column
        // updated to NULL reports NULL.
        sb.Append("COALESCE(Inserted.[Rel_Id], Deleted.[Rel_Id]) AS [Rel_Id]");
        sb.Append(",COALESCE(Inserted.[Rel_Bezeichnung], Deleted.[Rel_Bezeichnung]) AS [Rel_Bezeichnung]");
        sb.Append(",COALESCE(Inserted.[Rel_Schluessel], Deleted.[Rel_Schluessel]) AS [Rel_Schluessel]");
        sb.Append(",Inserted.[Rel_Kuerzel] AS [Rel_Kuerzel]");
        sb.Append(",COALESCE(Inserted.[dbOriginal], Deleted.[dbOriginal]) AS [dbOriginal]");
        sb.Append(",COALESCE(Inserted.[dcKey], Deleted.[dcKey]) AS [dcKey]");
        sb.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
        // OUTPUT goes into @tmpTab and is then selected, so the caller reads a single result set
        // in the table variable's column order, whichever branch ran.
        sb.Append(" INTO @tmpTab; ");
        sb.Append("SELECT * FROM @tmpTab; ");
      }
      else
      {
        // Use INSERT or UPDATE
        sb.Append(" UPDATE [dbo].[Religion] SET ");
        appendedParam = false;
        if(poco.GetIsValidFast("Rel_Bezeichnung"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[dbo].[Religion].[Rel_Bezeichnung] = @Rel_Bezeichnung"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Schluessel"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[dbo].[Religion].[Rel_Schluessel] = @Rel_Schluessel"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Kuerzel"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[dbo].[Religion].[Rel_Kuerzel] = @Rel_Kuerzel"); appendedParam = true; }
        if(poco.GetIsValidFast("dbOriginal"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[dbo].[Religion].[dbOriginal] = @dbOriginal"); appendedParam = true; }
        if(poco.GetIsValidFast("dcKey"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[dbo].[Religion].[dcKey] = @dcKey"); appendedParam = true; }
        sb.Append(" OUTPUT ");
        sb.Append("Inserted.[Rel_Id] AS [Rel_Id]");
        sb.Append(",Inserted.[Rel_Bezeichnung] AS [Rel_Bezeichnung]");
        sb.Append(",Inserted.[Rel_Schluessel] AS [Rel_Schluessel]");
        sb.Append(",Inserted.[Rel_Kuerzel] AS [Rel_Kuerzel]");
        sb.Append(",Inserted.[dbOriginal] AS [dbOriginal]");
        sb.Append(",Inserted.[dcKey] AS [dcKey]");
        sb.Append(",Inserted.[RowVersion] AS [RowVersion]");
        sb.Append(" INTO @tmpTab ");
        // Both conditions must hold for the update to touch the row. A stale RowVersion matches
        // zero rows and leaves @tmpTab empty.
        sb.Append(" WHERE [dbo].[Religion].[Rel_Id] = @Rel_Id");
        sb.Append(" AND [dbo].[Religion].[RowVersion] <= @RowVersion");
        sb.Append("; ");
        // The IF guards only the INSERT that follows. If the row exists but the update was
        // refused, both counts are not zero, so no insert runs and the result is empty, just as in
        // the MERGE path.
        sb.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
        sb.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[Religion] ");
        sb.Append(" WHERE [dbo].[Religion].[Rel_Id] = @Rel_Id");
        sb.Append(")");

        sb.Append("INSERT INTO [dbo].[Religion](");
        appendedParam = false;
        if(poco.GetIsValidFast("Rel_Id"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[dbo].[Religion].[Rel_Id]"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Bezeichnung"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[dbo].[Religion].[Rel_Bezeichnung]"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Schluessel"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[dbo].[Religion].[Rel_Schluessel]"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Kuerzel"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[dbo].[Religion].[Rel_Kuerzel]"); appendedParam = true; }
        if(poco.GetIsValidFast("dbOriginal"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[dbo].[Religion].[dbOriginal]"); appendedParam = true; }
        if(poco.GetIsValidFast("dcKey"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("[dbo].[Religion].[dcKey]"); appendedParam = true; }
        sb.Append(") OUTPUT ");
        sb.Append("Inserted.[Rel_Id] AS [Rel_Id]");
        sb.Append(",Inserted.[Rel_Bezeichnung] AS [Rel_Bezeichnung]");
        sb.Append(",Inserted.[Rel_Schluessel] AS [Rel_Schluessel]");
        sb.Append(",Inserted.[Rel_Kuerzel] AS [Rel_Kuerzel]");
        sb.Append(",Inserted.[dbOriginal] AS [dbOriginal]");
        sb.Append(",Inserted.[dcKey] AS [dcKey]");
        sb.Append(",Inserted.[RowVersion] AS [RowVersion]");
        sb.Append(" INTO @tmpTab ");
        sb.Append("VALUES (");
        appendedParam = false;
        if(poco.GetIsValidFast("Rel_Id"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@Rel_Id"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Bezeichnung"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@Rel_Bezeichnung"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Schluessel"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@Rel_Schluessel"); appendedParam = true; }
        if(poco.GetIsValidFast("Rel_Kuerzel"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@Rel_Kuerzel"); appendedParam = true; }
        if(poco.GetIsValidFast("dbOriginal"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@dbOriginal"); appendedParam = true; }
        if(poco.GetIsValidFast("dcKey"))
        { sb.Append(appendedParam ? ", " : "" ); sb.Append("@dcKey"); appendedParam = true; }
        sb.Append("); ");
        sb.Append("SELECT * FROM @tmpTab;");
      }

      // Parameters are created for exactly the fields referenced in the SQL above, including
      // @RowVersion, which is used only in the comparisons.
      var parameters = new List<DbParameter>();
      if(poco.GetIsValidFast("Rel_Id"))
        parameters.Add(connection.CreateParameter("@Rel_Id", DbType.Int32, 4, (Byte)10, (Byte)0));
      if(poco.GetIsValidFast("Rel_Bezeichnung"))
        parameters.Add(connection.CreateParameter("@Rel_Bezeichnung", DbType.String, 50, (Byte)0, (Byte)0));
      if(poco.GetIsValidFast("Rel_Schluessel"))
        parameters.Add(connection.CreateParameter("@Rel_Schluessel", DbType.Int32, 4, (Byte)10, (Byte)0));
      if(poco.GetIsValidFast("Rel_Kuerzel"))
        parameters.Add(connection.CreateParameter("@Rel_Kuerzel", DbType.String, 25, (Byte)0, (Byte)0));
      if(poco.GetIsValidFast("dbOriginal"))
        parameters.Add(connection.CreateParameter("@dbOriginal", DbType.Int16, 2, (Byte)5, (Byte)0));
      if(poco.GetIsValidFast("dcKey"))
        parameters.Add(connection.CreateParameter("@dcKey", DbType.String, 2, (Byte)0, (Byte)0));
      if(poco.GetIsValidFast("RowVersion"))
        parameters.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, (Byte)0, (Byte)0));
      return connection.CreateCommand(sb.ToString(), CommandType.Text, parameters.ToArray());
    }

    public ReligionPoco InsertOrUpdateReligion(ReligionPoco poco)
    {
      // The single poco is passed as a sequence. The first output row is returned, or null when
      // the write produced no row, for example when the RowVersion check refused the update.
      return InsertOrUpdatePreparedReligion(poco.AsEnumerable()).FirstOrDefault();
    }

    public ReligionPoco InsertOrUpdateReligion(IDatabaseConnection connection, ReligionPoco poco)
    {
      // Same as the overload above, but runs on the caller's connection instead of opening its
      // own.
      return InsertOrUpdatePreparedReligion(connection, poco.AsEnumerable()).FirstOrDefault();
    }

    public IEnumerable<ReligionPoco> InsertOrUpdatePreparedReligion(IEnumerable<ReligionPoco> pocos)
    {
      // ToList forces the lazy iterator to run while the connection from the using block is still
      // open. A lazy result returned here would be enumerated after the connection was disposed.
      using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
        return InsertOrUpdatePreparedReligion(connection, pocos).ToList();
    }

    /// <summary>
    /// The command is built from each poco's own valid fields, so no row reuses another row's
    /// values. The
    /// method is an iterator, so nothing runs until the result is enumerated, and the command is
    /// disposed in finally when enumeration ends or stops early.
    /// </summary>
    public IEnumerable<ReligionPoco> InsertOrUpdatePreparedReligion(IDatabaseConnection connection, IEnumerable<ReligionPoco> pocos)
    {
      // Stays null until the first poco arrives, so an empty sequence builds, prepares and
      // disposes nothing.
      IDatabaseCommand preparedCommand = null;

      try
      {
        foreach (ReligionPoco poco in pocos)
        {
          // Build an insert-or-update command
          if (preparedCommand != null)
          {
            // The previous poco's command is disposed before a new one replaces it, because each
            // poco needs a command built from its own valid fields.
            preparedCommand.Dispose();
          }
          // Building inside the loop lets an empty sequence run no SQL and return nothing.
          preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
          // Values are assigned after Prepare, and only for the parameters that
          // CreateInsertOrUpdateCommand added for this poco.
          preparedCommand.Prepare();

          if(poco.GetIsValidFast("Rel_Id"))
            preparedCommand["@Rel_Id"] = (object)poco.Rel_Id;
          if(poco.GetIsValidFast("Rel_Bezeichnung"))
            preparedCommand["@Rel_Bezeichnung"] = (object)poco.Rel_Bezeichnung;
          if(poco.GetIsValidFast("Rel_Schluessel"))
            preparedCommand["@Rel_Schluessel"] = (object)poco.Rel_Schluessel;
          if(poco.GetIsValidFast("Rel_Kuerzel"))
            preparedCommand["@Rel_Kuerzel"] = (object)poco.Rel_Kuerzel;
          if(poco.GetIsValidFast("dbOriginal"))
            preparedCommand["@dbOriginal"] = (object)poco.dbOriginal;
          if(poco.GetIsValidFast("dcKey"))
            preparedCommand["@dcKey"] = (object)poco.dcKey;
          if(poco.GetIsValidFast("RowVersion"))
            preparedCommand["@RowVersion"] = (object)poco.RowVersion;

          // Do the update
          using (DbDataReader dataReader = connection.ExecuteReader(preparedCommand))
            foreach (ReligionPoco updatedPoco in GetAll<ReligionPoco>(dataReader, IsReligion, CreateNewReligionPoco).ToList())
              yield return updatedPoco;
        }
      }
      finally
      {
        // Dispose the command
        if (preparedCommand != null)
          preparedCommand.Dispose();
      }
    }
    #endregion

    #region Delete, Religion
    /// <summary>
    /// Opens a connection for the call and deletes every poco in it on that connection.
    /// </summary>
    public void DeletePreparedReligion(IEnumerable<ReligionPoco> pocos)
    {
      using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
      { DeletePreparedReligion(connection, pocos); }
    }

    /// <summary>
    /// Deletes by Rel_Id only, with no RowVersion check. A Rel_Id that has no row deletes nothing,
    /// and the affected-row count is not inspected.
    /// </summary>
    public void DeletePreparedReligion(IDatabaseConnection connection, IEnumerable<ReligionPoco> pocos)
    {
      // Create the command string
      const string command = @"DELETE FROM [dbo].[Religion]  
                           WHERE [dbo].[Religion].[Rel_Id] = @Rel_Id
                            ";

      // One parameterised command is built once, prepared, and reused for every poco, since only
      // @Rel_Id changes between executions.
      using (IDatabaseCommand preparedCommand = connection.CreateCommand(command, CommandType.Text,
                                                      connection.CreateParameter("@Rel_Id", DbType.Int32, 4, (Byte)10, (Byte)0)))
      {
        preparedCommand.Prepare();
        // Each poco runs its own DELETE in sequence order. An empty sequence still prepares the
        // command but executes nothing.
        foreach (ReligionPoco poco in pocos)
        {
          // Set values
          preparedCommand["@Rel_Id"] = (object)poco.Rel_Id;

          // Do the delete
          connection.ExecuteNonQuery(preparedCommand);
        }
      }
    }
    #endregion

    #region GetLookupId, Religion
    /// <summary>
    /// Opens a connection for the call and forwards to the overload below.
    /// </summary>
    public Int32? GetLookupIdReligion(bool startTransaction)
    {
      using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
        return GetLookupIdReligion(connection, startTransaction);
    }

    /// <summary>
    /// Delegates to the shared GetLookupId with the fixed table name "Religion" and the caller's
    /// transaction flag.
    /// </summary>
    public Int32? GetLookupIdReligion(IDatabaseConnection connection, bool startTransaction)
    {
      return GetLookupId(connection, "Religion", startTransaction);
    }
    #endregion

    #region Adresse, virtual
    /// <summary>
    /// The default adds no join. A derived data layer can override this to extend the Adresse
    /// query.
    /// </summary>
    protected virtual String AdresseJoin
    { get { return ""; } }

    /// <summary>
    /// The default passes the ordering through unchanged. Overrides can rewrite it, for example to
    /// match columns added by AdresseJoin.
    /// </summary>
    protected virtual String GetAdresseOrderBy(String orderBy)
    { return orderBy; }

    #endregion

    #region Adresse, CreateNewAdressePoco
    /// <summary>
    /// Reads all ten Adresse columns by name, so the reader must contain each of them. La_Id is the
    /// only column read as nullable.
    /// </summary>
    protected AdressePoco CreateNewAdressePoco(DbDataReader dbDataReader)
    {
      return new AdressePoco
      {
        Adr_Id = dbDataReader.GetInt32("Adr_Id"),
        La_Id = dbDataReader.GetNullableInt32("La_Id"),
        Adr_Ort = dbDataReader.GetString("Adr_Ort"),
        Adr_StrNr = dbDataReader.GetString("Adr_StrNr"),
        Adr_Zusatz = dbDataReader.GetString("Adr_Zusatz"),
        Adr_PLZ = dbDataReader.GetString("Adr_PLZ"),
        dcHausnr = dbDataReader.GetString("dcHausnr"),
        dcNrZusatz = dbDataReader.GetString("dcNrZusatz"),
        dcAufbereitet = dbDataReader.GetString("dcAufbereitet"),
        RowVersion = dbDataReader.GetBinary("RowVersion")
      };
    }

    protected AdressePoco CreateNewAdressePocoByTemplate(DbDataReader dbDataReader, AdressePoco template)
    {
      // A missing template, or one without a valid-property set, falls back to reading every
      // column.
      if (template == null || template.ValidProperties == null) return CreateNewAdressePoco(dbDataReader);

      // Properties that the template does not mark valid keep their defaults, so the reader only
      // needs the columns the template selected.
      var poco = new AdressePoco();

      if (template.GetIsValidFast("Adr_Id"))
          poco.Adr_Id = dbDataReader.GetInt32("Adr_Id");
      if (template.GetIsValidFast("La_Id"))
          poco.La_Id = dbDataReader.GetNullableInt32("La_Id");
      if (template.GetIsValidFast("Adr_Ort"))
          poco.Adr_Ort = dbDataReader.GetString("Adr_Ort");
      if (template.GetIsValidFast("Adr_StrNr"))
          poco.Adr_StrNr = dbDataReader.GetString("Adr_StrNr");
      if (template.GetIsValidFast("Adr_Zusatz"))
          poco.Adr_Zusatz = dbDataReader.GetString("Adr_Zusatz");
      if (template.GetIsValidFast("Adr_PLZ"))
          poco.Adr_PLZ = dbDataReader.GetString("Adr_PLZ");
      if (template.GetIsValidFast("dcHausnr"))
          poco.dcHausnr = dbDataReader.GetString("dcHausnr");
      if (template.GetIsValidFast("dcNrZusatz"))
          poco.dcNrZusatz = dbDataReader.GetString("dcNrZusatz");
      if (template.GetIsValidFast("dcAufbereitet"))
          poco.dcAufbereitet = dbDataReader.GetString("dcAufbereitet");
      if (template.GetIsValidFast("RowVersion"))
          poco.RowVersion = dbDataReader.GetBinary("RowVersion");

      return poco;
    }
    #endregion

    #region Adresse, GetDefaultColumnNamesFromTemplate
    protected static String GetAdresseDefaulSqlColumsFromTemplate(AdressePoco template)
    {
      // Falls back to the full default column list under the same conditions that make
      // CreateNewAdressePocoByTemplate read every column.
      if (template == null || template.ValidProperties == null) return AdresseDefaulSqlColums;

      var b = new StringBuilder();
      // Each selected column is qualified with this table name. Every entry ends with a comma, and
      // the trailing one is removed below.
      const String TableName = AdresseTableName;

      if (template.GetIsValidFast("Adr_Id"))
          b.AppendFormat("{0}.[{1}],", TableName, "Adr_Id");
      if (template.GetIsValidFast("La_Id"))
          b.AppendFormat("{0}.[{1}],", TableName, "La_Id");
      if (template.GetIsValidFast("Adr_Ort"))
          b.AppendFormat("{0}.[{1}],", TableName, "Adr_Ort");
      if (template.GetIsValidFast("Adr_StrNr"))
          b.AppendFormat("{0}.[{1}],", TableName, "Adr_StrNr");
      if (template.GetIsValidFast("Adr_Zusatz"))
          b.AppendFormat("{0}.[{1}],", TableName, "Adr_Zusatz");
      if (template.GetIsValidFast("Adr_PLZ"))
          b.AppendFormat("{0}.[{1}],", TableName, "Adr_PLZ");
      if (template.GetIsValidFast("dcHausnr"))
          b.AppendFormat("{0}.[{1}],", TableName, "dcHausnr");
      if (template.GetIsValidFast("dcNrZusatz"))
          b.AppendFormat("{0}.[{1}],", TableName, "dcNrZusatz");
      if (template.GetIsValidFast("dcAufbereitet"))
          b.AppendFormat("{0}.[{1}],", TableName, "dcAufbereitet");
      if (template.GetIsValidFast("RowVersion"))
          b.AppendFormat("{0}.[{1}],", TableName, "RowVersion");

      // Example: with Adr_Id and RowVersion valid, the builder holds "T.[Adr_Id],T.[RowVersion],"
      // for table name T, and this yields "T.[Adr_Id],T.[RowVersion]". If no field is valid, the
      // result is an empty string.
      var selectColumns = b.ToString().Trim();
      if (selectColumns.Length > 0 && selectColumns.EndsWith(","))
        selectColumns = selectColumns.Remove(selectColumns.Length - 1);

      return selectColumns;
    }
    #endregion

    #region Adresse, IsThisPoco
    protected static Boolean IsAdresse(DbDataReader dbDataReader)
    {
      // Recognises a full Adresse result by at least ten columns with these exact names in these
      // exact positions. A reader built from a template subset has fewer columns, or a different
      // order, and does not match.
      return dbDataReader.FieldCount > 9 &&
        dbDataReader.GetName(0) == "Adr_Id" &&
        dbDataReader.GetName(1) == "La_Id" &&
        dbDataReader.GetName(2) == "Adr_Ort" &&
        dbDataReader.GetName(3) == "Adr_StrNr" &&
        dbDataReader.GetName(4) == "Adr_Zusatz" &&
        dbDataReader.GetName(5) == "Adr_PLZ" &&
        dbDataReader.GetName(6) == "dcHausnr" &&
        dbDataReader.GetName(7) == "dcNrZusatz" &&
        dbDataReader.GetName(8) == "dcAufbereitet" &&
        dbDataReader.GetName(9) == "RowVersion";
    }
    #endregion

    #region Watcher, Adresse
    public WatcherBase<AdressePoco> CreateAdresseWatcher()
    {
      // The watcher receives this layer's service locator and the full-column mapper, so every row
      // it reads must contain all ten Adresse columns.
      return new AdresseWatcher(this.ServiceLocator, CreateNewAdressePoco);
    }
    #endregion
  }
}
