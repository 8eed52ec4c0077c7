/*
 * Reads licensing data from the database: settings key/value pairs, license info from a stored
 * procedure, a count of records per type, and a parsed license record. Each read has two
 * overloads. The parameterless one opens a connection through the connections manager, disposes it
 * when done, and passes it to the overload that takes a connection. Every body runs inside the
 * exception manager's Process, with null or 0 passed as the value for a failed call.
 * GetLicenseData calls GetLicenseTuples, which calls GetLicenceString; that method decrypts one
 * settings row, and its fields, separated by '|', are then read by position.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;

using Microsoft.Practices.ServiceLocation;

using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Framework.Shared.Core.Encryption;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Server.Core.DataLayerInterfaces;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>
    /// licensing data access class
    /// </summary>
    class LicensingDataLayer
    {
        #region constructors...

        /// <summary>
        /// initializes a new instance of the <see cref="LicensingDataLayer"/> class.
        /// </summary>
        /// <param name="serviceLocator">locator object</param>
        public LicensingDataLayer(IServiceLocator serviceLocator)
        {
            // Both managers are resolved once here. Every method depends on _ExceptionManager, and
            // the parameterless overloads also depend on _DatabaseConnectionsManager.
            ServiceLocator = serviceLocator;

            _DatabaseConnectionsManager = ServiceLocator.GetInstance<IDatabaseConnectionsManager>();
            _ExceptionManager = ServiceLocator.GetInstance<IExceptionManager>();
        }
        #endregion
                
        #region protected members...

        /// <summary>
        /// Locator object (set by constructors only)
        /// </summary>
        protected IServiceLocator ServiceLocator { get; private set; }

        /// <summary>
        /// database connection manager
        /// </summary>
        protected IDatabaseConnectionsManager _DatabaseConnectionsManager;

        /// <summary>
        /// exception manager
        /// </summary>
        protected IExceptionManager _ExceptionManager;
        #endregion

        #region private members...

        /// <summary>
        /// crypt key for license
        /// </summary>
        private readonly byte[] _CryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
                                                             0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,  
                                                             0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        #endregion

        public Dictionary<string, string> GetModules()
        {
            // The using block disposes the connection even though the return happens inside it.
            return _ExceptionManager.Process(() =>
            {
                using (var database = _DatabaseConnectionsManager.CreateConnection())
                {
                    return GetModules(database);
                }
            }, null);
        }

        /// <summary>
        /// Liest alle Einstellungen als Schlüssel-Wert-Paare aus.
        /// </summary>
        /// <returns>The <see cref="Dictionary{TKey,TValue}"/>.</returns>
        public Dictionary<string, string> GetModules(IDatabaseConnection connection)
        {
            return _ExceptionManager.Process(() =>
            {
                string query =
                    @"SELECT Ein_Schluessel, Ein_String
                            FROM [dbo].[Einstellungen]";

                using (var readerEinstellungen = connection.ExecuteReader(query, null))
                {
                    // Keys are compared ignoring case, so two rows whose keys differ only in case
                    // count as duplicates. Add then throws inside Process. An empty table gives an
                    // empty dictionary.
                    Dictionary<string, string> result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                    while (readerEinstellungen.Read())
                        result.Add(readerEinstellungen.GetString("Ein_Schluessel"), readerEinstellungen.GetString("Ein_String"));

                    return result;
                }
            }, null);
        }

        /// <summary>
        /// Reads the license info.
        /// </summary>
        /// <returns>license info or null on error</returns>
        public LicenseInfoPoco GetLicenseInfo()
        {
            return _ExceptionManager.Process(() =>
            {
                using (var database = _DatabaseConnectionsManager.CreateConnection())
                {
                    return GetLicenseInfo(database);
                }
            }, null);
        }

        /// <summary>
        /// Reads the license info.
        /// </summary>
        /// <returns>license info or null on error</returns>
        public LicenseInfoPoco GetLicenseInfo(IDatabaseConnection connection)
        {
            return _ExceptionManager.Process(() =>
            {

                // Only the first row of the stored procedure's result is read. Any further rows
                // are ignored.
                using (var datareader = connection.ExecuteReader("SYSp_InfoLizenz", CommandType.StoredProcedure, CommandBehavior.Default))
                {
                    if (datareader.Read())
                    {
                        return new LicenseInfoPoco()
                                 {
                                     LicenceHolder = datareader.GetString("Lizenznehmer"),
                                     Modules = datareader.GetString("Module"),
                                     AddOnProducts = datareader.GetString("Zusatzprodukte"),
                                     AddOnDocuments = datareader.GetString("Zusatzauswertungen"),
                                     CompleteContent = datareader.GetString("Lizenzinhalt"),
                                     CustomGroup = datareader.GetString("Kundengruppe"),
                                 };
                    }
                    // No row gives null, which the caller cannot tell apart from a failed call.
                    return null;
                }
            }, null);
        }
        /// <summary>
        /// Liefert die Anzahl der Akten für den gewünschten Aktentyp zurück
        /// </summary>
        /// <param name="companyType">Aktentyp</param>
        /// <returns>Anzahl</returns>
        public int GetCountAkten(CompanyType companyType)
        {
            return _ExceptionManager.Process<int>(() =>
            {
                using (var database = _DatabaseConnectionsManager.CreateConnection())
                {
                    return GetCountAkten(database, companyType);
                }
            }, 0);
        }
        /// <summary>
        /// Liefert die Anzahl der Akten für den gewünschten Aktentyp zurück
        /// </summary>
        /// <param name="connection">Datenbankverbindung</param>
        /// <param name="companyType">Aktentyp</param>
        /// <returns>Anzahl</returns>
        public int GetCountAkten(IDatabaseConnection connection, CompanyType companyType)
        {
            return _ExceptionManager.Process<int>(() =>
            {
                // Counts distinct persons that have at least one Akten row whose Akt_Papierkorb is
                // not 2. If @AktenTyp is 1, only Mandant_Zeit rows with MaZt_Kanzlei = 0 match;
                // any other value needs a nonzero MaZt_Kanzlei. A value of 2 also excludes Pl_Art
                // 4, and a value of 16 keeps only Pl_Art 4. For example, 16 counts persons with a
                // nonzero MaZt_Kanzlei and Pl_Art = 4.
                string query = @"SELECT COUNT(DISTINCT dbo.Person_v4.Ps_Id)
                     FROM dbo.Person_v4 
                     INNER JOIN dbo.Personalie ON dbo.Person_v4.Ps_Id = dbo.Personalie.Ps_Id
                     INNER JOIN dbo.Mandant_Zeit ON dbo.Personalie.Pl_Id = dbo.Mandant_Zeit.Pl_Id
                     INNER JOIN dbo.Akten ON dbo.Person_v4.Ps_Id = dbo.Akten.Ps_Id
                     WHERE (
                            (@AktenTyp = 1 AND dbo.Mandant_Zeit.MaZt_Kanzlei = 0) OR 
                            (@AktenTyp <> 1 AND dbo.Mandant_Zeit.MaZt_Kanzlei <> 0)
                           )
                       AND ((@AktenTyp = 2) AND (dbo.Personalie.Pl_Art <> 4) OR (@AktenTyp <> 2))
                       AND ((@AktenTyp = 16) AND (dbo.Personalie.Pl_Art = 4) OR (@AktenTyp <> 16))
                       AND (dbo.Akten.Akt_Papierkorb <> 2)";

                // The reader is not in a using block, so the finally below disposes it whether
                // Read succeeds, returns or throws.
                var reader = connection.ExecuteReader(
                    query,
                    CommandType.Text,
                    CommandBehavior.Default,
                    connection.CreateParameter("@AktenTyp", () => companyType));
                try
                {
                    if (reader.Read())
                    {
                        // Column 0 is the COUNT value. A COUNT query always yields one row, so the
                        // 0 below is only reached if no row comes back.
                        return reader.GetInt32(0);
                    }

                    return 0;
                }
                finally
                {
                    if (reader != null)
                        ((System.IDisposable)reader).Dispose();
                }
            }, 0);
        }
        /// <summary>
        /// Liest die Lizenzinformationen für die angeschlossene Benutzer- Installation aus
        /// </summary>
        /// <returns>Lizenzdaten, null wenn keine gefunden wurden</returns>
        public LicenseData GetLicenseData()
        {
            return _ExceptionManager.Process<LicenseData>(() =>
            {
                using (var database = _DatabaseConnectionsManager.CreateConnection())
                {
                    return GetLicenseData(database);
                }
            }, null);
        }

        /// <summary>
        /// Liest die Lizenzinformationen für die angeschlossene Benutzer- Installation aus
        /// </summary>
        /// <returns>Lizenzdaten, null wenn keine gefunden wurden</returns>
        public LicenseData GetLicenseData(IDatabaseConnection connection)
        {
            return _ExceptionManager.Process<LicenseData>(() =>
            {
                // Stays null when no license string could be read and decrypted.
                LicenseData result = null;

                // Fields 3 to 10 are read as indexes 2 to 9. A string with fewer than ten fields
                // throws IndexOutOfRangeException inside Process instead of returning partial
                // data.
                string[] licenseTuples = GetLicenseTuples(connection);

                if (licenseTuples != null)
                {
                    result = new LicenseData();
                    string[] combinedFieldSplitResults = null;
                    string licenseField = null;

                    // Felder gemäß Satzerstellung parsen

                    // Feld 7 - Anzahl Arbeitsplätze (eBilanz-Erweiterung)
                    //
                    licenseField = licenseTuples[6];

                    // Field 7 may hold two counts separated by ';'. For example, "5;2" sets 5
                    // workstations and 2 eBilanz workstations. A plain "5" sets 5 and 0. In the
                    // plain case Convert.ToInt32 returns 0 for null but throws for "" or
                    // non-numeric text.
                    if (!licenseField.IsNullOrEmpty() && licenseField.Contains(";"))
                    {
                        combinedFieldSplitResults = licenseField.Split(';');

                        // 7.1 - Anzahl Arbeitsplätze
                        result.MaximumWorkstationCount = Convert.ToInt32(combinedFieldSplitResults[0]);

                        // 7.2 - Anzahl Workstations eBilanz
                        result.MaximumWorkstationCountEBilanz = Convert.ToInt32(combinedFieldSplitResults[1]);
                    }
                    else
                    {
                        result.MaximumWorkstationCount = Convert.ToInt32(licenseField);
                        result.MaximumWorkstationCountEBilanz = 0;
                    }

                    // Feld 9 - Anzahl Mandanten (eBilanz-Erweiterung)
                    //
                    licenseField = licenseTuples[8];

                    // Same two-part layout as field 7. For example, "40;10" gives a company count
                    // of 40 and an eBilanz company count of 10, while "40" gives 40 and 0.
                    if (!licenseField.IsNullOrEmpty() && licenseField.Contains(";"))
                    {
                        combinedFieldSplitResults = licenseField.Split(';');

                        // 9.1 - legacy value unkown
                        result.MaximumCompanyCount = Convert.ToInt32(combinedFieldSplitResults[0]);

                        // 9.2 - Anzahl Mandanten eBilanz
                        result.MaximumCompanyCountEBilanz = Convert.ToInt32(combinedFieldSplitResults[1]);
                    }
                    else
                    {
                        result.MaximumCompanyCount = Convert.ToInt32(licenseField);
                        result.MaximumCompanyCountEBilanz = 0;
                    }

                    // Feld 10 - Anzahl Behördenzugänge zur Kanzleiverwaltung
                    //
                    licenseField = licenseTuples[9];

                    // A missing or empty field 10 means 0 office accesses.
                    if (!licenseField.IsNullOrEmpty())
                        result.MaximumOfficeCount = Convert.ToInt32(licenseField);
                    else
                        result.MaximumOfficeCount = 0;

                    // Feld 6 - Kennzeichen Lizenzart
                    //
                    licenseField = licenseTuples[5];

                    // Only "U", in either case, marks an unrestricted license. Any other non-empty
                    // value is restricted, and an empty field counts as unrestricted.
                    if (!licenseField.IsNullOrEmpty())
                        result.Restricted = !(licenseField.ToUpper() == "U");
                    else
                        result.Restricted = false;


                    // Unrestricted licenses never expire, and restricted ones keep this value
                    // unless field 5 parses.
                    result.ExpirationDate = DateTime.MaxValue;

                    // prüfe, ob gesondertes Ablaufdatum vorliegt
                    if (result.Restricted)
                    {                        
                        // Feld 5 - Ablaufdatum
                        //
                        licenseField = licenseTuples[4];
                        DateTime exprirationDate;
                        // Field 5 must be exactly eight digits in year, month, day order under the
                        // invariant culture. A missing or malformed date silently leaves
                        // DateTime.MaxValue, so the restricted license does not expire.
                        if (!licenseField.IsNullOrEmpty() && DateTime.TryParseExact(licenseField, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out exprirationDate))
                            result.ExpirationDate = exprirationDate;
                    }

                    // Feld 3 - Kundennummer
                    //
                    licenseField = licenseTuples[2];

                    // Field 3 must be numeric when present. Non-numeric text throws, and the whole
                    // result becomes the failure value.
                    if (!licenseField.IsNullOrEmpty())
                        result.CustomerNumber = Convert.ToInt32(licenseField);
                    else
                        result.CustomerNumber = 0;

                    // Feld 4 - Kundenname
                    //
                    licenseField = licenseTuples[3];

                    // An empty customer name is stored as null, not as an empty string.
                    if (!licenseField.IsNullOrEmpty())
                        result.CustomerName = licenseField;
                    else
                        result.CustomerName = null;
                }


                return result;
            }, null);            
        }
        /// <summary>
        /// Erstellt aus den Einzel- Datenbytes eine lesbare Zeichenkette.
        /// </summary>
        /// <param name="bytes">Bytefolge.</param>
        /// <returns>String</returns>
        private string GetStringFromBytes(byte[] bytes)
        {
            // Each byte becomes one character with the same code point (0–255), so the string has
            // as many characters as the array has bytes.
            var result = new StringBuilder();
            foreach (var byteValue in bytes)
            {
                result.Append(char.ConvertFromUtf32(byteValue));
            }

            return result.ToString();
        }

        /// <summary>
        /// Liest die verschlüsselte Lizenzierung aus Tabellen.
        /// </summary>
        /// <returns>
        /// Lizenzierung aus Datenbank.
        /// </returns>
        private string[] GetLicenseTuples(IDatabaseConnection connection)
        {
            // Null or empty text gives null, which GetLicenseData returns unchanged. Otherwise the
            // text is split on '|', and field n of the record sits at index n-1.
            string decryptedLicence = GetLicenceString(connection);
            if (!decryptedLicence.IsNullOrEmpty())
            {
                // Lizenzfelder auftrennen
                string[] licenseTuples = decryptedLicence.Split('|');

                return licenseTuples;
            }
            return null;
        }

        /// <summary>
        /// Liest die verschlüsselte Lizenzierung aus Tabellen.
        /// </summary>
        /// <returns>
        /// Lizenzierung aus Datenbank.
        /// </returns>
        private string GetLicenceString(IDatabaseConnection connection)
        {

            return _ExceptionManager.Process(() =>
            {
                // The same key string is used both to build the lookup key and to decrypt the
                // stored value.
                string sharedKey = GetStringFromBytes(_CryptKey);

                // RC4 Schlüssel für Lizenz- Datensatz verschlüsseln
                var encrypt = new LegacyRc4();
                // The settings row is not stored under the plain name. Its Ein_Schluessel holds
                // "Lizenz" passed through CryptStringRC4Hex with the shared key and the flag true,
                // so the lookup must use this same transformed value.
                string licenceEntryDbKey = encrypt.CryptStringRC4Hex("Lizenz", sharedKey, true);

                // Lizenzinformationen lesen
                string query =
                    @"SELECT dbo.Einstellungen.Ein_String
                               FROM dbo.Einstellungen
                               WHERE dbo.Einstellungen.Ein_Schluessel = @Key";

                // Stays null when no row matches, which makes the method return null below.
                string encryptedLicence = null;
                using (var reader = connection.ExecuteReader(query, CommandType.Text, CommandBehavior.Default,
                    connection.CreateParameter("@Key", () => licenceEntryDbKey)))
                {


                    // Only the first matching row is read.
                    if (reader.Read())
                    {
                        encryptedLicence = reader.GetString("Ein_String");
                    }
                }

                // Lizenzinformationen für den dekodierten Inhalt bereit stellen
                if (!encryptedLicence.IsNullOrEmpty())
                {
                    // The stored value goes back through CryptStringRC4Hex with the same key and
                    // the flag false to yield the plain '|'-separated record.
                    string result = encrypt.CryptStringRC4Hex(encryptedLicence, sharedKey, false);

                    return result;
                }
                return null;
            }, null);
        }



    }
}
