/*
 * Tests the per-table calls of the data layer directly, below the service, with the layer taken
 * from a fresh TestHost container. RoundTrip drives one table through a write, a template read, a
 * stale write and a delete. Which stale-write check it makes depends on whether the POCO type has
 * a RowVersion property. Further tests cover the place watcher and the version check on place
 * updates, how a template's set properties and filter conditions shape the query, and how ids come
 * from the lookup calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Pelriro.Server.Modules.Allgemein;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Xunit;
using static Pelriro.Tests.TestHost;

namespace Pelriro.Tests
{
    /// <summary>The per-table calls of PelriroAllgemeinDataLayerBase through PelriroAllgemeinDataLayer, built by the host's container.</summary>
    public sealed class DataLayerBaseTests : IDisposable
    {
        private readonly TestHost _Test = new TestHost();
        private readonly PelriroAllgemeinDataLayer _Layer;

        public DataLayerBaseTests()
        {
            _Layer = _Test.Get<PelriroAllgemeinDataLayer>();
        }

        public void Dispose()
        {
            _Test.Dispose();
        }


        /// <summary>Write, find by a filter, refuse a stale write (tables with a row version), delete.</summary>
        private static void RoundTrip<T>(T poco, Func<T, T> write, Func<T, IEnumerable<T>> read, Action<IEnumerable<T>> delete,
            string filterProperty, object filterValue, Func<T, object> key, Action<T> makeStale, Func<T, string> text) where T : PocoBase, new()
        {
            // The write returns the stored row, which must keep the key the caller gave.
            var stored = write(poco);
            Assert.Equal(key(poco), key(stored));
            var found = read(Where(new T(), filterProperty, ConditionOperator.Equal, filterValue)).Single();
            Assert.Equal(key(poco), key(found));
            // Reflection picks the branch: a RowVersion property means the table's writes are
            // checked against the stored version.
            var version = typeof(T).GetProperty("RowVersion");
            // Changes the text on the caller's object, so that the branches can tell a refused
            // write from an accepted one.
            makeStale(poco);
            if (version != null)
            {
                // A stored row carries an 8-byte version.
                Assert.Equal(8, ((byte[])version.GetValue(stored)).Length);
                // With a version other than the stored one, the write is refused: null comes back
                // and the stored text is still the old one.
                version.SetValue(poco, new byte[8]);
                Assert.Null(write(poco));
                Assert.Equal(text(stored), text(read(Where(new T(), filterProperty, ConditionOperator.Equal, filterValue)).Single()));
            }
            else
            {
                // Without a version the write simply overwrites and returns the changed text.
                Assert.Equal(text(poco), text(write(poco)));
            }

            // Deletes the copy found by the filter; afterwards the same filter finds nothing.
            delete(new[] { found });
            Assert.Empty(read(Where(new T(), filterProperty, ConditionOperator.Equal, filterValue)));
        }

        private BankPoco Bank(string blz)
        {
            // The id comes from the lookup call, so the bank has its key before the write.
            return _Layer.InsertOrUpdateBank(new BankPoco { IdBank = _Layer.GetLookupIdBank(false).Value, dcBLZ = blz, dcBezeichnung = "Bank " + blz });
        }

        [Fact]
        public void BanksCountriesAndFiscalYearsRoundTrip()
        {
            RoundTrip(new BankPoco { IdBank = _Layer.GetLookupIdBank(false).Value, dcBLZ = "10020030", dcBezeichnung = "Testbank" },
                _Layer.InsertOrUpdateBank, _Layer.GetBankByTemplate, _Layer.DeletePreparedBank,
                "dcBLZ", "10020030", b => b.IdBank, b => b.dcBezeichnung = "Stale", b => b.dcBezeichnung);
            // Land takes its key directly, here 49, rather than from a lookup call.
            RoundTrip(new LandPoco { La_Id = 49, La_Name = "Deutschland", dcISO2 = "DE" },
                _Layer.InsertOrUpdateLand, _Layer.GetLandByTemplate, _Layer.DeletePreparedLand,
                "dcISO2", "DE", l => l.La_Id, l => l.La_Name = "Stale", l => l.La_Name);
            RoundTrip(new PersonWirtschaftsjahrPoco { WJ_Id = _Layer.GetLookupIdPersonWirtschaftsjahr(false).Value, PS_Id = 1, Zt_Id = 2, WJ_Bezeichnung = "2026" },
                _Layer.InsertOrUpdatePersonWirtschaftsjahr, _Layer.GetPersonWirtschaftsjahrByTemplate, _Layer.DeletePreparedPersonWirtschaftsjahr,
                "PS_Id", 1, w => w.WJ_Id, w => w.WJ_Bezeichnung = "2027", w => w.WJ_Bezeichnung);
        }

        [Fact]
        public void PlacesAreWrittenWatchedAndFound()
        {
            var place = _Layer.InsertOrUpdateOrt(new OrtPoco { idPLZ = 1, dcPLZ = "10115", dcOrt = "Berlin" });
            Assert.Equal("Berlin", place.dcOrt);
            var changes = new List<ChangeKind>();
            using (var watcher = _Layer.CreateOrtWatcher())
            using (var changed = new ManualResetEventSlim())
            {
                watcher.DataChanged += (sender, e) => { changes.Add(e.ChangeKind); changed.Set(); };
                // The update carries only dcOrt and the current version; the watcher has 5 s to
                // report it as an update.
                _Layer.InsertOrUpdateOrt(new OrtPoco { idPLZ = 1, dcOrt = "Berlin-Mitte", RowVersion = place.RowVersion });
                Assert.True(changed.Wait(5000));
            }
            Assert.Equal(ChangeKind.Update, changes.First());

            // After that update the old version no longer matches, so this write is refused with
            // null.
            Assert.Null(_Layer.InsertOrUpdateOrt(new OrtPoco { idPLZ = 1, dcOrt = "stale", RowVersion = place.RowVersion }));
            // The row is still found by dcPLZ although the update did not set it, so properties
            // left unset are not written.
            Assert.Equal("Berlin-Mitte", _Layer.GetOrtByTemplate(Where(new OrtPoco(), "dcPLZ", ConditionOperator.Equal, "10115")).Single().dcOrt);
        }

        [Fact]
        public void TemplatesSelectTheirValidColumnsAndFilterNullableOnes()
        {
            var bank = Bank("40050060");
            // Setting dcBLZ, even to null, marks it as a column to read: the result carries that
            // column but not dcBezeichnung, and the null template value adds no filter.
            var only = _Layer.GetBankByTemplate(Where(new BankPoco { dcBLZ = null }, "IdBank", ConditionOperator.Equal, bank.IdBank)).Single();
            Assert.Equal("40050060", only.dcBLZ);
            Assert.False(only.GetIsValidFast("dcBezeichnung"));

            // flMitarbeiter was never set, so IsNull matches the one bank and IsNotNull matches
            // none.
            Assert.Single(_Layer.GetBankByTemplate(Where(new BankPoco(), "flMitarbeiter", ConditionOperator.IsNull)));
            Assert.Empty(_Layer.GetBankByTemplate(Where(new BankPoco(), "flMitarbeiter", ConditionOperator.IsNotNull)));

            // IsNull on the non-nullable key is refused: the call logs the fault and returns
            // nothing instead of throwing.
            Assert.Empty(_Layer.GetBankByTemplate(Where(new BankPoco(), "IdBank", ConditionOperator.IsNull)));
            Assert.Contains(_Test.Log, l => l.Contains("IdBank cannot be NULL"));
        }

        [Fact]
        public void LookupIdsComeFromTheStoredProcedureOneAfterAnother()
        {
            // Each call takes the next id, 1 then 2.
            Assert.Equal(new int?[] { 1, 2 }, new[] { _Layer.GetLookupIdBank(false), _Layer.GetLookupIdBank(false) });
            // Each table has its own counter, so the first address id is 1 even after two bank
            // ids.
            Assert.Equal(1, _Layer.GetLookupIdAdresse(false));
        }
    }
}
