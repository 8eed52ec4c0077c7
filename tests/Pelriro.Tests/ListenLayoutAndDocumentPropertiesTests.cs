/*
 * Checks two storage services through a fresh TestHost. The list-layout service writes layouts in
 * a batch and reads them per principal or all together. It updates a single layout under
 * row-version checking and deletes a batch. The document-property service writes properties and
 * reads them back per folder Guid. Each test builds and disposes its own host, so no data is
 * shared between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Daltetec.Framework.Server.Core.DokumentEigenschaften;
using Daltetec.Framework.Server.Core.ListenLayoutVerwaltung;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Pelriro.Server.Modules.Allgemein.ListenLayoutVerwaltung;
using Xunit;

namespace Pelriro.Tests
{
    public class ListenLayoutAndDocumentPropertiesTests
    {
        private static readonly Guid Anna = Guid.NewGuid(), Ben = Guid.NewGuid();

        /// <summary>
        /// Builds an unsaved layout: Guid.Empty as the id and a null RowVersion mark it as new, so
        /// the service has to assign both when it is written.
        /// </summary>
        private static ListenLayoutVerwaltungPoco Layout(string title, Guid? principal)
        {
            return new ListenLayoutVerwaltungPoco
            {
                SYSt_ListenLayoutVerwaltung_Id = Guid.Empty, DokV_Id = 3, ErstelltDurch = Anna, SYSt_Principal_Id = principal,
                Titel = title, ErstelltAm = new DateTime(2026, 12, 1), Einstellungen = "<layout/>", RowVersion = null,
            };
        }

        [Fact]
        public void ListLayoutsByPrincipalAllWrittenAndDeleted()
        {
            using (var test = new TestHost())
            {
                var service = test.Get<IListenLayoutVerwaltungService>();
                var first = Layout("Anna's", Anna);
                first.AS_Id = 4;
                // Only the first layout gets an AS_Id, so the returned list can show that the
                // write keeps AS_Id per item and in input order.
                var written = service.WriteGetListenLayoutVerwaltung(new List<ListenLayoutVerwaltungPoco> { first, Layout("Ben's", Ben) });
                Assert.Equal(2, written.Count);
                Assert.Null(written[1].AS_Id);
                // Every written layout must come back with a real id and an 8-byte row version,
                // which the later update and stale-write checks compare.
                Assert.All(written, l => { Assert.NotEqual(Guid.Empty, l.SYSt_ListenLayoutVerwaltung_Id); Assert.Equal(8, l.RowVersion.Length); });

                Assert.Equal(new[] { "Anna's" }, service.GetListenLayoutVerwaltung(Anna).Select(l => l.Titel));
                Assert.Equal(2, service.GetAllListenLayoutVerwaltung().Count);

                var anna = written[0];
                anna.Titel = "Anna's, renamed";
                anna.AS_Id = null;
                // The update clears AS_Id, and the result shows that a null AS_Id is stored as it
                // is rather than kept from the earlier value.
                var updated = service.WriteGetListeLayoutVerwaltung(anna);
                Assert.Equal("Anna's, renamed", updated.Titel);
                Assert.Null(updated.AS_Id);
                // Compares the row versions byte by byte and takes the first difference, so the
                // new version must sort higher. First throws if the versions are equal, which
                // fails the test.
                Assert.True(updated.RowVersion.Zip(anna.RowVersion, (a, b) => a.CompareTo(b)).First(c => c != 0) > 0);

                // A write carrying the older row version leaves the newer row as it is.
                anna.Titel = "stale";
                // anna still holds the row version from before the rename, so this write must
                // return null instead of overwriting the row.
                Assert.Null(service.WriteGetListeLayoutVerwaltung(anna));
                Assert.Equal("Anna's, renamed", service.GetListenLayoutVerwaltung(Anna).Single().Titel);

                // Deleting with updated, which carries the current row version, must remove Anna's
                // layout and leave only Ben's.
                service.DeleteListeLayoutVerwaltung(new List<ListenLayoutVerwaltungPoco> { updated });
                Assert.Equal(new[] { "Ben's" }, service.GetAllListenLayoutVerwaltung().Select(l => l.Titel));
            }
        }

        [Fact]
        public void DocumentPropertiesOfOneFolderStructure()
        {
            using (var test = new TestHost())
            {
                var service = test.Get<IDokumentEigenschaftenService>();
                // The properties below are written with AS_Id 42 and then read back by this folder
                // Guid. The test expects both keys under it and nothing under the neighbouring
                // Guid.
                var folder = new Guid("00000000-0000-0000-0000-00000000002a");
                var written = service.WriteDokumentEigenschaften(new List<DokumentEigenschaftPoco>
                {
                    new DokumentEigenschaftPoco { REt_DokumentEigenschaft_Id = Guid.Empty, AS_Id = 42, Schluessel = "Farbe", Wert = "blau" },
                    new DokumentEigenschaftPoco { REt_DokumentEigenschaft_Id = Guid.Empty, AS_Id = 42, Schluessel = "Form", Wert = null },
                });
                Assert.Equal(2, written.Count);
                // The keys are sorted before comparing because the read order is not part of the
                // check. The null Wert of "Form" must still produce a row.
                Assert.Equal(new[] { "Farbe", "Form" }, service.GetDokumentEigenschaften(folder).Select(p => p.Schluessel).OrderBy(k => k));
                Assert.Empty(service.GetDokumentEigenschaften(new Guid("00000000-0000-0000-0000-00000000002b")));
            }
        }
    }
}
