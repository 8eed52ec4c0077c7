/*
 * Holds the write operations for the Person_Wirtschaftsjahr table (insert-or-update, delete,
 * lookup id) and the row-mapping and column helpers for KostKKK rows. Each overload without a
 * connection opens one through DatabaseConnectionsManager, delegates to the overload that takes a
 * connection, and disposes the connection when it returns. Insert-or-update builds a fresh command
 * per poco, binds only that poco's valid fields, runs it as a reader and maps the returned rows
 * back through GetAll. On the KostKKK side, one template's valid properties drive both the SQL
 * column list and the columns read back. IsKostKKK checks a reader's column layout by position,
 * and CreateKostKKKWatcher passes the full-row factory to a watcher.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Framework.Shared.Core.SharedFunctions; 

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{ 
    public abstract partial class PelriroAllgemeinDataLayerBase
    { 
     #region PersonWirtschaftsjahr
        /// <summary>
        /// Wraps the single poco into a one-element sequence and returns the first row read back.
        /// It returns null when the statement yields no row that passes the Person_Wirtschaftsjahr
        /// shape check.
        /// </summary>
        public PersonWirtschaftsjahrPoco InsertOrUpdatePersonWirtschaftsjahr(PersonWirtschaftsjahrPoco poco)
        {
            return InsertOrUpdatePreparedPersonWirtschaftsjahr(poco.AsEnumerable()).FirstOrDefault();
        }
        /// <summary>
        /// Uses the caller's connection and leaves it open. FirstOrDefault stops the iterator after
        /// the first yielded row and disposes it, which runs the reader's using block and the
        /// finally that disposes the command.
        /// </summary>
        public PersonWirtschaftsjahrPoco InsertOrUpdatePersonWirtschaftsjahr(IDatabaseConnection connection, PersonWirtschaftsjahrPoco poco)
        {
            return InsertOrUpdatePreparedPersonWirtschaftsjahr(connection, poco.AsEnumerable()).FirstOrDefault();
        }
        /// <summary>
        /// Returns a materialized list rather than the lazy iterator. Every poco is written, and
        /// every result read, before the connection created here is disposed.
        /// </summary>
        public IEnumerable<PersonWirtschaftsjahrPoco> InsertOrUpdatePreparedPersonWirtschaftsjahr(IEnumerable<PersonWirtschaftsjahrPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return InsertOrUpdatePreparedPersonWirtschaftsjahr(connection, pocos).ToList(); // Liste erstellen, damit die Connection wieder freigegeben wird. 
            }
        }
        /// <summary>
        /// This is an iterator (yield return), so no SQL runs until the result is enumerated. The
        /// connection must stay open for the whole enumeration, and enumerating the result twice
        /// writes every poco twice. Each poco costs one command creation, one prepare and one
        /// reader round trip, and results come back in poco order.
        /// </summary>
        public IEnumerable<PersonWirtschaftsjahrPoco> InsertOrUpdatePreparedPersonWirtschaftsjahr(IDatabaseConnection connection, IEnumerable<PersonWirtschaftsjahrPoco> pocos)
        {IDatabaseCommand preparedCommand = null; 
                try
                {
                    foreach (var poco in pocos)
                    {
                        // The command is built from each poco's own valid fields, so no row reuses
                        // another row's values.
                        if (preparedCommand != null)
                        {
                            // Commands from earlier pocos are disposed here before being replaced,
                            // so at most one command is alive at a time.
                            preparedCommand.Dispose();
                        }
                        // A new command is built for every poco instead of reusing one. The
                        // statement text comes from CreateInsertOrUpdateCommand, which receives
                        // the poco itself.
                        preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                        // Because the command is recreated per poco, Prepare also runs once per
                        // poco rather than once per batch.
                        preparedCommand.Prepare(); 
                        // Only properties marked valid on the poco are written into the command.
                        if (poco.GetIsValidFast("WJ_Id"))
                        {
                            preparedCommand["@WJ_Id"] = poco.WJ_Id;
                        }

                        if (poco.GetIsValidFast("PS_Id"))
                        {
                            preparedCommand["@PS_Id"] = poco.PS_Id;
                        }

                        if (poco.GetIsValidFast("Zt_Id"))
                        {
                            preparedCommand["@Zt_Id"] = poco.Zt_Id;
                        }

                        if (poco.GetIsValidFast("Kr_Id"))
                        {
                            preparedCommand["@Kr_Id"] = poco.Kr_Id;
                        }

                        if (poco.GetIsValidFast("KKr_Id"))
                        {
                            preparedCommand["@KKr_Id"] = poco.KKr_Id;
                        }

                        if (poco.GetIsValidFast("KKk_Id_1"))
                        {
                            preparedCommand["@KKk_Id_1"] = poco.KKk_Id_1;
                        }

                        if (poco.GetIsValidFast("KKk_Id_2"))
                        {
                            preparedCommand["@KKk_Id_2"] = poco.KKk_Id_2;
                        }

                        if (poco.GetIsValidFast("KKk_Id_3"))
                        {
                            preparedCommand["@KKk_Id_3"] = poco.KKk_Id_3;
                        }

                        if (poco.GetIsValidFast("WJ_EUR"))
                        {
                            preparedCommand["@WJ_EUR"] = poco.WJ_EUR;
                        }

                        if (poco.GetIsValidFast("WJ_BuchForm"))
                        {
                            preparedCommand["@WJ_BuchForm"] = poco.WJ_BuchForm;
                        }

                        if (poco.GetIsValidFast("WJ_Bezeichnung"))
                        {
                            preparedCommand["@WJ_Bezeichnung"] = poco.WJ_Bezeichnung;
                        }

                        if (poco.GetIsValidFast("WJ_Sachkto_von"))
                        {
                            preparedCommand["@WJ_Sachkto_von"] = poco.WJ_Sachkto_von;
                        }

                        if (poco.GetIsValidFast("WJ_Sachkto_bis"))
                        {
                            preparedCommand["@WJ_Sachkto_bis"] = poco.WJ_Sachkto_bis;
                        }

                        if (poco.GetIsValidFast("WJ_Debitor_von"))
                        {
                            preparedCommand["@WJ_Debitor_von"] = poco.WJ_Debitor_von;
                        }

                        if (poco.GetIsValidFast("WJ_Debitor_bis"))
                        {
                            preparedCommand["@WJ_Debitor_bis"] = poco.WJ_Debitor_bis;
                        }

                        if (poco.GetIsValidFast("WJ_Kreditor_von"))
                        {
                            preparedCommand["@WJ_Kreditor_von"] = poco.WJ_Kreditor_von;
                        }

                        if (poco.GetIsValidFast("WJ_Kreditor_bis"))
                        {
                            preparedCommand["@WJ_Kreditor_bis"] = poco.WJ_Kreditor_bis;
                        }

                        if (poco.GetIsValidFast("Wj_KostErfassung"))
                        {
                            preparedCommand["@Wj_KostErfassung"] = poco.Wj_KostErfassung;
                        }

                        if (poco.GetIsValidFast("Wj_VerarbKs1"))
                        {
                            preparedCommand["@Wj_VerarbKs1"] = poco.Wj_VerarbKs1;
                        }

                        if (poco.GetIsValidFast("Wj_VerarbKs2"))
                        {
                            preparedCommand["@Wj_VerarbKs2"] = poco.Wj_VerarbKs2;
                        }

                        if (poco.GetIsValidFast("Wj_VerarbKs3"))
                        {
                            preparedCommand["@Wj_VerarbKs3"] = poco.Wj_VerarbKs3;
                        }

                        if (poco.GetIsValidFast("Wj_VerarbKa"))
                        {
                            preparedCommand["@Wj_VerarbKa"] = poco.Wj_VerarbKa;
                        }

                        if (poco.GetIsValidFast("Wj_OPBuchhaltung"))
                        {
                            preparedCommand["@Wj_OPBuchhaltung"] = poco.Wj_OPBuchhaltung;
                        }

                        if (poco.GetIsValidFast("Wj_Personenkonten"))
                        {
                            preparedCommand["@Wj_Personenkonten"] = poco.Wj_Personenkonten;
                        }

                        if (poco.GetIsValidFast("Wj_Istversteuerung"))
                        {
                            preparedCommand["@Wj_Istversteuerung"] = poco.Wj_Istversteuerung;
                        }

                        if (poco.GetIsValidFast("WJ_Datum"))
                        {
                            preparedCommand["@WJ_Datum"] = poco.WJ_Datum;
                        }

                        if (poco.GetIsValidFast("WJ_Mitarbeiter"))
                        {
                            preparedCommand["@WJ_Mitarbeiter"] = poco.WJ_Mitarbeiter;
                        }

                        if (poco.GetIsValidFast("WJ_Basis"))
                        {
                            preparedCommand["@WJ_Basis"] = poco.WJ_Basis;
                        }

                        if (poco.GetIsValidFast("WJ_KostAufw"))
                        {
                            preparedCommand["@WJ_KostAufw"] = poco.WJ_KostAufw;
                        }

                        if (poco.GetIsValidFast("WJ_KostErtrag"))
                        {
                            preparedCommand["@WJ_KostErtrag"] = poco.WJ_KostErtrag;
                        }

                        if (poco.GetIsValidFast("WJ_KostPerson"))
                        {
                            preparedCommand["@WJ_KostPerson"] = poco.WJ_KostPerson;
                        }

                        if (poco.GetIsValidFast("diBuchungskreise"))
                        {
                            preparedCommand["@diBuchungskreise"] = poco.diBuchungskreise;
                        }

                        if (poco.GetIsValidFast("diKKK1Zuord"))
                        {
                            preparedCommand["@diKKK1Zuord"] = poco.diKKK1Zuord;
                        }

                        if (poco.GetIsValidFast("diKKK2Zuord"))
                        {
                            preparedCommand["@diKKK2Zuord"] = poco.diKKK2Zuord;
                        }

                        if (poco.GetIsValidFast("diKKK3Zuord"))
                        {
                            preparedCommand["@diKKK3Zuord"] = poco.diKKK3Zuord;
                        }

                        if (poco.GetIsValidFast("flFremdKrId"))
                        {
                            preparedCommand["@flFremdKrId"] = poco.flFremdKrId;
                        }

                        if (poco.GetIsValidFast("dbMitDevisen"))
                        {
                            preparedCommand["@dbMitDevisen"] = poco.dbMitDevisen;
                        }

                        if (poco.GetIsValidFast("dzKursDiffErtrag"))
                        {
                            preparedCommand["@dzKursDiffErtrag"] = poco.dzKursDiffErtrag;
                        }

                        if (poco.GetIsValidFast("dzKursDiffAufwand"))
                        {
                            preparedCommand["@dzKursDiffAufwand"] = poco.dzKursDiffAufwand;
                        }

                        if (poco.GetIsValidFast("diLenFibuendnr"))
                        {
                            preparedCommand["@diLenFibuendnr"] = poco.diLenFibuendnr;
                        }

                        if (poco.GetIsValidFast("dbEingabeFibuendnr"))
                        {
                            preparedCommand["@dbEingabeFibuendnr"] = poco.dbEingabeFibuendnr;
                        }

                        if (poco.GetIsValidFast("diGewinneinkunftsart"))
                        {
                            preparedCommand["@diGewinneinkunftsart"] = poco.diGewinneinkunftsart;
                        }

                        if (poco.GetIsValidFast("dbKoreMitLeistungsmonat"))
                        {
                            preparedCommand["@dbKoreMitLeistungsmonat"] = poco.dbKoreMitLeistungsmonat;
                        }

                        if (poco.GetIsValidFast("dbGutschrMitFaell"))
                        {
                            preparedCommand["@dbGutschrMitFaell"] = poco.dbGutschrMitFaell;
                        }

                        if (poco.GetIsValidFast("dlWJTyp"))
                        {
                            preparedCommand["@dlWJTyp"] = poco.dlWJTyp;
                        }

                        if (poco.GetIsValidFast("dbKkeErweitert"))
                        {
                            preparedCommand["@dbKkeErweitert"] = poco.dbKkeErweitert;
                        }

                        if (poco.GetIsValidFast("dbFibuLeistungsmonat"))
                        {
                            preparedCommand["@dbFibuLeistungsmonat"] = poco.dbFibuLeistungsmonat;
                        }


                        
                        // GetAll keeps only rows whose layout passes IsPerson_Wirtschaftsjahr and
                        // maps them with CreateNewPerson_WirtschaftsjahrPoco. ToList reads the
                        // whole result set before the first yield. The reader is still disposed
                        // only when the consumer moves past this poco's last row or disposes the
                        // enumerator.
                        using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                        {
                            foreach (var p in GetAll<PersonWirtschaftsjahrPoco>(dbDataReader, IsPerson_Wirtschaftsjahr, CreateNewPerson_WirtschaftsjahrPoco).ToList())
                            {
                                yield return p;
                            }
                        }
                    }
                }
                finally
                {
                    // Disposes the last command only. The loop has already disposed the earlier
                    // ones, and the null check covers an empty sequence, where no command was ever
                    // created.
                    if (preparedCommand != null) preparedCommand.Dispose();
                    
                }
        }
        /// <summary>
        /// The inner overload runs eagerly, so every delete finishes before the using block
        /// disposes the connection.
        /// </summary>
        public void DeletePreparedPersonWirtschaftsjahr(IEnumerable<PersonWirtschaftsjahrPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedPersonWirtschaftsjahr(connection, pocos);
            }
        }
        /// <summary>
        /// Issues one DELETE per poco, keyed only by WJ_Id; every other property and validity flag
        /// is ignored. The command and its single Int32 parameter are created and prepared once,
        /// then reused for all pocos. For an empty sequence the command is prepared but never
        /// executed, and the affected-row count is never checked, so a missing or duplicate id
        /// passes silently.
        /// </summary>
        public void DeletePreparedPersonWirtschaftsjahr(IDatabaseConnection connection, IEnumerable<PersonWirtschaftsjahrPoco> pocos)
        { 
            var sQLStatement = @"DELETE FROM [dbo].[Person_Wirtschaftsjahr]  
                           WHERE [dbo].[Person_Wirtschaftsjahr].[WJ_Id] = @WJ_Id
                            "; 
            using (var preparedCommand = connection.CreateCommand(sQLStatement, CommandType.Text, 
connection.CreateParameter("@WJ_Id", DbType.Int32, 4, 10, 0) 
                                ))
            {
                preparedCommand.Prepare(); 
                // The lambda rebinds @WJ_Id to each poco's key and executes the same prepared
                // command, so deletes happen in sequence order on the caller's connection.
                pocos.AllExecute(p =>
                {
                    preparedCommand["@WJ_Id"] = p.WJ_Id;
                    connection.ExecuteNonQuery(preparedCommand);
                });  
            }
        }
        /// <summary>
        /// Opens a connection only for this call; the startTransaction flag is passed through
        /// unchanged.
        /// </summary>
        public Int32? GetLookupIdPersonWirtschaftsjahr(Boolean startTransaction)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return GetLookupIdPersonWirtschaftsjahr(connection, startTransaction);
            }
        }

        /// <summary>
        /// Supplies the fixed table name "Person_Wirtschaftsjahr" to the shared GetLookupId and
        /// returns its nullable result as is.
        /// </summary>
        public Int32? GetLookupIdPersonWirtschaftsjahr(IDatabaseConnection connection, Boolean startTransaction)
        {
            return GetLookupId(connection, "Person_Wirtschaftsjahr", startTransaction);
        } 

           #endregion
           #region KostKKK

        /// <summary>
        ///   
        /// <para>
        ///   Connectdatei Verknüpfen mit
        /// </para>
        /// </summary>

        protected virtual String KostKKKJoin
        {
            // The base returns an empty string, so no join text is added unless a derived class
            // overrides this property.
            get { return ""; }
        }



        /// <summary>
        ///   
        /// <para>
        ///   Anpassungen auf die Orderby Klausel, z.B. für Custom Joins
        /// </para>
        /// </summary>
        /// <param name="orderBy">The standard order by</param>
        protected virtual String GetKostKKKOrderBy(String orderBy)
        {

            // Identity by default. Overrides receive the standard clause and can rewrite it, for
            // example to qualify columns from an added join.
            return orderBy;
        }




        /// <summary>
        /// Maps all seventeen KostKKK columns, looked up by name, so column order in the result set
        /// does not matter here. Columns that may be NULL use the GetNullable getters, and the
        /// others use GetInt32, GetString or GetBinary. This is the fallback for the template
        /// variant and the factory handed to the watcher.
        /// </summary>
        protected KostKKKPoco CreateNewKostKKKPoco(DbDataReader dbDataReader)
        {
            return new KostKKKPoco
                       {
                           KKk_Id = dbDataReader.GetInt32("KKk_Id"),
                           Ps_Id = dbDataReader.GetInt32("Ps_Id"),
                           KKk_DiffKostId = dbDataReader.GetNullableInt32("KKk_DiffKostId"),
                           KKk_Bez = dbDataReader.GetString("KKk_Bez"),
                           KKk_Kurz = dbDataReader.GetString("KKk_Kurz"),
                           KKk_Sort = dbDataReader.GetInt32("KKk_Sort"),
                           KKk_Eing = dbDataReader.GetNullableInt32("KKk_Eing"),
                           KKk_Maske = dbDataReader.GetString("KKk_Maske"),
                           KKk_KsNrvon = dbDataReader.GetString("KKk_KsNrvon"),
                           KKk_KsNrbis = dbDataReader.GetString("KKk_KsNrbis"),
                           KKk_Sperre = dbDataReader.GetNullableInt32("KKk_Sperre"),
                           KKk_KzMenge = dbDataReader.GetNullableInt32("KKk_KzMenge"),
                           KKk_KzVerarb = dbDataReader.GetNullableInt32("KKk_KzVerarb"),
                           KKk_Datum = dbDataReader.GetNullableDateTime("KKk_Datum"),
                           KKk_Mitarb = dbDataReader.GetNullableInt32("KKk_Mitarb"),
                           IDKostAufbau = dbDataReader.GetNullableInt32("IDKostAufbau"),
                           RowVersion = dbDataReader.GetBinary("RowVersion"),
                       };
        } 
        
        /// <summary>
        /// Reads back only the columns the template marks valid. It pairs with
        /// GetKostKKKDefaulSqlColumsFromTemplate: given the same template, the SELECT list holds
        /// exactly these columns, so no read here names a column the query left out. Properties not
        /// marked valid keep their default values on the new poco.
        /// </summary>
        protected KostKKKPoco CreateNewKostKKKPocoByTemplate(DbDataReader dbDataReader, KostKKKPoco template)
        {
            // Without a template or its ValidProperties, no partial selection is known, and the
            // method falls through to the full mapping at the end.
            if (template != null && template.ValidProperties != null)
            {
                var poco = new KostKKKPoco();
                if (template.GetIsValidFast("KKk_Id"))
                {
                    poco.KKk_Id = dbDataReader.GetInt32("KKk_Id");
                }
                if (template.GetIsValidFast("Ps_Id"))
                {
                    poco.Ps_Id = dbDataReader.GetInt32("Ps_Id");
                }
                if (template.GetIsValidFast("KKk_DiffKostId"))
                {
                    poco.KKk_DiffKostId = dbDataReader.GetNullableInt32("KKk_DiffKostId");
                }
                if (template.GetIsValidFast("KKk_Bez"))
                {
                    poco.KKk_Bez = dbDataReader.GetString("KKk_Bez");
                }
                if (template.GetIsValidFast("KKk_Kurz"))
                {
                    poco.KKk_Kurz = dbDataReader.GetString("KKk_Kurz");
                }
                if (template.GetIsValidFast("KKk_Sort"))
                {
                    poco.KKk_Sort = dbDataReader.GetInt32("KKk_Sort");
                }
                if (template.GetIsValidFast("KKk_Eing"))
                {
                    poco.KKk_Eing = dbDataReader.GetNullableInt32("KKk_Eing");
                }
                if (template.GetIsValidFast("KKk_Maske"))
                {
                    poco.KKk_Maske = dbDataReader.GetString("KKk_Maske");
                }
                if (template.GetIsValidFast("KKk_KsNrvon"))
                {
                    poco.KKk_KsNrvon = dbDataReader.GetString("KKk_KsNrvon");
                }
                if (template.GetIsValidFast("KKk_KsNrbis"))
                {
                    poco.KKk_KsNrbis = dbDataReader.GetString("KKk_KsNrbis");
                }
                if (template.GetIsValidFast("KKk_Sperre"))
                {
                    poco.KKk_Sperre = dbDataReader.GetNullableInt32("KKk_Sperre");
                }
                if (template.GetIsValidFast("KKk_KzMenge"))
                {
                    poco.KKk_KzMenge = dbDataReader.GetNullableInt32("KKk_KzMenge");
                }
                if (template.GetIsValidFast("KKk_KzVerarb"))
                {
                    poco.KKk_KzVerarb = dbDataReader.GetNullableInt32("KKk_KzVerarb");
                }
                if (template.GetIsValidFast("KKk_Datum"))
                {
                    poco.KKk_Datum = dbDataReader.GetNullableDateTime("KKk_Datum");
                }
                if (template.GetIsValidFast("KKk_Mitarb"))
                {
                    poco.KKk_Mitarb = dbDataReader.GetNullableInt32("KKk_Mitarb");
                }
                if (template.GetIsValidFast("IDKostAufbau"))
                {
                    poco.IDKostAufbau = dbDataReader.GetNullableInt32("IDKostAufbau");
                }
                if (template.GetIsValidFast("RowVersion"))
                {
                    poco.RowVersion = dbDataReader.GetBinary("RowVersion");
                }
                

                return poco;
            }
            // Reached for a null template or one with null ValidProperties. In that case the
            // reader is expected to carry every column, as the default column list selects.
            return CreateNewKostKKKPoco(dbDataReader);
        }

        /// <summary>
        /// Builds the comma-separated SELECT list for the template's valid properties. Each column
        /// is qualified with KostKKKTableName and its name is bracketed, in the fixed order below.
        /// For example, with only KKk_Id and KKk_Bez valid, the builder holds
        /// "{table}.[KKk_Id],{table}.[KKk_Bez]," and the trailing comma is then removed.
        /// </summary>
        protected static String GetKostKKKDefaulSqlColumsFromTemplate(KostKKKPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                var sb = new StringBuilder();
                // Read once into a local, so every appended column uses the same table prefix.
                var tableName = KostKKKTableName;
                if (template.GetIsValidFast("KKk_Id"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "KKk_Id");
                }
                if (template.GetIsValidFast("Ps_Id"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "Ps_Id");
                }
                if (template.GetIsValidFast("KKk_DiffKostId"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "KKk_DiffKostId");
                }
                if (template.GetIsValidFast("KKk_Bez"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "KKk_Bez");
                }
                if (template.GetIsValidFast("KKk_Kurz"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "KKk_Kurz");
                }
                if (template.GetIsValidFast("KKk_Sort"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "KKk_Sort");
                }
                if (template.GetIsValidFast("KKk_Eing"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "KKk_Eing");
                }
                if (template.GetIsValidFast("KKk_Maske"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "KKk_Maske");
                }
                if (template.GetIsValidFast("KKk_KsNrvon"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "KKk_KsNrvon");
                }
                if (template.GetIsValidFast("KKk_KsNrbis"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "KKk_KsNrbis");
                }
                if (template.GetIsValidFast("KKk_Sperre"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "KKk_Sperre");
                }
                if (template.GetIsValidFast("KKk_KzMenge"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "KKk_KzMenge");
                }
                if (template.GetIsValidFast("KKk_KzVerarb"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "KKk_KzVerarb");
                }
                if (template.GetIsValidFast("KKk_Datum"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "KKk_Datum");
                }
                if (template.GetIsValidFast("KKk_Mitarb"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "KKk_Mitarb");
                }
                if (template.GetIsValidFast("IDKostAufbau"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "IDKostAufbau");
                }
                if (template.GetIsValidFast("RowVersion"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "RowVersion");
                }

                // Trim only strips surrounding whitespace. If the template has ValidProperties but
                // no listed property is valid, the result is an empty string, not the default
                // list.
                var columns = sb.ToString().Trim();
                // Every appended entry ends with a comma, so exactly one trailing comma is dropped
                // whenever any column was added.
                if (columns.Length > 0 && columns.EndsWith(","))
                {
                    columns = columns.Remove(columns.Length - 1);
                }
                return columns;
            }
            // The null-template path returns the shared default column list, which matches the
            // full mapping in CreateNewKostKKKPoco.
            return KostKKKDefaulSqlColums;
        }

        /// <summary>
        /// Checks the result-set shape by position: there must be at least seventeen columns, and
        /// the first seventeen must carry these exact names in this order. Extra columns after
        /// RowVersion are accepted. A result built from a reduced template column list, or with any
        /// reordered column, returns false.
        /// </summary>
        protected static Boolean IsKostKKK(DbDataReader dbDataReader)
        {
            return dbDataReader.FieldCount > 16 &&
                   dbDataReader.GetName(0) == "KKk_Id" &&
                   dbDataReader.GetName(1) == "Ps_Id" &&
                   dbDataReader.GetName(2) == "KKk_DiffKostId" &&
                   dbDataReader.GetName(3) == "KKk_Bez" &&
                   dbDataReader.GetName(4) == "KKk_Kurz" &&
                   dbDataReader.GetName(5) == "KKk_Sort" &&
                   dbDataReader.GetName(6) == "KKk_Eing" &&
                   dbDataReader.GetName(7) == "KKk_Maske" &&
                   dbDataReader.GetName(8) == "KKk_KsNrvon" &&
                   dbDataReader.GetName(9) == "KKk_KsNrbis" &&
                   dbDataReader.GetName(10) == "KKk_Sperre" &&
                   dbDataReader.GetName(11) == "KKk_KzMenge" &&
                   dbDataReader.GetName(12) == "KKk_KzVerarb" &&
                   dbDataReader.GetName(13) == "KKk_Datum" &&
                   dbDataReader.GetName(14) == "KKk_Mitarb" &&
                   dbDataReader.GetName(15) == "IDKostAufbau" &&
                   dbDataReader.GetName(16) == "RowVersion";
        }
        

        /// <summary>
        /// Hands the watcher the service locator and the full-row factory, so rows it builds always
        /// map all seventeen columns rather than a template subset.
        /// </summary>
        public WatcherBase<KostKKKPoco> CreateKostKKKWatcher()
        {
            return new KostKKKWatcher(ServiceLocator, CreateNewKostKKKPoco);
        }
        #endregion
   }
}
