using Microsoft.Practices.ServiceLocation;

using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Pelriro.Server.Core.PelriroAllgemein;


namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>
    /// Server Legacyeinstellung
    /// </summary>
    public class PelriroCompanyCmcServer : PelriroCompanyCmcBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PelriroCompanyCmcServer"/> class.
        /// </summary>
        /// <param name="serviceLocator">locator object</param>
        public PelriroCompanyCmcServer(IServiceLocator serviceLocator)
            : base(serviceLocator)
        {

        }


    }
}
