/*
 * Tests the external-application module in two ways. Through its service with a session user,
 * listing depends on which employee each entry belongs to. Through its data layer directly, a
 * template's filter conditions become the query's WHERE clause. The Application helper builds an
 * entry with id 0 and an executable named after its title.
 */
using System.Collections.Generic;
using System.Linq;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Pelriro.Server.Modules.Allgemein.ExternalApplications;
using Daltetec.Pelriro.Shared.Core.Allgemein.ExternalApplications;
using Xunit;

namespace Pelriro.Tests
{
    public class ExternalApplicationsTests
    {
        private static ExternalApplicationPoco Application(string title, int? employee)
        {
            // Id 0 makes each write an insert that assigns a new id.
            return new ExternalApplicationPoco { idAkteProgramm = 0, Title = title, Executable = title + ".exe", Ps_Id = employee };
        }

        [Fact]
        public void WriteListAndDeleteThroughTheLoadedModule()
        {
            // Session user 7 decides which entries the listing shows.
            using (var test = new TestHost(userId: 7))
            {
                var service = test.Get<IExternalApplicationsService>();
                var shared = service.WriteExternalApplication(Application("Shared", null));
                var own = service.WriteExternalApplication(Application("Own", 7));
                service.WriteExternalApplication(Application("Other", 8));
                // New ids rise with each insert.
                Assert.True(own.idAkteProgramm > shared.idAkteProgramm);

                own.Arguments = "-x";
                // Writing an entry with its id updates it in place.
                var updated = service.WriteExternalApplication(own);
                Assert.Equal(own.idAkteProgramm, updated.idAkteProgramm);
                Assert.Equal("-x", updated.Arguments);

                // The listing holds the user's own entry and the shared one without an employee,
                // but not the entry of employee 8.
                Assert.Equal(new[] { "Own", "Shared" }, service.GetAllExternalApplications().Select(a => a.Title));

                service.DeleteExternalApplication(own);
                Assert.Equal(new[] { "Shared" }, service.GetAllExternalApplications().Select(a => a.Title));
            }
        }

        [Fact]
        public void TemplateFilterConditionsBecomeTheWhereClause()
        {
            using (var test = new TestHost())
            {
                // The data layer applies no user filter.
                var dataLayer = test.Get<ExternalApplicationsDataLayer>();
                dataLayer.InsertOrUpdateExternalApplication(Application("A", 1));
                dataLayer.InsertOrUpdateExternalApplication(Application("B", null));
                dataLayer.InsertOrUpdateExternalApplication(Application("C", 2));

                // Setting Title, even to null, marks it as the only column read, which is why
                // Executable is not valid on the results.
                var template = new ExternalApplicationPoco { Title = null };
                // In with an array matches employees 1 and 2, so A and C, but not B, which has no
                // employee.
                template.FilterConditions.Add(new FilterCondition { PropertyName = "Ps_Id", Operator = ConditionOperator.In, Value = new[] { 1, 2 } });
                var found = dataLayer.GetExternalApplicationByTemplate(template).ToList();
                Assert.Equal(new[] { "A", "C" }, found.Select(a => a.Title));
                Assert.False(found[0].GetIsValidFast("Executable"));

                template.FilterConditions[0] = new FilterCondition { PropertyName = "Ps_Id", Operator = ConditionOperator.IsNull };
                // IsNull picks out the one entry without an employee.
                Assert.Equal(new[] { "B" }, dataLayer.GetExternalApplicationByTemplate(template).Select(a => a.Title));

                // A condition the column map cannot take is a fault, which the exception manager turns into the empty result.
                template.FilterConditions[0] = new FilterCondition { PropertyName = "Title", Operator = ConditionOperator.IsNull };
                Assert.Empty(dataLayer.GetExternalApplicationByTemplate(template));
                // The log names the refused condition.
                Assert.Contains(test.Log, entry => entry.Contains("Title cannot be NULL"));
            }
        }
    }
}
