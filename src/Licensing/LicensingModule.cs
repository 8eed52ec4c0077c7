namespace Daltetec.Pelriro.Server.Modules.Allgemein.Licensing
{
	using Microsoft.Practices.Composite.Modularity;
	using Microsoft.Practices.ServiceLocation;
	using Daltetec.Framework.Shared.Core.SharedFunctions;
	using Daltetec.Pelriro.Shared.Core.Allgemein;

	/// <summary>
	///  Modul für das Lizenzieren.
	/// </summary>
	[ModuleDependency("TopicBasedPublishSubscribeModule")]
	[Module(ModuleName = "Daltetec.Pelriro.Shared.Core.Allgemein.Licensing", OnDemand = false)]
	[ModuleServiceContract(typeof(ILicensingService), ModuleServiceKind.Public)]
	public class LicensingModule : IModule
	{
		/// <summary>
		/// Gets the service locator.
		/// </summary>
		/// <value>Der <see cref="IServiceLocator"/>zum Zugriff auf die registrierten Komponenten.</value>
		protected IServiceLocator ServiceLocator { get; private set; }

		/// <summary>
		///     Initializes a new instance of the <see cref="LicensingModule"/> class.
		/// </summary>
		/// <param name="serviceLocator">Die ZugriffsComponente des Containers.</param>
		public LicensingModule(IServiceLocator serviceLocator) => ServiceLocator = serviceLocator;

		/// <inheritdoc />
		public void Initialize()
		{
			// One instance is registered, so every consumer shares its caches and event
			// subscriptions. The module depends on TopicBasedPublishSubscribeModule because the
			// workstation check needs ITopicBasedClientManager.
			ServiceLocator.RegisterInstance<ILicensingService>(
				ServiceLocator.GetInstance<LicensingService>(),
				ContainerExtensions.LifetimePolicy.AccordingToDeclaration);
		}
	}
}
