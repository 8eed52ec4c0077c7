/*
 * When this on-demand Prism module loads, it registers the year-forward service with the
 * application's service locator, so resolving IYearForwardService yields a YearForwardService. The
 * two modules listed as dependencies are initialized first.
 */
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;




namespace Daltetec.Pelriro.Server.Modules.Allgemein.YearForward
{
    #region Module
 
    /// <summary>
    /// With OnDemand = true, the module is not initialized at startup. It is initialized only when
    /// requested under this ModuleName.
    /// </summary>
    [Module(ModuleName = "Daltetec.Pelriro.Shared.Core.Allgemein.YearForward", OnDemand = true)]
    [ModuleServiceContract(typeof(Daltetec.Pelriro.Shared.Core.Allgemein.IYearForwardService), ModuleServiceKind.Service)]
    [ModuleDependency("Daltetec.Pelriro.Shared.Core.ServiceInterface.PelriroAllgemein")]
    [ModuleDependency("Daltetec.Pelriro.Shared.Core.ServiceInterface.Pelriro")]
    public class YearForwardModule : IModule
    {
        protected IServiceLocator ServiceLocator { get; private set; }
        /// <summary>
        /// The locator comes in through the constructor and is kept for Initialize; construction
        /// does nothing else.
        /// </summary>
        public YearForwardModule(IServiceLocator serviceLocator)
        {
            this.ServiceLocator = serviceLocator;
        }

        #region IModule
        public void Initialize()
        {
            // This is the only registration, so the service cannot be resolved through the locator
            // before the module has been initialized.
            ServiceLocator.RegisterType< Daltetec.Pelriro.Shared.Core.Allgemein.IYearForwardService, YearForwardService>();
        }
        


        #endregion
    }
    #endregion
}
