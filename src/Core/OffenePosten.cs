/*
 * Reads the KuLief_Zeit rows for one Pl_Id into KuLiefZeitPoco objects. When the on-demand module
 * initializes, it registers that reader behind its interface as a singleton in the service
 * locator. Resolving the interface therefore depends on Initialize having run.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.OffenePosten;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Pelriro.Server.Core.OffenePostenStammdaten
{
    public interface IOffenePostenStammdatenDataLayer
    {
        IEnumerable<KuLiefZeitPoco> GetAllKuLiefZeitByPl_Id(IDatabaseConnection connection, int plId);
    }

    public class OffenePostenStammdatenDataLayer : IOffenePostenStammdatenDataLayer
    {
        public IEnumerable<KuLiefZeitPoco> GetAllKuLiefZeitByPl_Id(IDatabaseConnection connection, int plId)
        {
            var result = new List<KuLiefZeitPoco>();
            // CreateParameter receives a lambda that returns plId, so the value goes in as a
            // parameter rather than being spliced into the SQL text. The using block disposes the
            // reader even if a row fails.
            using (DbDataReader reader = connection.ExecuteReader("SELECT Pl_Id, Zt_Id FROM dbo.KuLief_Zeit WHERE Pl_Id = @Pl_Id", CommandType.Text, CommandBehavior.Default, connection.CreateParameter("@Pl_Id", () => plId)))
            {
                while (reader.Read())
                {
                    // Only Pl_Id and Zt_Id are selected, so only those two properties are filled.
                    // Because of the WHERE clause, every poco carries Pl_Id equal to plId.
                    result.Add(new KuLiefZeitPoco { Pl_Id = reader.GetInt32("Pl_Id"), Zt_Id = reader.GetInt32("Zt_Id") });
                }
            }
            // The list is fully built before it is returned, so when no rows match the caller gets
            // an empty list and not null.
            return result;
        }
    }

    /// <summary>The open-items master data, loaded on demand.</summary>
    [Module(ModuleName = "Daltetec.Pelriro.Shared.Core.OffenePosten", OnDemand = true)]
    public class OffenePostenModule : IModule
    {
        /// <summary>
        /// The locator is kept from construction so that registration can happen later, in
        /// Initialize.
        /// </summary>
        private readonly IServiceLocator _ServiceLocator;

        public OffenePostenModule(IServiceLocator serviceLocator)
        {
            _ServiceLocator = serviceLocator;
        }

        public void Initialize()
        {
            // Singleton lifetime means every resolution shares one instance. The data layer has no
            // fields, so that shared instance carries no per-call state.
            _ServiceLocator.RegisterType<IOffenePostenStammdatenDataLayer, OffenePostenStammdatenDataLayer>(ContainerExtensions.LifetimePolicy.Singleton);
        }
    }
}
