/*
 * Tests the licensing service on a database without licence data. The service is reached through
 * the container and through the host's text commands, which take an interface, a method and JSON
 * arguments and answer with JSON, "ok" or text starting with "fault:". The tests cover the named
 * activity checks, module and function-right queries, unlicensed templates and areas, a refused
 * logon, and the clearing of cached settings when the operation mode changes.
 */
using System;
using System.Linq;
using Daltetec.Framework.Shared.Core.BasicServices.Configuration;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Xunit;

namespace Pelriro.Tests
{
    /// <summary>A fresh database holds no licence and no module keys; the checks run in that state.</summary>
    public class LicensingTests
    {
        [Fact]
        public void ActivityChecksFailWithoutLicenceData()
        {
            using (var test = new TestHost())
            {
                var service = test.Get<ILicensingService>();
                // The container hands out one instance per host.
                Assert.Same(service, test.Get<ILicensingService>());
                foreach (var check in new[] { "CreateNewCompany", "CreateNewOffice", "NumberOfActiveWorkstations", "LicenseRestricted", "LicenseExpired" })
                {
                    // In this state each known check throws NullReferenceException rather than
                    // returning false.
                    Assert.Throws<NullReferenceException>(() => service.CheckActivity(check));
                }
            }
        }

        [Fact]
        public void UnknownCheckNameThrows()
        {
            using (var test = new TestHost())
            {
                Assert.Throws<InvalidOperationException>(() => test.Get<ILicensingService>().CheckActivity("NoSuchCheck"));
                // Through the host the same exception comes back as text starting with "fault:"
                // and its type name.
                Assert.StartsWith("fault: InvalidOperationException", test.Host.Call("ILicensingService CheckActivity [\"NoSuchCheck\"]"));
            }
        }

        [Fact]
        public void ModulesAbsentFromTheSettingsAreUnlicensed()
        {
            using (var test = new TestHost())
            {
                var service = test.Get<ILicensingService>();
                Assert.False(service.CheckModule("Kassenbuch"));
                Assert.Empty(service.GetLicensedModules());
                // An empty list serializes as "[]".
                Assert.Equal("[]", test.Host.Call("ILicensingService GetLicensedModules []"));
            }
        }

        [Fact]
        public void FixedRightsReportedWhileDocumentArchiveIsUnlicensed()
        {
            using (var test = new TestHost())
            {
                // Nine rights, ids 54 to 62.
                Assert.Equal(Enumerable.Range(54, 9), test.Get<ILicensingService>().GetNichtLizensierteFunktionsRechte());
            }
        }

        [Fact]
        public void NoLicenceInfoOnAFreshDatabase()
        {
            using (var test = new TestHost())
            {
                Assert.Null(test.Get<ILicensingService>().GetLicenseInfo());
                Assert.Equal("null", test.Host.Call("ILicensingService GetLicenseInfo []"));
            }
        }

        [Fact]
        public void TemplatesAndAreasMarkedUnlicensedAreListed()
        {
            using (var test = new TestHost())
            {
                // Install type 6 is marked unlicensed and linked to area 1 and template 10.
                test.Sql(@"INSERT INTO dbo.Register (Reg_Id) VALUES (1), (2);
                        INSERT INTO dbo.tInstArt (idIA, dbIALizenz) VALUES (6, 0);
                        INSERT INTO dbo.tIARegister (fiIA, fiReg) VALUES (6, 1);
                        INSERT INTO dbo.Dokumentvorlagen (DokV_Id, DokV_Titel, Reg_Id) VALUES (10, 'A', 1), (11, 'B', 2);
                        INSERT INTO dbo.tIADokvorlagen (fiIA, fiDokV) VALUES (6, 10)");
                var service = test.Get<ILicensingService>();
                // Both templates and both areas are listed, not only the ones linked to type 6.
                Assert.Equal(new[] { 10, 11 }, service.GetNichtLizensierteDokumentvorlagen());
                Assert.Equal(new[] { 1, 2 }, service.GetNichtLizensierteSachgebiete());
            }
        }

        [Fact]
        public void LogonRejectedWithoutLicence()
        {
            using (var test = new TestHost())
            {
                // Logon is refused with a fault, so no session exists afterwards.
                Assert.StartsWith("fault:", test.Host.Call("logon anna PC1"));
                Assert.Empty(test.Host.Sessions.GetLoggedOnUsers());
            }
        }

        [Fact]
        public void CachesClearedOnOperationModeChange()
        {
            using (var test = new TestHost())
            {
                var service = test.Get<ILicensingService>();
                // This first check reads the settings and caches them.
                service.CheckModule("Kassenbuch");
                test.Sql("DROP TABLE [dbo].[Einstellungen]");
                // With the table gone, the check still answers from the cache and logs nothing
                // about it.
                Assert.False(service.CheckModule("Kassenbuch"));
                Assert.DoesNotContain(test.Log, l => l.Contains("Einstellungen"));

                // Switching the mode to Ready clears the caches, so the next check reads again,
                // fails on the missing table and logs it, while still answering false.
                Assert.Equal("ok", test.Host.Call("mode Ready"));
                Assert.False(service.CheckModule("Kassenbuch"));
                Assert.Contains(test.Log, l => l.Contains("Einstellungen"));
            }
        }
    }
}
