/*
 * Turns rows of a DbDataReader into PersonWirtschaftsjahrPoco objects and builds the matching SQL
 * column lists for the Person_Wirtschaftsjahr table. A template poco with ValidProperties set
 * picks a subset of the 47 columns. GetPerson_WirtschaftsjahrDefaulSqlColumsFromTemplate writes
 * that subset into a select list, and CreateNewPerson_WirtschaftsjahrPocoByTemplate reads the same
 * subset back by column name, so both calls must get the same template. Without a usable template,
 * both fall back to the default column list and the full-row factory
 * CreateNewPerson_WirtschaftsjahrPoco. IsPerson_Wirtschaftsjahr tests whether a reader carries the
 * full column set in its fixed order, and CreatePersonWirtschaftsjahrWatcher hands the full-row
 * factory to a new watcher.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;

using Daltetec.Framework.Shared.Core.Native;


namespace Daltetec.Pelriro.Server.Modules.Allgemein {
    public abstract partial class PelriroAllgemeinDataLayerBase {
        #region [ TableName/Alias ]
        
        #endregion
        
        #region SqlColums
        
        
        /// <summary>
        /// Builds one poco from the reader's current row, filling only the properties the template
        /// marks as valid. Every other property keeps the value a freshly constructed poco has.
        /// Columns are read by name, so their position in the result set does not matter, but each
        /// valid property needs a column of that exact name in the row. The select list that
        /// GetPerson_WirtschaftsjahrDefaulSqlColumsFromTemplate builds from the same template
        /// supplies exactly those columns. A null template, or one with null ValidProperties, is
        /// not an error; control falls through to the full-row factory at the end.
        /// </summary>
        protected Daltetec.Pelriro.Shared.Core.Allgemein.PersonWirtschaftsjahrPoco CreateNewPerson_WirtschaftsjahrPocoByTemplate(System.Data.Common.DbDataReader dbDataReader, Daltetec.Pelriro.Shared.Core.Allgemein.PersonWirtschaftsjahrPoco template){
              // Both tests are needed because a template that exists but has no ValidProperties
              // cannot say which columns to read. The && short-circuits, so ValidProperties is
              // never touched on a null template.
              if ((template != null) && template.ValidProperties != null){
              Daltetec.Pelriro.Shared.Core.Allgemein.PersonWirtschaftsjahrPoco result = new Daltetec.Pelriro.Shared.Core.Allgemein.PersonWirtschaftsjahrPoco();
              // Each block pairs a property with the column of the same name. The string given to
              // GetIsValidFast and the one given to the reader getter must stay identical, and the
              // same name must appear in the matching block of the column-list builder below, or
              // the reader will ask for a column the query did not select.
              if (template.GetIsValidFast("WJ_Id")) {   
                  // WJ_Id, PS_Id and Zt_Id use the non-nullable GetInt32, while the columns that
                  // follow use GetNullableInt32. If a property changes between nullable and
                  // non-nullable on the poco, the getter here has to change with it.
                  result.WJ_Id = dbDataReader.GetInt32("WJ_Id");
              }
              if (template.GetIsValidFast("PS_Id")) {   
                  result.PS_Id = dbDataReader.GetInt32("PS_Id");
              }
              if (template.GetIsValidFast("Zt_Id")) {   
                  result.Zt_Id = dbDataReader.GetInt32("Zt_Id");
              }
              if (template.GetIsValidFast("Kr_Id")) {   
                  // Kr_Id through KKk_Id_3 are assigned from nullable getters, unlike the three id
                  // columns above.
                  result.Kr_Id = dbDataReader.GetNullableInt32("Kr_Id");
              }
              if (template.GetIsValidFast("KKr_Id")) {   
                  result.KKr_Id = dbDataReader.GetNullableInt32("KKr_Id");
              }
              if (template.GetIsValidFast("KKk_Id_1")) {   
                  result.KKk_Id_1 = dbDataReader.GetNullableInt32("KKk_Id_1");
              }
              if (template.GetIsValidFast("KKk_Id_2")) {   
                  result.KKk_Id_2 = dbDataReader.GetNullableInt32("KKk_Id_2");
              }
              if (template.GetIsValidFast("KKk_Id_3")) {   
                  result.KKk_Id_3 = dbDataReader.GetNullableInt32("KKk_Id_3");
              }
              if (template.GetIsValidFast("WJ_EUR")) {   
                  // WJ_EUR is read as a 16-bit integer through the non-nullable getter, so the
                  // poco receives the raw short value from the column.
                  result.WJ_EUR = dbDataReader.GetInt16("WJ_EUR");
              }
              if (template.GetIsValidFast("WJ_BuchForm")) {   
                  result.WJ_BuchForm = dbDataReader.GetNullableInt16("WJ_BuchForm");
              }
              if (template.GetIsValidFast("WJ_Bezeichnung")) {   
                  // WJ_Bezeichnung is the only text column and the only one read with GetString.
                  // All other columns are numeric, date or decimal.
                  result.WJ_Bezeichnung = dbDataReader.GetString("WJ_Bezeichnung");
              }
              if (template.GetIsValidFast("WJ_Sachkto_von")) {   
                  // Each _von and _bis column is read on its own. Nothing here checks that a von
                  // value lies below its bis value or that both are present.
                  result.WJ_Sachkto_von = dbDataReader.GetNullableInt32("WJ_Sachkto_von");
              }
              if (template.GetIsValidFast("WJ_Sachkto_bis")) {   
                  result.WJ_Sachkto_bis = dbDataReader.GetNullableInt32("WJ_Sachkto_bis");
              }
              if (template.GetIsValidFast("WJ_Debitor_von")) {   
                  result.WJ_Debitor_von = dbDataReader.GetNullableInt32("WJ_Debitor_von");
              }
              if (template.GetIsValidFast("WJ_Debitor_bis")) {   
                  result.WJ_Debitor_bis = dbDataReader.GetNullableInt32("WJ_Debitor_bis");
              }
              if (template.GetIsValidFast("WJ_Kreditor_von")) {   
                  result.WJ_Kreditor_von = dbDataReader.GetNullableInt32("WJ_Kreditor_von");
              }
              if (template.GetIsValidFast("WJ_Kreditor_bis")) {   
                  result.WJ_Kreditor_bis = dbDataReader.GetNullableInt32("WJ_Kreditor_bis");
              }
              if (template.GetIsValidFast("Wj_KostErfassung")) {   
                  result.Wj_KostErfassung = dbDataReader.GetNullableInt16("Wj_KostErfassung");
              }
              if (template.GetIsValidFast("Wj_VerarbKs1")) {   
                  result.Wj_VerarbKs1 = dbDataReader.GetNullableInt16("Wj_VerarbKs1");
              }
              if (template.GetIsValidFast("Wj_VerarbKs2")) {   
                  result.Wj_VerarbKs2 = dbDataReader.GetNullableInt16("Wj_VerarbKs2");
              }
              if (template.GetIsValidFast("Wj_VerarbKs3")) {   
                  result.Wj_VerarbKs3 = dbDataReader.GetNullableInt16("Wj_VerarbKs3");
              }
              if (template.GetIsValidFast("Wj_VerarbKa")) {   
                  result.Wj_VerarbKa = dbDataReader.GetNullableInt16("Wj_VerarbKa");
              }
              if (template.GetIsValidFast("Wj_OPBuchhaltung")) {   
                  result.Wj_OPBuchhaltung = dbDataReader.GetNullableInt16("Wj_OPBuchhaltung");
              }
              if (template.GetIsValidFast("Wj_Personenkonten")) {   
                  result.Wj_Personenkonten = dbDataReader.GetNullableInt16("Wj_Personenkonten");
              }
              if (template.GetIsValidFast("Wj_Istversteuerung")) {   
                  // Wj_Istversteuerung uses the non-nullable GetInt16, unlike the neighbouring Wj_
                  // columns, which use GetNullableInt16.
                  result.Wj_Istversteuerung = dbDataReader.GetInt16("Wj_Istversteuerung");
              }
              if (template.GetIsValidFast("WJ_Datum")) {   
                  // WJ_Datum is the only date column and is read with the nullable DateTime
                  // getter.
                  result.WJ_Datum = dbDataReader.GetNullableDateTime("WJ_Datum");
              }
              if (template.GetIsValidFast("WJ_Mitarbeiter")) {   
                  result.WJ_Mitarbeiter = dbDataReader.GetNullableInt32("WJ_Mitarbeiter");
              }
              if (template.GetIsValidFast("WJ_Basis")) {   
                  result.WJ_Basis = dbDataReader.GetNullableInt16("WJ_Basis");
              }
              if (template.GetIsValidFast("WJ_KostAufw")) {   
                  result.WJ_KostAufw = dbDataReader.GetNullableInt32("WJ_KostAufw");
              }
              if (template.GetIsValidFast("WJ_KostErtrag")) {   
                  result.WJ_KostErtrag = dbDataReader.GetNullableInt32("WJ_KostErtrag");
              }
              if (template.GetIsValidFast("WJ_KostPerson")) {   
                  result.WJ_KostPerson = dbDataReader.GetNullableInt32("WJ_KostPerson");
              }
              if (template.GetIsValidFast("diBuchungskreise")) {   
                  // diBuchungskreise and the three diKKK Zuord columns use the non-nullable Int16
                  // getter.
                  result.diBuchungskreise = dbDataReader.GetInt16("diBuchungskreise");
              }
              if (template.GetIsValidFast("diKKK1Zuord")) {   
                  result.diKKK1Zuord = dbDataReader.GetInt16("diKKK1Zuord");
              }
              if (template.GetIsValidFast("diKKK2Zuord")) {   
                  result.diKKK2Zuord = dbDataReader.GetInt16("diKKK2Zuord");
              }
              if (template.GetIsValidFast("diKKK3Zuord")) {   
                  result.diKKK3Zuord = dbDataReader.GetInt16("diKKK3Zuord");
              }
              if (template.GetIsValidFast("flFremdKrId")) {   
                  result.flFremdKrId = dbDataReader.GetNullableInt32("flFremdKrId");
              }
              if (template.GetIsValidFast("dbMitDevisen")) {   
                  result.dbMitDevisen = dbDataReader.GetInt16("dbMitDevisen");
              }
              if (template.GetIsValidFast("dzKursDiffErtrag")) {   
                  // dzKursDiffErtrag and dzKursDiffAufwand are the only decimal columns, and both
                  // use the nullable decimal getter.
                  result.dzKursDiffErtrag = dbDataReader.GetNullableDecimal("dzKursDiffErtrag");
              }
              if (template.GetIsValidFast("dzKursDiffAufwand")) {   
                  result.dzKursDiffAufwand = dbDataReader.GetNullableDecimal("dzKursDiffAufwand");
              }
              if (template.GetIsValidFast("diLenFibuendnr")) {   
                  result.diLenFibuendnr = dbDataReader.GetInt16("diLenFibuendnr");
              }
              if (template.GetIsValidFast("dbEingabeFibuendnr")) {   
                  result.dbEingabeFibuendnr = dbDataReader.GetInt16("dbEingabeFibuendnr");
              }
              if (template.GetIsValidFast("diGewinneinkunftsart")) {   
                  result.diGewinneinkunftsart = dbDataReader.GetInt16("diGewinneinkunftsart");
              }
              if (template.GetIsValidFast("dbKoreMitLeistungsmonat")) {   
                  result.dbKoreMitLeistungsmonat = dbDataReader.GetInt16("dbKoreMitLeistungsmonat");
              }
              if (template.GetIsValidFast("dbGutschrMitFaell")) {   
                  result.dbGutschrMitFaell = dbDataReader.GetInt16("dbGutschrMitFaell");
              }
              if (template.GetIsValidFast("dlWJTyp")) {   
                  // dlWJTyp is read as a 32-bit integer, while the db and di columns around it are
                  // read as 16-bit.
                  result.dlWJTyp = dbDataReader.GetInt32("dlWJTyp");
              }
              if (template.GetIsValidFast("dbKkeErweitert")) {   
                  result.dbKkeErweitert = dbDataReader.GetInt16("dbKkeErweitert");
              }
              if (template.GetIsValidFast("dbFibuLeistungsmonat")) {   
                  result.dbFibuLeistungsmonat = dbDataReader.GetInt16("dbFibuLeistungsmonat");
              }
            // Reached only on the template path. If the template marks few properties as valid,
            // the result has most properties left at their constructed values.
            return result;
            }
            // Fallback for a null template or null ValidProperties. It delegates to
            // CreateNewPerson_WirtschaftsjahrPoco, the same factory the watcher receives below.
            return this.CreateNewPerson_WirtschaftsjahrPoco(dbDataReader);
        }
        
        /// <summary>
        /// Returns a comma-separated list of qualified, bracketed column names, one per valid
        /// property, in the fixed order of the 47 columns. For example, a template with only WJ_Id
        /// and PS_Id valid yields "T.[WJ_Id],T.[PS_Id]", where T is the value of
        /// Person_WirtschaftsjahrTableName. A template with no valid property yields an empty
        /// string rather than the default list, which a query built from it has to account for. A
        /// null template or null ValidProperties returns Person_WirtschaftsjahrDefaulSqlColums.
        /// </summary>
        protected static string GetPerson_WirtschaftsjahrDefaulSqlColumsFromTemplate(Daltetec.Pelriro.Shared.Core.Allgemein.PersonWirtschaftsjahrPoco template){
            // Same guard as in the reader method. Keeping the two guards alike makes the select
            // list and the reader take the template path or the default path together.
            if ((template != null) && template.ValidProperties != null) {
                StringBuilder sb  = new StringBuilder();
                // Despite the variable's name, this is always the table name; no alias is
                // substituted, so every column is qualified with Person_WirtschaftsjahrTableName.
                string tableNameOrAlias = Person_WirtschaftsjahrTableName;
                  if (template.GetIsValidFast("WJ_Id")) {   
                          // Every entry ends with a comma, so each block can be added or skipped
                          // without knowing its neighbours. The single trailing comma left at the
                          // end is stripped after the last block. The brackets quote the column
                          // name.
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "WJ_Id");
                  }
                  if (template.GetIsValidFast("PS_Id")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "PS_Id");
                  }
                  if (template.GetIsValidFast("Zt_Id")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "Zt_Id");
                  }
                  if (template.GetIsValidFast("Kr_Id")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "Kr_Id");
                  }
                  if (template.GetIsValidFast("KKr_Id")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "KKr_Id");
                  }
                  if (template.GetIsValidFast("KKk_Id_1")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "KKk_Id_1");
                  }
                  if (template.GetIsValidFast("KKk_Id_2")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "KKk_Id_2");
                  }
                  if (template.GetIsValidFast("KKk_Id_3")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "KKk_Id_3");
                  }
                  if (template.GetIsValidFast("WJ_EUR")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "WJ_EUR");
                  }
                  if (template.GetIsValidFast("WJ_BuchForm")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "WJ_BuchForm");
                  }
                  if (template.GetIsValidFast("WJ_Bezeichnung")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "WJ_Bezeichnung");
                  }
                  if (template.GetIsValidFast("WJ_Sachkto_von")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "WJ_Sachkto_von");
                  }
                  if (template.GetIsValidFast("WJ_Sachkto_bis")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "WJ_Sachkto_bis");
                  }
                  if (template.GetIsValidFast("WJ_Debitor_von")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "WJ_Debitor_von");
                  }
                  if (template.GetIsValidFast("WJ_Debitor_bis")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "WJ_Debitor_bis");
                  }
                  if (template.GetIsValidFast("WJ_Kreditor_von")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "WJ_Kreditor_von");
                  }
                  if (template.GetIsValidFast("WJ_Kreditor_bis")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "WJ_Kreditor_bis");
                  }
                  if (template.GetIsValidFast("Wj_KostErfassung")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "Wj_KostErfassung");
                  }
                  if (template.GetIsValidFast("Wj_VerarbKs1")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "Wj_VerarbKs1");
                  }
                  if (template.GetIsValidFast("Wj_VerarbKs2")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "Wj_VerarbKs2");
                  }
                  if (template.GetIsValidFast("Wj_VerarbKs3")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "Wj_VerarbKs3");
                  }
                  if (template.GetIsValidFast("Wj_VerarbKa")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "Wj_VerarbKa");
                  }
                  if (template.GetIsValidFast("Wj_OPBuchhaltung")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "Wj_OPBuchhaltung");
                  }
                  if (template.GetIsValidFast("Wj_Personenkonten")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "Wj_Personenkonten");
                  }
                  if (template.GetIsValidFast("Wj_Istversteuerung")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "Wj_Istversteuerung");
                  }
                  if (template.GetIsValidFast("WJ_Datum")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "WJ_Datum");
                  }
                  if (template.GetIsValidFast("WJ_Mitarbeiter")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "WJ_Mitarbeiter");
                  }
                  if (template.GetIsValidFast("WJ_Basis")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "WJ_Basis");
                  }
                  if (template.GetIsValidFast("WJ_KostAufw")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "WJ_KostAufw");
                  }
                  if (template.GetIsValidFast("WJ_KostErtrag")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "WJ_KostErtrag");
                  }
                  if (template.GetIsValidFast("WJ_KostPerson")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "WJ_KostPerson");
                  }
                  if (template.GetIsValidFast("diBuchungskreise")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "diBuchungskreise");
                  }
                  if (template.GetIsValidFast("diKKK1Zuord")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "diKKK1Zuord");
                  }
                  if (template.GetIsValidFast("diKKK2Zuord")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "diKKK2Zuord");
                  }
                  if (template.GetIsValidFast("diKKK3Zuord")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "diKKK3Zuord");
                  }
                  if (template.GetIsValidFast("flFremdKrId")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "flFremdKrId");
                  }
                  if (template.GetIsValidFast("dbMitDevisen")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "dbMitDevisen");
                  }
                  if (template.GetIsValidFast("dzKursDiffErtrag")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "dzKursDiffErtrag");
                  }
                  if (template.GetIsValidFast("dzKursDiffAufwand")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "dzKursDiffAufwand");
                  }
                  if (template.GetIsValidFast("diLenFibuendnr")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "diLenFibuendnr");
                  }
                  if (template.GetIsValidFast("dbEingabeFibuendnr")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "dbEingabeFibuendnr");
                  }
                  if (template.GetIsValidFast("diGewinneinkunftsart")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "diGewinneinkunftsart");
                  }
                  if (template.GetIsValidFast("dbKoreMitLeistungsmonat")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "dbKoreMitLeistungsmonat");
                  }
                  if (template.GetIsValidFast("dbGutschrMitFaell")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "dbGutschrMitFaell");
                  }
                  if (template.GetIsValidFast("dlWJTyp")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "dlWJTyp");
                  }
                  if (template.GetIsValidFast("dbKkeErweitert")) {   
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "dbKkeErweitert");
                  }
                  if (template.GetIsValidFast("dbFibuLeistungsmonat")) {   
                          // Last block. The block order here matches the positional order that
                          // IsPerson_Wirtschaftsjahr checks, ending at index 46.
                          sb.AppendFormat("{0}.[{1}],", tableNameOrAlias, "dbFibuLeistungsmonat");
                  }
               // Trim drops surrounding whitespace, so the EndsWith test below looks at the real
               // last character.
               string sbTemp = sb.ToString().Trim();
               // Strips exactly one trailing comma; "T.[WJ_Id]," becomes "T.[WJ_Id]". An empty
               // string fails both tests and passes through unchanged.
               if (sbTemp.Length > 0 && sbTemp.EndsWith(",")){
                   sbTemp = sbTemp.Remove(sbTemp.Length-1);
               }
            // The template path returns here even when nothing was appended and the list is empty.
            return sbTemp;
            }
            // Used only when the template or its ValidProperties is null, matching the fallback of
            // the reader method.
            return Person_WirtschaftsjahrDefaulSqlColums;
        }
        
        /// <summary>
        /// Reports whether the reader's first 47 columns have exactly the expected names in the
        /// expected order. Unlike the template reader, which reads by name, this check compares
        /// positions. Extra columns after index 46 are allowed. Comparison uses string equality,
        /// which is ordinal and case-sensitive, so, for example, "Wj_KostErfassung" must come back
        /// with that exact casing. A reader opened on a template select list with fewer columns
        /// fails this test.
        /// </summary>
        protected static bool IsPerson_Wirtschaftsjahr(System.Data.Common.DbDataReader dbDataReader) {
            // FieldCount > 46 means at least 47 columns. Because && short-circuits, a smaller
            // result set fails before GetName is asked for an index past the last column.
            return ((dbDataReader.FieldCount > 46) 
                        && (dbDataReader.GetName(0) == "WJ_Id") 
                        && (dbDataReader.GetName(1) == "PS_Id") 
                        && (dbDataReader.GetName(2) == "Zt_Id") 
                        && (dbDataReader.GetName(3) == "Kr_Id") 
                        && (dbDataReader.GetName(4) == "KKr_Id") 
                        && (dbDataReader.GetName(5) == "KKk_Id_1") 
                        && (dbDataReader.GetName(6) == "KKk_Id_2") 
                        && (dbDataReader.GetName(7) == "KKk_Id_3") 
                        && (dbDataReader.GetName(8) == "WJ_EUR") 
                        && (dbDataReader.GetName(9) == "WJ_BuchForm") 
                        && (dbDataReader.GetName(10) == "WJ_Bezeichnung") 
                        && (dbDataReader.GetName(11) == "WJ_Sachkto_von") 
                        && (dbDataReader.GetName(12) == "WJ_Sachkto_bis") 
                        && (dbDataReader.GetName(13) == "WJ_Debitor_von") 
                        && (dbDataReader.GetName(14) == "WJ_Debitor_bis") 
                        && (dbDataReader.GetName(15) == "WJ_Kreditor_von") 
                        && (dbDataReader.GetName(16) == "WJ_Kreditor_bis") 
                        && (dbDataReader.GetName(17) == "Wj_KostErfassung") 
                        && (dbDataReader.GetName(18) == "Wj_VerarbKs1") 
                        && (dbDataReader.GetName(19) == "Wj_VerarbKs2") 
                        && (dbDataReader.GetName(20) == "Wj_VerarbKs3") 
                        && (dbDataReader.GetName(21) == "Wj_VerarbKa") 
                        && (dbDataReader.GetName(22) == "Wj_OPBuchhaltung") 
                        && (dbDataReader.GetName(23) == "Wj_Personenkonten") 
                        && (dbDataReader.GetName(24) == "Wj_Istversteuerung") 
                        && (dbDataReader.GetName(25) == "WJ_Datum") 
                        && (dbDataReader.GetName(26) == "WJ_Mitarbeiter") 
                        && (dbDataReader.GetName(27) == "WJ_Basis") 
                        && (dbDataReader.GetName(28) == "WJ_KostAufw") 
                        && (dbDataReader.GetName(29) == "WJ_KostErtrag") 
                        && (dbDataReader.GetName(30) == "WJ_KostPerson") 
                        && (dbDataReader.GetName(31) == "diBuchungskreise") 
                        && (dbDataReader.GetName(32) == "diKKK1Zuord") 
                        && (dbDataReader.GetName(33) == "diKKK2Zuord") 
                        && (dbDataReader.GetName(34) == "diKKK3Zuord") 
                        && (dbDataReader.GetName(35) == "flFremdKrId") 
                        && (dbDataReader.GetName(36) == "dbMitDevisen") 
                        && (dbDataReader.GetName(37) == "dzKursDiffErtrag") 
                        && (dbDataReader.GetName(38) == "dzKursDiffAufwand") 
                        && (dbDataReader.GetName(39) == "diLenFibuendnr") 
                        && (dbDataReader.GetName(40) == "dbEingabeFibuendnr") 
                        && (dbDataReader.GetName(41) == "diGewinneinkunftsart") 
                        && (dbDataReader.GetName(42) == "dbKoreMitLeistungsmonat") 
                        && (dbDataReader.GetName(43) == "dbGutschrMitFaell") 
                        && (dbDataReader.GetName(44) == "dlWJTyp") 
                        && (dbDataReader.GetName(45) == "dbKkeErweitert") 
                        && (dbDataReader.GetName(46) == "dbFibuLeistungsmonat")) ;
        }
        
        #endregion
        
        #region Watchers
        /// <summary>
        /// Creates a watcher for this entity type, passing the service locator and the method group
        /// CreateNewPerson_WirtschaftsjahrPoco as its row factory. The factory it receives builds
        /// full-row pocos, not template-restricted ones. Each call returns a new watcher, typed
        /// only as WatcherBase.
        /// </summary>
        public Daltetec.Framework.Server.Core.Infrastructure.DataAccess.WatcherBase<Daltetec.Pelriro.Shared.Core.Allgemein.PersonWirtschaftsjahrPoco> CreatePersonWirtschaftsjahrWatcher() {
              // The method group becomes a delegate bound to this data-layer instance, so the
              // watcher keeps a reference to this instance for as long as it holds the delegate.
              return new PersonWirtschaftsjahrWatcher(this.ServiceLocator, this.CreateNewPerson_WirtschaftsjahrPoco);
        }
        
        #endregion
    }
}
