/*
 * Builds and runs the SQL for Zeitraum rows and maps Person_Wirtschaftsjahr reader rows into
 * pocos. GetAllZeitraumAsStream puts a count query and a select into one batch and hands it to a
 * stream object from the service locator, together with CreateNewZeitraumPoco as the row mapper.
 * Writes go through CreateInsertOrUpdateCommand, which writes only the columns a poco marks valid,
 * so InsertOrUpdatePreparedZeitraum builds, prepares and fills a fresh command for each poco.
 * Deletes reuse one prepared command keyed on Zt_Id. Overloads without a connection open one and
 * dispose it when the work is done, and the virtual join and order-by hooks return empty or
 * unchanged text for subclasses to replace.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using Microsoft.Practices.ServiceLocation;

using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Server.Core.Infrastructure.StateManagement;
using Daltetec.Framework.Server.Core.Infrastructure.Serialization;
using Daltetec.Framework.Server.Core.DataLayerInterfaces;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.ExtendedDataHandling;
using Daltetec.Framework.Server.Core.Infrastructure.Transaction;
using Daltetec.Framework.Shared.Core.Constants;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BasicServices;

using Daltetec.Pelriro.Shared.Core.Allgemein; 


namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        public Stream GetAllZeitraumAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                // The permission text is placed right after the table name in both queries (after
                // the join in the select), so it must be SQL that fits there, or empty.
                string permissionSql = GeneratePermissionSqlZeitraum();             

                string overAllOrderBy = GetZeitraumOrderBy("");
 
                // Placeholders: {0} table, {1} columns, {2} join, {3} and {4} empty, {5}
                // permission text, {6} " ORDER BY " only when an order exists, {7} the order, {8}
                // the hint. The count leaves out the join, order and hint, so with an empty
                // permission text and order the batch reads SELECT COUNT_BIG(*) FROM table; SELECT
                // columns FROM table+join OPTION (FAST 100).
                string resultSql = string.Format(@"SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    ZeitraumTableName, ZeitraumDefaulSqlColums, ZeitraumJoin, "", "", permissionSql, string.IsNullOrEmpty(overAllOrderBy) ? "" : " ORDER BY ", overAllOrderBy, " OPTION (FAST 100)");
                              
                var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                        
                // The query has no parameters, so the parameter factory returns an empty array for
                // whatever connection it is given.
                result.Initialize(resultSql, CommandType.Text, CommandBehavior.Default,
                    connection => new DbParameter[] { },
                    CreateNewZeitraumPoco,
                    extendedDataAction, extendedDataContext);
                return result;
            }, (Stream)null);
        }
        
        /// <summary>
        /// The SQL text and the parameter list both depend on which of Zt_Id, Zt_Von and Zt_Bis the
        /// poco marks valid, so the command fits only pocos with that same set; values are not set
        /// here but by the caller after Prepare.
        /// </summary>
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, ZeitraumPoco poco)
        {
            var sb = new StringBuilder();
            
            // Despite its name, the flag means something has already been written to the current
            // list: each appended item sets it so the next one gets a leading comma, and it is
            // reset before each new list.
            bool isFirstAssignment = false;
            
            // The table variable collects the OUTPUT rows of either branch, so the closing SELECT
            // returns the written row with the same three columns in both cases.
            sb.Append(@"DECLARE @tmpTab table(");
			sb.Append(@"[Zt_Id] int");
			sb.Append(@",[Zt_Von] datetime");
			sb.Append(@",[Zt_Bis] datetime");			
            sb.Append(@"); ");
            // Major version 10 and above (SQL Server 2008 onward) support MERGE; older servers get
            // the update-then-insert branch below.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                sb.Append(@"MERGE [dbo].[Zeitraum] ");
                sb.Append(@"USING (SELECT ");
                // Example: with Zt_Id and Zt_Bis valid and Zt_Von not, the source becomes SELECT
                // @Zt_Id AS [Zt_Id], @Zt_Bis AS [Zt_Bis].
                if (poco.GetIsValidFast(nameof(poco.Zt_Id)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"@Zt_Id AS [Zt_Id]");
                    isFirstAssignment = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zt_Von)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"@Zt_Von AS [Zt_Von]");
                    isFirstAssignment = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zt_Bis)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"@Zt_Bis AS [Zt_Bis]");
                    isFirstAssignment = true;
                }

                sb.Append(@") [source] ");
                sb.Append(@" ON [dbo].[Zeitraum].[Zt_Id] = [source].[Zt_Id]");

                sb.Append(@" WHEN MATCHED");
                sb.Append(@" THEN UPDATE SET ");
                // Zt_Id is the match key and stays out of the SET list, so only the date columns
                // can change on an existing row.
                isFirstAssignment = false;
                if (poco.GetIsValidFast(nameof(poco.Zt_Von)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"[Zt_Von] = source.[Zt_Von]");
                    isFirstAssignment = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zt_Bis)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"[Zt_Bis] = source.[Zt_Bis]");
                    isFirstAssignment = true;
                }
                // The insert column list and the VALUES list are built with the same checks in the
                // same order, which keeps each column aligned with its value.
                sb.Append(@" WHEN NOT MATCHED THEN INSERT(");
                isFirstAssignment = false;
                if (poco.GetIsValidFast(nameof(poco.Zt_Id)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"[Zt_Id]");
                    isFirstAssignment = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zt_Von)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"[Zt_Von]");
                    isFirstAssignment = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zt_Bis)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"[Zt_Bis]");
                    isFirstAssignment = true;
                }

                sb.Append(@") VALUES (");
                isFirstAssignment = false;
                if (poco.GetIsValidFast(nameof(poco.Zt_Id)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"@Zt_Id");
                    isFirstAssignment = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zt_Von)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"@Zt_Von");
                    isFirstAssignment = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zt_Bis)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"@Zt_Bis");
                    isFirstAssignment = true;
                }

                sb.Append(@") OUTPUT ");
                // The id comes from Inserted, with Deleted as the fallback via COALESCE; the date
                // columns come from Inserted only.
                sb.Append(@"COALESCE(Inserted.[Zt_Id], Deleted.[Zt_Id]) AS [Zt_Id]");
		        sb.Append(@",Inserted.[Zt_Von] AS [Zt_Von]");
		        sb.Append(@",Inserted.[Zt_Bis] AS [Zt_Bis]");

                sb.Append(@" INTO @tmpTab; ");
                sb.Append(@"SELECT * FROM @tmpTab; ");
            }
            else
            {
                // Without MERGE, the update runs first and captures any changed row into @tmpTab.
                sb.Append(@" UPDATE [dbo].[Zeitraum] SET ");

                isFirstAssignment = false;
                if (poco.GetIsValidFast(nameof(poco.Zt_Von)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"[dbo].[Zeitraum].[Zt_Von] = @Zt_Von");
                    isFirstAssignment = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zt_Bis)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"[dbo].[Zeitraum].[Zt_Bis] = @Zt_Bis");
                    isFirstAssignment = true;
                }

                // In T-SQL an UPDATE's OUTPUT clause sits between SET and WHERE, which is why it
                // is appended before the WHERE.
                sb.Append(@" OUTPUT ");
                sb.Append(@"Inserted.[Zt_Id] AS [Zt_Id]");
		        sb.Append(@",Inserted.[Zt_Von] AS [Zt_Von]");
		        sb.Append(@",Inserted.[Zt_Bis] AS [Zt_Bis]");

                sb.Append(@" INTO @tmpTab ");
                sb.Append(@" WHERE [dbo].[Zeitraum].[Zt_Id] = @Zt_Id");
                sb.Append("; ");
                // An empty @tmpTab means no row had this Zt_Id, and only then does the INSERT run;
                // its OUTPUT also lands in @tmpTab, so one SELECT returns the row either way.
                sb.Append(@" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");

                sb.Append(@"INSERT INTO [dbo].[Zeitraum](");
                isFirstAssignment = false;
                if (poco.GetIsValidFast(nameof(poco.Zt_Id)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"[dbo].[Zeitraum].[Zt_Id]");
                    isFirstAssignment = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zt_Von)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"[dbo].[Zeitraum].[Zt_Von]");
                    isFirstAssignment = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zt_Bis)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"[dbo].[Zeitraum].[Zt_Bis]");
                    isFirstAssignment = true;
                }

                sb.Append(@") OUTPUT ");
                sb.Append(@"Inserted.[Zt_Id] AS [Zt_Id]");
		        sb.Append(@",Inserted.[Zt_Von] AS [Zt_Von]");
		        sb.Append(@",Inserted.[Zt_Bis] AS [Zt_Bis]");

                sb.Append(@" INTO @tmpTab ");
                sb.Append(@"VALUES (");
                isFirstAssignment = false;
                if (poco.GetIsValidFast(nameof(poco.Zt_Id)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"@Zt_Id");
                    isFirstAssignment = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zt_Von)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"@Zt_Von");
                    isFirstAssignment = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zt_Bis)))
                {
                    sb.Append(isFirstAssignment ? ", " : "");
                    sb.Append(@"@Zt_Bis");
                    isFirstAssignment = true;
                }

                sb.Append(@"); ");
                sb.Append(@"SELECT * FROM @tmpTab;");
            }
            // Parameters follow the same validity checks as the SQL text, so every placeholder
            // written above gets a parameter and no unused ones are added.
            var parameters = new List<DbParameter>();
            if (poco.GetIsValidFast(nameof(poco.Zt_Id)))
            {
                parameters.Add(connection.CreateParameter("@Zt_Id", DbType.Int32, 4, 10, 0));
            }
			if (poco.GetIsValidFast(nameof(poco.Zt_Von)))
            {
                parameters.Add(connection.CreateParameter("@Zt_Von", DbType.DateTime, 8, 23, 3));
            }
		    if (poco.GetIsValidFast(nameof(poco.Zt_Bis)))
            {
                parameters.Add(connection.CreateParameter("@Zt_Bis", DbType.DateTime, 8, 23, 3));
            }

            return connection.CreateCommand(sb.ToString(), CommandType.Text, parameters.ToArray());
        }
        public ZeitraumPoco InsertOrUpdateZeitraum(ZeitraumPoco poco)
        {
            // Goes through the connection-creating overload, whose ToList reads the row before the
            // connection is disposed; returns null when nothing comes back.
            return InsertOrUpdatePreparedZeitraum(poco.AsEnumerable()).FirstOrDefault();
        }
        public ZeitraumPoco InsertOrUpdateZeitraum(IDatabaseConnection connection, ZeitraumPoco poco)
        {
            // FirstOrDefault stops the lazy iterator after its first row and disposes it, which
            // runs the iterator's finally block and disposes the command.
            return InsertOrUpdatePreparedZeitraum(connection, poco.AsEnumerable()).FirstOrDefault();
        }
        public IEnumerable<ZeitraumPoco> InsertOrUpdatePreparedZeitraum(IEnumerable<ZeitraumPoco> pocos)
        {
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                // ToList runs the whole lazy sequence while the connection is still open;
                // returning the iterator itself would run it only after the using block had
                // disposed the connection.
                return InsertOrUpdatePreparedZeitraum(connection, pocos).ToList();
            }
        }
        /// <summary>
        /// As an iterator, this runs nothing until it is enumerated, and it executes the next poco
        /// only as the caller's loop advances. The previous command is disposed before each new one
        /// is built, and finally disposes the last one, also when the caller stops early. Only
        /// parameters for valid fields are assigned, matching those the builder created.
        /// </summary>
        public IEnumerable<ZeitraumPoco> InsertOrUpdatePreparedZeitraum(IDatabaseConnection connection, IEnumerable<ZeitraumPoco> pocos)
        {
            IDatabaseCommand preparedCommand = null;
            try
            {
                foreach (var poco in pocos)
                {
                    if (preparedCommand != null)
                    {
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    preparedCommand.Prepare();
                    
                    if (poco.GetIsValidFast(nameof(poco.Zt_Id)))
                    {
                        preparedCommand["@Zt_Id"] = poco.Zt_Id;
                    }
				    if (poco.GetIsValidFast(nameof(poco.Zt_Von)))
                    {
                        preparedCommand["@Zt_Von"] = poco.Zt_Von;
                    }
				    if (poco.GetIsValidFast(nameof(poco.Zt_Bis)))
                    {
                        preparedCommand["@Zt_Bis"] = poco.Zt_Bis;
                    }

                    // Each poco yields the rows its statement reads back from @tmpTab.
                    using (DbDataReader reader = connection.ExecuteReader(preparedCommand))
                    {
                        foreach (var row in GetAll(reader, IsZeitraum, CreateNewZeitraumPoco).ToList())
                        {
                            yield return row;
                        }
                    }
                }
            }
            finally
            {
                preparedCommand?.Dispose();
            }
        }

        public void DeletePreparedZeitraum(IEnumerable<ZeitraumPoco> pocos)
        {
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedZeitraum(connection, pocos);
            }
        }
        public void DeletePreparedZeitraum(IDatabaseConnection connection, IEnumerable<ZeitraumPoco> pocos)
        {
            string sqlExecuteDeleteFull = @"DELETE FROM [dbo].[Zeitraum]  
                           WHERE [dbo].[Zeitraum].[Zt_Id] = @Zt_Id
                            ";
            using (IDatabaseCommand preparedCommand = connection.CreateCommand(sqlExecuteDeleteFull, CommandType.Text,
                connection.CreateParameter("@Zt_Id", DbType.Int32, 4, 10, 0)))
            {
                preparedCommand.Prepare();
                pocos.AllExecute(p =>
                    {
                        preparedCommand["@Zt_Id"] = p.Zt_Id;
                        connection.ExecuteNonQuery(preparedCommand);
                        
                    });
            }
        }

        public Int32? GetLookupIdZeitraum(bool startTransaction)
        {
            // Opens and disposes its own connection around the lookup; the other overload uses a
            // caller's connection.
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                return GetLookupIdZeitraum(connection, startTransaction);
            }
        }
        public Int32? GetLookupIdZeitraum(IDatabaseConnection connection, bool startTransaction)
        {
            return GetLookupId(connection, "Zeitraum", startTransaction);
        }

        /// <summary>
        /// The base class adds no join; a subclass may override this to return join text.
        /// </summary>
        protected virtual string Person_WirtschaftsjahrJoin
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the given order unchanged; overriding lets a subclass replace or extend it.
        /// </summary>
        protected virtual string GetPerson_WirtschaftsjahrOrderBy(string orderBy)
        {
            return orderBy;
        }
        
        /// <summary>
        /// Reads each column by name from the current reader row, so any query feeding this mapper
        /// must select all of these columns. Columns read with the nullable getters fill nullable
        /// properties. WJ_Id, PS_Id, Zt_Id, WJ_EUR, WJ_Bezeichnung, Wj_Istversteuerung, dlWJTyp and
        /// the di and db columns use the plain getters.
        /// </summary>
        protected PersonWirtschaftsjahrPoco CreateNewPerson_WirtschaftsjahrPoco(DbDataReader dbDataReader)
        {
            return new PersonWirtschaftsjahrPoco()
            {
			    WJ_Id = (System.Int32)dbDataReader.GetInt32("WJ_Id"),
				PS_Id = (System.Int32)dbDataReader.GetInt32("PS_Id"),
				Zt_Id = (System.Int32)dbDataReader.GetInt32("Zt_Id"),
				Kr_Id = (System.Int32?)dbDataReader.GetNullableInt32("Kr_Id"),
				KKr_Id = (System.Int32?)dbDataReader.GetNullableInt32("KKr_Id"),
				KKk_Id_1 = (System.Int32?)dbDataReader.GetNullableInt32("KKk_Id_1"),
				KKk_Id_2 = (System.Int32?)dbDataReader.GetNullableInt32("KKk_Id_2"),
				KKk_Id_3 = (System.Int32?)dbDataReader.GetNullableInt32("KKk_Id_3"),
				WJ_EUR = (System.Int16)dbDataReader.GetInt16("WJ_EUR"),
				WJ_BuchForm = (System.Int16?)dbDataReader.GetNullableInt16("WJ_BuchForm"),
				WJ_Bezeichnung = (System.String)dbDataReader.GetString("WJ_Bezeichnung"),
				WJ_Sachkto_von = (System.Int32?)dbDataReader.GetNullableInt32("WJ_Sachkto_von"),
				WJ_Sachkto_bis = (System.Int32?)dbDataReader.GetNullableInt32("WJ_Sachkto_bis"),
				WJ_Debitor_von = (System.Int32?)dbDataReader.GetNullableInt32("WJ_Debitor_von"),
				WJ_Debitor_bis = (System.Int32?)dbDataReader.GetNullableInt32("WJ_Debitor_bis"),
				WJ_Kreditor_von = (System.Int32?)dbDataReader.GetNullableInt32("WJ_Kreditor_von"),
				WJ_Kreditor_bis = (System.Int32?)dbDataReader.GetNullableInt32("WJ_Kreditor_bis"),
				Wj_KostErfassung = (System.Int16?)dbDataReader.GetNullableInt16("Wj_KostErfassung"),
				Wj_VerarbKs1 = (System.Int16?)dbDataReader.GetNullableInt16("Wj_VerarbKs1"),
				Wj_VerarbKs2 = (System.Int16?)dbDataReader.GetNullableInt16("Wj_VerarbKs2"),
				Wj_VerarbKs3 = (System.Int16?)dbDataReader.GetNullableInt16("Wj_VerarbKs3"),
				Wj_VerarbKa = (System.Int16?)dbDataReader.GetNullableInt16("Wj_VerarbKa"),
				Wj_OPBuchhaltung = (System.Int16?)dbDataReader.GetNullableInt16("Wj_OPBuchhaltung"),
				Wj_Personenkonten = (System.Int16?)dbDataReader.GetNullableInt16("Wj_Personenkonten"),
				Wj_Istversteuerung = (System.Int16)dbDataReader.GetInt16("Wj_Istversteuerung"),
				WJ_Datum = (System.DateTime?)dbDataReader.GetNullableDateTime("WJ_Datum"),
				WJ_Mitarbeiter = (System.Int32?)dbDataReader.GetNullableInt32("WJ_Mitarbeiter"),
				WJ_Basis = (System.Int16?)dbDataReader.GetNullableInt16("WJ_Basis"),
				WJ_KostAufw = (System.Int32?)dbDataReader.GetNullableInt32("WJ_KostAufw"),
				WJ_KostErtrag = (System.Int32?)dbDataReader.GetNullableInt32("WJ_KostErtrag"),
				WJ_KostPerson = (System.Int32?)dbDataReader.GetNullableInt32("WJ_KostPerson"),
				diBuchungskreise = (System.Int16)dbDataReader.GetInt16("diBuchungskreise"),
				diKKK1Zuord = (System.Int16)dbDataReader.GetInt16("diKKK1Zuord"),
				diKKK2Zuord = (System.Int16)dbDataReader.GetInt16("diKKK2Zuord"),
				diKKK3Zuord = (System.Int16)dbDataReader.GetInt16("diKKK3Zuord"),
				flFremdKrId = (System.Int32?)dbDataReader.GetNullableInt32("flFremdKrId"),
				dbMitDevisen = (System.Int16)dbDataReader.GetInt16("dbMitDevisen"),
				dzKursDiffErtrag = (System.Decimal?)dbDataReader.GetNullableDecimal("dzKursDiffErtrag"),
				dzKursDiffAufwand = (System.Decimal?)dbDataReader.GetNullableDecimal("dzKursDiffAufwand"),
				diLenFibuendnr = (System.Int16)dbDataReader.GetInt16("diLenFibuendnr"),
				dbEingabeFibuendnr = (System.Int16)dbDataReader.GetInt16("dbEingabeFibuendnr"),
				diGewinneinkunftsart = (System.Int16)dbDataReader.GetInt16("diGewinneinkunftsart"),
				dbKoreMitLeistungsmonat = (System.Int16)dbDataReader.GetInt16("dbKoreMitLeistungsmonat"),
				dbGutschrMitFaell = (System.Int16)dbDataReader.GetInt16("dbGutschrMitFaell"),
				dlWJTyp = (System.Int32)dbDataReader.GetInt32("dlWJTyp"),
				dbKkeErweitert = (System.Int16)dbDataReader.GetInt16("dbKkeErweitert"),
				dbFibuLeistungsmonat = (System.Int16)dbDataReader.GetInt16("dbFibuLeistungsmonat"),
            };
        }
    }
}
