using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>The server's Pelriro settings, which the application server fills from its configuration.</summary>
    public class PelriroSettings
    {
        public string TransactionDataPath { get; set; }
    }

    [Module(ModuleName = "Daltetec.Pelriro.Shared.Core.ServiceInterface.Pelriro")]
    public class PelriroModule : IModule
    {
        private readonly IServiceLocator _ServiceLocator;

        public PelriroModule(IServiceLocator serviceLocator)
        {
            _ServiceLocator = serviceLocator;
        }

        public void Initialize()
        {
            _ServiceLocator.RegisterType<IPelriroService, PelriroService>(ContainerExtensions.LifetimePolicy.Singleton);
        }
    }

    public class PelriroService : IPelriroService
    {
        private readonly PelriroSettings _Settings;

        public PelriroService(PelriroSettings settings)
        {
            _Settings = settings;
        }

        public string GetTransactionDataPath()
        {
            return _Settings.TransactionDataPath;
        }
    }
}
