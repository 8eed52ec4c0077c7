/*
 * Declares a class with no fields, properties or methods beyond a parameterless constructor that
 * does nothing, so creating an instance has no side effects.
 */
using System.Data.SqlClient;
using Daltetec.Framework.Server.Core.DataLayerInterfaces;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Framework.Shared.Core.Encryption;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Framework.Shared.Core.System;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Pelriro.Shared.Core.OffenePosten;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.Buchungskreis
{
    public class BuchungskreisModule
    {
        /// <summary>
        /// Performs no initialization, so every instance is identical and carries no state.
        /// </summary>
        public BuchungskreisModule()
        {
        }
    }
}
