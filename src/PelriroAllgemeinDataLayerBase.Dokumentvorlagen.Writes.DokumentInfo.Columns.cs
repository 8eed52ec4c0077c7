using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	/// <summary>
	/// Generic base-implementation of datalayer functions.
	/// </summary>
	public abstract partial class PelriroAllgemeinDataLayerBase
	{
		
		/// <summary>
		/// Update or Insert Dokumentvorlagen.
		/// </summary>
		/// <param name="poco">An instance of type DokumentvorlagenPoco holding the values to update or insert (see remarks).</param>
		/// <returns>An instance of type DokumentvorlagenPoco containing all the values returned through the update or insert operation.</returns>
		/// <remarks>Use this property to update any _existing_ Dokumentvorlagen or create one (with primary key supplied in <paramref name="poco"/> if it doesn't exist.</remarks>
		public DokumentvorlagenPoco InsertOrUpdateDokumentvorlagen(DokumentvorlagenPoco poco)
		{
			// Wraps the single record in a sequence and returns the first row the statement gives
			// back, or null when it returns none.
			return InsertOrUpdatePreparedDokumentvorlagen(poco.AsEnumerable()).FirstOrDefault();
		}
		
		/// <summary>
		/// Update or Insert Dokumentvorlagen.
		/// </summary>
		/// <param name="connection">The database connection to use for this operation.</param>
		/// <param name="poco">An instance of type DokumentvorlagenPoco holding the values to update or insert (see remarks).</param>
		/// <returns>An instance of type DokumentvorlagenPoco containing all the values returned through the update or insert operation.</returns>
		/// <remarks>Use this property to update any _existing_ Dokumentvorlagen or create one (with primary key supplied in <paramref name="poco"/> if it doesn't exist.</remarks>
		public DokumentvorlagenPoco InsertOrUpdateDokumentvorlagen(IDatabaseConnection connection, DokumentvorlagenPoco poco)
		{
			// Same as the overload above but runs on the caller's connection, so the caller
			// controls its lifetime and any transaction.
			return InsertOrUpdatePreparedDokumentvorlagen(connection, poco.AsEnumerable()).FirstOrDefault();
		}
		
		/// <summary>
		/// Updates or inserts a collection of DokumentvorlagenPoco's.
		/// </summary>
		/// <param name="pocos">The Dokumentvorlagens to Insert or Update.</param>
		/// <returns>The updated Dokumentvorlagens.</returns>
		public IEnumerable<DokumentvorlagenPoco> InsertOrUpdatePreparedDokumentvorlagen(IEnumerable<DokumentvorlagenPoco> pocos)
		{
			using (var connection = DatabaseConnectionsManager.CreateConnection())
			{
				// ToList forces the deferred iterator to run completely while the connection is
				// still open; returning the lazy sequence would execute after the connection is
				// disposed.
				return InsertOrUpdatePreparedDokumentvorlagen(connection, pocos).ToList();
			}
		}


		/// <summary>
		/// Creates or Updates a collection of Dokumentvorlagens.
		/// </summary>
		/// <param name="connection">The database connection to use for this operation.</param>
		/// <param name="pocos">The Dokumentvorlagens to Insert or Update.</param>
		/// <returns>An IEnumerable<DokumentvorlagenPoco> holding the updated Dokumentvorlagens.</returns>
		public IEnumerable<DokumentvorlagenPoco> InsertOrUpdatePreparedDokumentvorlagen(IDatabaseConnection connection, IEnumerable<DokumentvorlagenPoco> pocos)
		{
			// The command is built from each record's own valid fields, so no record reuses
			// another record's values.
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
					
					// Only fields the record marks as valid are copied, so a field never set on
					// the record is not sent from it.
					if(poco.GetIsValidFast("DokV_Id"))
					preparedCommand["@DokV_Id"] = poco.DokV_Id;
					if(poco.GetIsValidFast("Reg_Id"))
					preparedCommand["@Reg_Id"] = poco.Reg_Id;
					if(poco.GetIsValidFast("App_Id"))
					preparedCommand["@App_Id"] = poco.App_Id;
					if(poco.GetIsValidFast("DokV_Original"))
					preparedCommand["@DokV_Original"] = poco.DokV_Original;
					if(poco.GetIsValidFast("DokV_Titel"))
					preparedCommand["@DokV_Titel"] = poco.DokV_Titel;
					if(poco.GetIsValidFast("DokV_Key"))
					preparedCommand["@DokV_Key"] = poco.DokV_Key;
					if(poco.GetIsValidFast("DokV_ResID"))
					preparedCommand["@DokV_ResID"] = poco.DokV_ResID;
					if(poco.GetIsValidFast("DokV_Einmalig"))
					preparedCommand["@DokV_Einmalig"] = poco.DokV_Einmalig;
					if(poco.GetIsValidFast("DokV_InArbeit"))
					preparedCommand["@DokV_InArbeit"] = poco.DokV_InArbeit;
					if(poco.GetIsValidFast("DokV_Aktenbereich"))
					preparedCommand["@DokV_Aktenbereich"] = poco.DokV_Aktenbereich;
					if(poco.GetIsValidFast("DokV_Druckbar"))
					preparedCommand["@DokV_Druckbar"] = poco.DokV_Druckbar;
					if(poco.GetIsValidFast("DokV_PropShowOnStart"))
					preparedCommand["@DokV_PropShowOnStart"] = poco.DokV_PropShowOnStart;
					if(poco.GetIsValidFast("DokV_DocProperties"))
					preparedCommand["@DokV_DocProperties"] = poco.DokV_DocProperties;
					if(poco.GetIsValidFast("DokV_DocPropTabCaptions"))
					preparedCommand["@DokV_DocPropTabCaptions"] = poco.DokV_DocPropTabCaptions;
					if(poco.GetIsValidFast("DokV_DocPrntOpt"))
					preparedCommand["@DokV_DocPrntOpt"] = poco.DokV_DocPrntOpt;
					if(poco.GetIsValidFast("DokV_DocPrntOptTabCs"))
					preparedCommand["@DokV_DocPrntOptTabCs"] = poco.DokV_DocPrntOptTabCs;
					if(poco.GetIsValidFast("DokV_Properties"))
					preparedCommand["@DokV_Properties"] = poco.DokV_Properties;
					if(poco.GetIsValidFast("DokV_PropTabCaptions"))
					preparedCommand["@DokV_PropTabCaptions"] = poco.DokV_PropTabCaptions;
					if(poco.GetIsValidFast("DokV_PropString"))
					preparedCommand["@DokV_PropString"] = poco.DokV_PropString;
					if(poco.GetIsValidFast("DokV_PrntOpt"))
					preparedCommand["@DokV_PrntOpt"] = poco.DokV_PrntOpt;
					if(poco.GetIsValidFast("DokV_PrntOptTabCs"))
					preparedCommand["@DokV_PrntOptTabCs"] = poco.DokV_PrntOptTabCs;
					if(poco.GetIsValidFast("DokV_PrntOptText"))
					preparedCommand["@DokV_PrntOptText"] = poco.DokV_PrntOptText;
					if(poco.GetIsValidFast("DokV_PrntOptGenText"))
					preparedCommand["@DokV_PrntOptGenText"] = poco.DokV_PrntOptGenText;
					if(poco.GetIsValidFast("DokV_Bilanzbericht"))
					preparedCommand["@DokV_Bilanzbericht"] = poco.DokV_Bilanzbericht;
					if(poco.GetIsValidFast("DokV_PrntCaps"))
					preparedCommand["@DokV_PrntCaps"] = poco.DokV_PrntCaps;
					if(poco.GetIsValidFast("DokV_PrntDlgInfo"))
					preparedCommand["@DokV_PrntDlgInfo"] = poco.DokV_PrntDlgInfo;
					if(poco.GetIsValidFast("dlDvAktenversion"))
					preparedCommand["@dlDvAktenversion"] = poco.dlDvAktenversion;
					if(poco.GetIsValidFast("diAEDokumentstufe"))
					preparedCommand["@diAEDokumentstufe"] = poco.diAEDokumentstufe;
					if(poco.GetIsValidFast("dlDvAuslagern"))
					preparedCommand["@dlDvAuslagern"] = poco.dlDvAuslagern;
					if(poco.GetIsValidFast("diCreateNodeOnImport"))
					preparedCommand["@diCreateNodeOnImport"] = poco.diCreateNodeOnImport;
					if(poco.GetIsValidFast("dlDokVListeFunctions"))
					preparedCommand["@dlDokVListeFunctions"] = poco.dlDokVListeFunctions;
					if(poco.GetIsValidFast("flChangedBy"))
					preparedCommand["@flChangedBy"] = poco.flChangedBy;
					if(poco.GetIsValidFast("ddChanged"))
					preparedCommand["@ddChanged"] = poco.ddChanged;
					if(poco.GetIsValidFast("diInheritPropsJahresakte"))
					preparedCommand["@diInheritPropsJahresakte"] = poco.diInheritPropsJahresakte;
					if(poco.GetIsValidFast("flZustKanzlei"))
					preparedCommand["@flZustKanzlei"] = poco.flZustKanzlei;
					if(poco.GetIsValidFast("dbNoCboZustKanzlei"))
					preparedCommand["@dbNoCboZustKanzlei"] = poco.dbNoCboZustKanzlei;
					if(poco.GetIsValidFast("flParentRegDauerakte"))
					preparedCommand["@flParentRegDauerakte"] = poco.flParentRegDauerakte;
					if(poco.GetIsValidFast("flParentRegJahresakte"))
					preparedCommand["@flParentRegJahresakte"] = poco.flParentRegJahresakte;
					if(poco.GetIsValidFast("dlNotifyOnAction"))
					preparedCommand["@dlNotifyOnAction"] = poco.dlNotifyOnAction;
					if(poco.GetIsValidFast("dbDeleted"))
					preparedCommand["@dbDeleted"] = poco.dbDeleted;
					if(poco.GetIsValidFast("diDokTyp"))
					preparedCommand["@diDokTyp"] = poco.diDokTyp;
					if(poco.GetIsValidFast("dbPosteingang"))
					preparedCommand["@dbPosteingang"] = poco.dbPosteingang;
					if(poco.GetIsValidFast("dbPostausgang"))
					preparedCommand["@dbPostausgang"] = poco.dbPostausgang;
					if(poco.GetIsValidFast("dcMatchcode"))
					preparedCommand["@dcMatchcode"] = poco.dcMatchcode;
					if(poco.GetIsValidFast("dbIntern"))
					preparedCommand["@dbIntern"] = poco.dbIntern;
					if(poco.GetIsValidFast("dlFeatures"))
					preparedCommand["@dlFeatures"] = poco.dlFeatures;
					if(poco.GetIsValidFast("dlAPIContainer"))
					preparedCommand["@dlAPIContainer"] = poco.dlAPIContainer;
					if(poco.GetIsValidFast("dcDvDatenserver"))
					preparedCommand["@dcDvDatenserver"] = poco.dcDvDatenserver;
					if(poco.GetIsValidFast("dbDefault"))
					preparedCommand["@dbDefault"] = poco.dbDefault;
					if(poco.GetIsValidFast("dcGUID"))
					preparedCommand["@dcGUID"] = poco.dcGUID;
					if(poco.GetIsValidFast("ResxKeyTitle"))
					preparedCommand["@ResxKeyTitle"] = poco.ResxKeyTitle;
					if(poco.GetIsValidFast("ResxNameTitle"))
					preparedCommand["@ResxNameTitle"] = poco.ResxNameTitle;
					if(poco.GetIsValidFast("ResxKeyImage"))
					preparedCommand["@ResxKeyImage"] = poco.ResxKeyImage;
					if(poco.GetIsValidFast("ResxNameImage"))
					preparedCommand["@ResxNameImage"] = poco.ResxNameImage;
					if(poco.GetIsValidFast("timestamp"))
					preparedCommand["@timestamp"] = poco.timestamp;

					// Each record is sent in its own round trip; the reader is drained and
					// disposed before the next record sets parameters, since the connection cannot
					// run another command while a reader is still open.
					using (var dbDataReader = connection.ExecuteReader(preparedCommand))
					{
						// ToList reads every row before the first yield, so the reader is complete
						// even if the caller stops enumerating early.
						foreach(var realPoco in GetAll(dbDataReader, IsDokumentvorlagen, CreateNewDokumentvorlagenPoco).ToList())
						{
							// Because this method is an iterator, nothing runs until the result is
							// enumerated; a caller that never enumerates writes nothing.
							yield return realPoco;
						}
					}
				} 
			}
			finally
			{
				// Runs when enumeration finishes, fails or is abandoned by disposing the
				// enumerator; on an empty sequence no command is ever created.
				preparedCommand?.Dispose();
			}
		}
		
		/// <summary>
		/// Deletes a number of Dokumentvorlagen from the database.
		/// </summary>
		/// <param name="pocos">An IEnumerable of DokumentvorlagenPoco objects holding the values to delete.</param>
		public void DeletePreparedDokumentvorlagen(IEnumerable<DokumentvorlagenPoco> pocos)
		{
			// The connection is opened here and disposed after all deletes, so the enumeration of
			// pocos runs entirely inside it.
			using (var connection = DatabaseConnectionsManager.CreateConnection())
			{
				DeletePreparedDokumentvorlagen(connection, pocos);
			}
		}

		/// <summary>
		/// Deletes a number of Dokumentvorlagen from the database.
		/// </summary>
		/// <param name="connection">The database connection to use for this operation.</param>
		/// <param name="pocos">An IEnumerable of DokumentvorlagenPoco objects holding the values to delete.</param>
		public void DeletePreparedDokumentvorlagen(IDatabaseConnection connection, IEnumerable<DokumentvorlagenPoco> pocos)
		{
			string sql = @"DELETE FROM [dbo].[Dokumentvorlagen]  
                           WHERE [dbo].[Dokumentvorlagen].[DokV_Id] = @DokV_Id
                            ";
			// The parameter is declared once as a 4-byte Int32 so the prepared statement can be
			// reused for every record without re-parsing.
			using (var preparedCommand = connection.CreateCommand(
				sql,
				CommandType.Text,
				connection.CreateParameter("@DokV_Id", DbType.Int32, 4, 10, 0)))
			{
				preparedCommand.Prepare();
				// Deletes one row per record by its DokV_Id only; other fields of the record are
				// ignored, and an id that matches no row deletes nothing without error.
				pocos.AllExecute((p) => 
				{
					preparedCommand["@DokV_Id"] = p.DokV_Id;
					// Each delete is its own statement on the given connection; a failure partway
					// leaves earlier deletes in place unless the caller's connection holds a
					// transaction.
					connection.ExecuteNonQuery(preparedCommand);
				});
			}
		}
		
		/// <summary>
		/// Returns the Id of the lookup-table <see cref="Dokumentvorlagen"/>.
		/// </summary>
		/// <param name="startTransaction">Specifies whether to start a transaction before accessing the database or not.</param>
		/// <returns>The id of this lookup-table in the database or null if no Id is available.</returns>
		public int? GetLookupIdDokumentvorlagen(bool startTransaction)
		{
			using (var connection = DatabaseConnectionsManager.CreateConnection())
			{
				return GetLookupIdDokumentvorlagen(connection, startTransaction);
			}
		}

		/// <summary>
		/// Returns the Id of the lookup-table <see cref="Dokumentvorlagen"/>.
		/// </summary>
		/// <param name="connection">The database connection to use for this operation.</param>
		/// <param name="startTransaction">Specifies whether to start a transaction before accessing the database or not.</param>
		/// <returns>The id of this lookup-table in the database or null if no Id is available.</returns>
		public int? GetLookupIdDokumentvorlagen(IDatabaseConnection connection, bool startTransaction)
		{
			// The table name is passed as a fixed string, so renaming the table requires changing
			// it here as well.
			return GetLookupId(connection, "Dokumentvorlagen", startTransaction);
		}
		
		
		/// <summary>
		/// The JOIN condition to use to implement the extender feature.
		/// </summary>
		protected virtual string DokumentInfoJoin
		{
			// Empty means no extra join; a derived class overrides this to add its extended fields
			// to the query.
			get => "" /* No Join available */;
		}

		/// <summary>
		/// Gets the major sort for the extender feature. This is the non-optional major sorting for the extended fields which are never null.
		/// </summary>
		/// <param name="orderBy">The orderBy clause to of the query.</param>
		/// <returns>The final orderBy clause to use to select rows for this instance including extender-feature.</returns>
		protected virtual string GetDokumentInfoOrderBy(string orderBy)
		{
			// The base returns the clause unchanged; an override puts its own sort ahead of the
			// caller's so extended fields sort first.
			return orderBy;
		}
		
		
			
		/// <summary>
		/// Create a new instance of <see cref="DokumentInfoPoco"/> by reading from <paramref name="dbDataReader"/>.
		/// </summary>
		/// <param name="dbDataReader">An instance of type <see cref="DbDataReader"/> containing the data to transfer to the new instance of <see cref="DokumentInfoPoco"/>.</param>
		/// <returns>An instance of type <see cref="DokumentInfoPoco"/> containing the data from the <see cref="DbDataReader"/>.</returns>
		protected DokumentInfoPoco CreateNewDokumentInfoPoco(DbDataReader dbDataReader)
		{
			// Reads every column by name, so the reader must return all of these columns; a
			// missing column fails here rather than leaving a default.
			return new DokumentInfoPoco
			{     
				DI_Id = dbDataReader.GetInt32("DI_Id"),     
				Zt_Id = dbDataReader.GetNullableInt32("Zt_Id"),     
				Ps_Id = dbDataReader.GetNullableInt32("Ps_Id"),     
				DI_DocInfo = dbDataReader.GetString("DI_DocInfo"),     
				DI_AngelegtDurch = dbDataReader.GetInt32("DI_AngelegtDurch"),     
				DI_AngelegtAm = dbDataReader.GetDateTime("DI_AngelegtAm"),     
				DI_BearbeitetDurch = dbDataReader.GetNullableInt32("DI_BearbeitetDurch"),     
				DI_BearbeitetAm = dbDataReader.GetNullableDateTime("DI_BearbeitetAm"),     
				DI_GeoeffnetDurch = dbDataReader.GetNullableInt32("DI_GeoeffnetDurch"),     
				DI_GeoeffnetAm = dbDataReader.GetNullableDateTime("DI_GeoeffnetAm"),     
				DI_GedrucktDurch = dbDataReader.GetNullableInt32("DI_GedrucktDurch"),     
				DI_GedrucktAm = dbDataReader.GetNullableDateTime("DI_GedrucktAm"),     
				DI_Status = dbDataReader.GetNullableInt16("DI_Status"),     
				DI_PrntOptText = dbDataReader.GetString("DI_PrntOptText"),     
				DI_PrntOptGenText = dbDataReader.GetString("DI_PrntOptGenText"),     
				DI_PropShowOnStart = dbDataReader.GetInt16("DI_PropShowOnStart"),     
				DI_NichtLoeschbar = dbDataReader.GetInt16("DI_NichtLoeschbar"),     
				DI_NichtVortragbar = dbDataReader.GetInt16("DI_NichtVortragbar"),     
				DI_AktBuchMonat = dbDataReader.GetNullableInt32("DI_AktBuchMonat"),     
				dlIconNr = dbDataReader.GetNullableInt32("dlIconNr"),     
				dlParentDocID = dbDataReader.GetNullableInt32("dlParentDocID"),     
				dcZustand = dbDataReader.GetString("dcZustand"),     
				DokV_ID = dbDataReader.GetInt32("DokV_ID"),     
				flZustKanzlei = dbDataReader.GetNullableInt32("flZustKanzlei"),     
				dcDummyInfo = dbDataReader.GetString("dcDummyInfo"),     
				dcFilePath = dbDataReader.GetString("dcFilePath"),     
				dlFeatures = dbDataReader.GetInt32("dlFeatures"),     
				timestamp = dbDataReader.GetBinary("timestamp"),     
				dcDMSKey = dbDataReader.GetString("dcDMSKey"),     
				dlEncryption = dbDataReader.GetInt32("dlEncryption"),         
			};
		}

		/// <summary>
		/// Create a new instance of <see cref="DokumentInfoPoco"/> by reading from <paramref name="dbDataReader"/>, but use <paramref name="template"/> to find out which data to really read.
		/// </summary>
		/// <param name="dbDataReader">An instance of type <see cref="DbDataReader"/> containing the data to transfer to the new instance of <see cref="DokumentInfoPoco"/>.</param>
		/// <param name="template">An instance of type <see cref="DokumentInfoPoco"/> which looks like the instance we want to create, expecially <see cref="DokumentInfoPoco.ValidProperties"/> which must not be null.</param>
		/// <returns>An instance of type <see cref="DokumentInfoPoco"/> containing the data from the <see cref="DbDataReader"/>.</returns>
		protected DokumentInfoPoco CreateNewDokumentInfoPocoByTemplate(DbDataReader dbDataReader, DokumentInfoPoco template)
		{
			// Without a template or its valid-field list the full reader is used, which needs
			// every column to be present.
			if (template != null && (template.ValidProperties != null))
			{
				// Fields the template does not mark as valid keep their defaults, so a query may
				// select only the marked columns.
				var result = new DokumentInfoPoco();
				if(template.GetIsValidFast("DI_Id"))
					result.DI_Id = dbDataReader.GetInt32("DI_Id");
				if(template.GetIsValidFast("Zt_Id"))
					result.Zt_Id = dbDataReader.GetNullableInt32("Zt_Id");
				if(template.GetIsValidFast("Ps_Id"))
					result.Ps_Id = dbDataReader.GetNullableInt32("Ps_Id");
				if(template.GetIsValidFast("DI_DocInfo"))
					result.DI_DocInfo = dbDataReader.GetString("DI_DocInfo");
				if(template.GetIsValidFast("DI_AngelegtDurch"))
					result.DI_AngelegtDurch = dbDataReader.GetInt32("DI_AngelegtDurch");
				if(template.GetIsValidFast("DI_AngelegtAm"))
					result.DI_AngelegtAm = dbDataReader.GetDateTime("DI_AngelegtAm");
				if(template.GetIsValidFast("DI_BearbeitetDurch"))
					result.DI_BearbeitetDurch = dbDataReader.GetNullableInt32("DI_BearbeitetDurch");
				if(template.GetIsValidFast("DI_BearbeitetAm"))
					result.DI_BearbeitetAm = dbDataReader.GetNullableDateTime("DI_BearbeitetAm");
				if(template.GetIsValidFast("DI_GeoeffnetDurch"))
					result.DI_GeoeffnetDurch = dbDataReader.GetNullableInt32("DI_GeoeffnetDurch");
				if(template.GetIsValidFast("DI_GeoeffnetAm"))
					result.DI_GeoeffnetAm = dbDataReader.GetNullableDateTime("DI_GeoeffnetAm");
				if(template.GetIsValidFast("DI_GedrucktDurch"))
					result.DI_GedrucktDurch = dbDataReader.GetNullableInt32("DI_GedrucktDurch");
				if(template.GetIsValidFast("DI_GedrucktAm"))
					result.DI_GedrucktAm = dbDataReader.GetNullableDateTime("DI_GedrucktAm");
				if(template.GetIsValidFast("DI_Status"))
					result.DI_Status = dbDataReader.GetNullableInt16("DI_Status");
				if(template.GetIsValidFast("DI_PrntOptText"))
					result.DI_PrntOptText = dbDataReader.GetString("DI_PrntOptText");
				if(template.GetIsValidFast("DI_PrntOptGenText"))
					result.DI_PrntOptGenText = dbDataReader.GetString("DI_PrntOptGenText");
				if(template.GetIsValidFast("DI_PropShowOnStart"))
					result.DI_PropShowOnStart = dbDataReader.GetInt16("DI_PropShowOnStart");
				if(template.GetIsValidFast("DI_NichtLoeschbar"))
					result.DI_NichtLoeschbar = dbDataReader.GetInt16("DI_NichtLoeschbar");
				if(template.GetIsValidFast("DI_NichtVortragbar"))
					result.DI_NichtVortragbar = dbDataReader.GetInt16("DI_NichtVortragbar");
				if(template.GetIsValidFast("DI_AktBuchMonat"))
					result.DI_AktBuchMonat = dbDataReader.GetNullableInt32("DI_AktBuchMonat");
				if(template.GetIsValidFast("dlIconNr"))
					result.dlIconNr = dbDataReader.GetNullableInt32("dlIconNr");
				if(template.GetIsValidFast("dlParentDocID"))
					result.dlParentDocID = dbDataReader.GetNullableInt32("dlParentDocID");
				if(template.GetIsValidFast("dcZustand"))
					result.dcZustand = dbDataReader.GetString("dcZustand");
				if(template.GetIsValidFast("DokV_ID"))
					result.DokV_ID = dbDataReader.GetInt32("DokV_ID");
				if(template.GetIsValidFast("flZustKanzlei"))
					result.flZustKanzlei = dbDataReader.GetNullableInt32("flZustKanzlei");
				if(template.GetIsValidFast("dcDummyInfo"))
					result.dcDummyInfo = dbDataReader.GetString("dcDummyInfo");
				if(template.GetIsValidFast("dcFilePath"))
					result.dcFilePath = dbDataReader.GetString("dcFilePath");
				if(template.GetIsValidFast("dlFeatures"))
					result.dlFeatures = dbDataReader.GetInt32("dlFeatures");
				if(template.GetIsValidFast("timestamp"))
					result.timestamp = dbDataReader.GetBinary("timestamp");
				if(template.GetIsValidFast("dcDMSKey"))
					result.dcDMSKey = dbDataReader.GetString("dcDMSKey");
				if(template.GetIsValidFast("dlEncryption"))
					result.dlEncryption = dbDataReader.GetInt32("dlEncryption");
				return result;
			}

			// Fallback for a null template or null valid-field list.
			return CreateNewDokumentInfoPoco(dbDataReader);
		}
	}
}
