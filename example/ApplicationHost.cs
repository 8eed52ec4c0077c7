/*
 * Runs the modules of one assembly as a local application server driven by text calls. The
 * constructor creates the database from the assembly's embedded .sql scripts when the file is
 * absent and registers the framework services. It then reads the stored schema version, loads the
 * modules in dependency order, resolves their service contracts and calls
 * ContainerInitializeInstance on initialized instances. Call parses each line and handles the
 * cache, logon and mode commands itself. Anything else goes by reflection to a contract's
 * container instance and comes back as JSON or a fault string. CmcCache and Sessions are the very
 * objects registered in the container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Text.Json;
using Daltetec.Framework.Server.Core.AccessControl;
using Daltetec.Framework.Server.Core.DataAccess;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.SqlServer;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BasicServices.Common;
using Daltetec.Framework.Shared.Core.BasicServices.Configuration;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Server.Modules.Allgemein;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Microsoft.Practices.Composite.Logging;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.ServiceLocation;

namespace Pelriro.Host
{
    /// <summary>The host's settings: the database file, the session's user and company, the transaction-data folder.</summary>
    public class HostSettings
    {
        /// <summary>
        /// Has no default; Program fills it from the first command-line argument, and the
        /// constructor creates the database there when no file exists.
        /// </summary>
        public string DatabaseFile { get; set; }
        /// <summary>
        /// UserId and UserName go only into the session principal the constructor registers;
        /// Program can override UserId with --user but leaves UserName at its default.
        /// </summary>
        public int UserId { get; set; } = 1;
        public string UserName { get; set; } = "admin";
        /// <summary>
        /// Passed through ToGuid to become the ContextId of the registered navigation context.
        /// </summary>
        public int CompanyId { get; set; } = 1;
        /// <summary>
        /// Copied into the registered CmcCacheManager's IsEnabled at construction; later switching
        /// goes through the cache command, not through this property.
        /// </summary>
        public bool CmcCache { get; set; }
        /// <summary>
        /// The initializer runs once per HostSettings, so the temp path is fixed when the settings
        /// object is created; the folder is only handed on in PelriroSettings, not created here.
        /// </summary>
        public string TransactionDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "Pelriro", "Bewegungsdaten");
    }

    /// <summary>
    /// Does the application server's part: builds the container with the framework services, opens
    /// the database (created from the schema when new), loads the modules in dependency order (those on demand that serve no contract when asked for) and
    /// serves calls on their service contracts.
    /// </summary>
    public sealed class ApplicationHost : IDisposable
    {
        /// <summary>
        /// Loaded by name on every access to Modules; the schema scripts, the module types and the
        /// first place Contract searches all come from this assembly.
        /// </summary>
        public const string ModulesAssembly = "Daltetec.Pelriro.Server.Modules.Allgemein";

        /// <summary>The application server's own modules, which it sets up before the modules of src/.</summary>
        public static readonly string[] HostModules = { "TopicBasedPublishSubscribeModule" };

        /// <summary>
        /// Registration order matters: DatabaseSettings and the connections manager must be
        /// registered before the session principal and DatabaseVersion use them, and every service
        /// must be in place before any module loads. A null logger falls back to a TextLogger.
        /// </summary>
        public ApplicationHost(HostSettings settings, ILoggerFacade logger = null)
        {
            Settings = settings;
            // An existing file is used as it is; the schema scripts run only for a new database.
            if (!File.Exists(settings.DatabaseFile))
            {
                SqlServerConnection.CreateDatabase(settings.DatabaseFile, SchemaScripts());
            }
            Container = new ServiceContainer();
            // The assignment also sets the static LoggingHelper.Logger, so code using that helper
            // logs to the same logger as the container.
            Container.RegisterInstance(typeof(ILoggerFacade), LoggingHelper.Logger = logger ?? new TextLogger(), null);
            Container.RegisterInstance(typeof(DatabaseSettings), new DatabaseSettings { DatabaseFile = settings.DatabaseFile }, null);
            Container.RegisterType<IExceptionManager, ExceptionManager>(ContainerExtensions.LifetimePolicy.Singleton);
            Container.RegisterType<IDatabaseConnectionsManager, DatabaseConnectionsManager>(ContainerExtensions.LifetimePolicy.Singleton);
            Container.RegisterType<ITransactionManager<IDatabaseConnection>, TransactionManager>(ContainerExtensions.LifetimePolicy.Singleton);
            Container.RegisterType<IPrincipalDataLayer, PrincipalDataLayer>(ContainerExtensions.LifetimePolicy.Singleton);
            // The CmcCache property holds this same instance, which is how the cache command
            // reaches the registered manager.
            Container.RegisterInstance(typeof(ICmcCacheManager), CmcCache = new CmcCacheManager { IsEnabled = settings.CmcCache }, null);
            // Resolves the connections manager right away; as a singleton it is the same instance
            // that later services get.
            Container.RegisterInstance(typeof(IPrincipalCmc), new SessionPrincipalCmc { CurrentPrincipal = new SessionPrincipal(settings.UserId, settings.UserName), Connections = Container.GetInstance<IDatabaseConnectionsManager>() }, null);
            Container.RegisterType<IAccessControlCmc, SessionAccessControlCmc>(ContainerExtensions.LifetimePolicy.Singleton);
            Container.Register(typeof(ServerOperationModeChangedEvent), typeof(ServerOperationModeChangedEvent), ContainerExtensions.LifetimePolicy.Singleton, null);
            Container.Register(typeof(LogOnValidationEvent), typeof(LogOnValidationEvent), ContainerExtensions.LifetimePolicy.Singleton, null);
            // Sessions holds this same instance, so Program's Published handler and LogOn work on
            // the registered manager.
            Container.RegisterInstance(typeof(ITopicBasedClientManager), Sessions = new TopicBasedClientManager(), null);
            Container.RegisterInstance(typeof(INavigationContextProvider), new NavigationContextProvider { Context = new NavigationContext { ContextId = settings.CompanyId.ToGuid() } }, null);
            Container.RegisterInstance(typeof(PelriroSettings), new PelriroSettings { TransactionDataPath = settings.TransactionDataPath }, null);
            // Reads the version row now, so the database must already exist and the connection
            // registrations above must be in place; the instance is registered under the name
            // given here.
            Container.RegisterInstance(typeof(VersionPoco), DatabaseVersion(), "Daltetec.Framework.Server.Core.DataAccess.DefaultDatabase");
            var modules = ModulesInDependencyOrder();
            var moduleManager = new ModuleManager(Container, modules);
            Container.RegisterInstance(typeof(IModuleManager), moduleManager, null);
            // A module with OnDemand false loads here. One with OnDemand true loads only if it
            // also carries a ModuleServiceContractAttribute, and other on-demand modules stay
            // unloaded. Walking the ordered list loads dependencies first.
            foreach (var module in modules.Where(m => !m.GetCustomAttribute<ModuleAttribute>().OnDemand || m.IsDefined(typeof(ModuleServiceContractAttribute))))
            {
                moduleManager.LoadModule(module.GetCustomAttribute<ModuleAttribute>().ModuleName);
            }
            // The service endpoints open: each contract's service is built once, so a singleton starts with the host.
            foreach (var contract in modules.SelectMany(m => m.GetCustomAttributes<ModuleServiceContractAttribute>()))
            {
                // The resolved instance is discarded; only building it matters, and this runs
                // after every module has loaded, so their registrations exist.
                Container.GetInstance(contract.ServiceContract);
            }
            // Runs last, after module loading and contract resolution, so instances created by
            // those steps can be among those initialized.
            foreach (var instance in Container.Instances.OfType<IContainerInitialized>())
            {
                instance.ContainerInitializeInstance();
            }
        }

        /// <summary>
        /// The same object the caller passed; the constructor copied its values into the registered
        /// objects, so changing it afterwards does not reach the running host.
        /// </summary>
        public HostSettings Settings { get; private set; }

        /// <summary>The version the database's schema scripts stored.</summary>
        private VersionPoco DatabaseVersion()
        {
            // Opens a connection of its own and disposes the reader and then the connection when
            // the block ends.
            using (var connection = Container.GetInstance<IDatabaseConnectionsManager>().CreateConnection())
            using (var reader = connection.ExecuteReader("SELECT [Major], [Minor], [Build], [Revision] FROM [dbo].[SYSt_Version]"))
            {
                // Only the first row is used; any further rows are ignored.
                reader.Read();
                // Ordinals 0 to 3 follow the column order of the SELECT, so reordering the columns
                // there reorders the version parts.
                return new VersionPoco { Major = reader.GetInt32(0), Minor = reader.GetInt32(1), Build = reader.GetInt32(2), Revision = reader.GetInt32(3) };
            }
        }

        /// <summary>
        /// Owned by the host and disposed with it.
        /// </summary>
        public ServiceContainer Container { get; private set; }

        /// <summary>The host's switch for the Cmc caches.</summary>
        public CmcCacheManager CmcCache { get; private set; }

        /// <summary>The sessions logged on, as TopicBasedPublishSubscribeModule keeps them.</summary>
        public TopicBasedClientManager Sessions { get; private set; }

        /// <summary>
        /// Assembly.Load by name; repeated calls return the same loaded assembly.
        /// </summary>
        public static Assembly Modules
        {
            get { return Assembly.Load(ModulesAssembly); }
        }

        private static IEnumerable<string> SchemaScripts()
        {
            // Only resource names ending in .sql count, and they run in the order of their names
            // compared as strings: a.02.sql runs before a.10.sql, but a.10.sql would run before
            // a.2.sql. The Select is lazy, so each script is read as CreateDatabase enumerates it.
            return Modules.GetManifestResourceNames().Where(n => n.EndsWith(".sql")).OrderBy(n => n)
                .Select(n => new StreamReader(Modules.GetManifestResourceStream(n)).ReadToEnd());
        }

        /// <summary>Every module class, each after the modules it depends on.</summary>
        public static List<Type> ModulesInDependencyOrder()
        {
            // Keyed by each module's ModuleAttribute name; two modules with the same name make
            // ToDictionary throw ArgumentException.
            var modules = Modules.GetTypes().Where(t => typeof(IModule).IsAssignableFrom(t) && !t.IsAbstract)
                .ToDictionary(t => t.GetCustomAttribute<ModuleAttribute>().ModuleName);
            var ordered = new List<Type>();
            // Declared as null first so the lambda can call itself by name.
            Action<string> visit = null;
            visit = name =>
            {
                Type module;
                // Names not in the dictionary, such as the host's own modules, add nothing, and a
                // module already ordered is not added twice.
                if (!modules.TryGetValue(name, out module) || ordered.Contains(module)) return;
                foreach (var dependency in module.GetCustomAttributes<ModuleDependencyAttribute>())
                {
                    // A dependency must be a module of the assembly or one of HostModules; any
                    // other name stops the whole ordering with an exception.
                    if (!modules.ContainsKey(dependency.ModuleName) && !HostModules.Contains(dependency.ModuleName))
                        throw new InvalidOperationException(module.Name + " depends on the missing module " + dependency.ModuleName);
                    visit(dependency.ModuleName);
                }
                // Added only after all its dependencies, so the list is a valid load order. If A
                // depends on B, visiting A visits B first and gives [B, A]; the later visit of B
                // returns at once.
                ordered.Add(module);
            };
            // Starting from the names in sorted order makes the result the same whatever order
            // GetTypes returns.
            foreach (var name in modules.Keys.OrderBy(n => n)) visit(name);
            return ordered;
        }

        /// <summary>A service contract of the loaded modules, by its interface name.</summary>
        public static Type Contract(string name)
        {
            // Matches the simple type name, case-sensitively, among interfaces marked
            // ServiceContract. The modules assembly is searched before the assembly of
            // IDatabaseConnection, so if both declare the name, the module's interface wins. The
            // types of both assemblies are enumerated on every call.
            return Modules.GetTypes().Concat(typeof(IDatabaseConnection).Assembly.GetTypes())
                .FirstOrDefault(t => t.IsInterface && t.Name == name && t.IsDefined(typeof(ServiceContractAttribute)));
        }

        /// <summary>
        /// Logs a session on as the application server does: the logon validation event is published
        /// first, and a subscriber that throws rejects the logon.
        /// </summary>
        public void LogOn(string userName, string pcName)
        {
            // An exception from a subscriber leaves Publish before Sessions.Add runs, so a
            // rejected logon adds no session; Call turns that exception into a fault.
            Container.GetInstance<LogOnValidationEvent>().Publish(EventArgs.Empty);
            Sessions.Add(new LoggedOnUserPoco { UserName = userName, PcName = pcName });
        }

        /// <summary>
        /// Serves one call as the WCF endpoint would: "contract method [JSON arguments]"; gives the
        /// result as JSON, or the fault. "logon user [pc]" logs a session on; "cache on|off" switches the Cmc caches;
        /// "mode NAME" publishes the change of the server's operation mode to NAME (Ready, AdministrationMode, ...).
        /// </summary>
        public string Call(string line)
        {
            // At most three parts, so the JSON keeps its spaces: IFoo Get [1, "a b"] gives IFoo,
            // Get and [1, "a b"]. Only spaces separate the parts.
            var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            // A bare word such as logon, with nothing after it, ends here.
            if (parts.Length < 2) return "fault: expected <contract> <method> <JSON array of arguments>";
            if (parts[0] == "cache")
            {
                // Any word but on, such as yes, switches the caches off.
                CmcCache.IsEnabled = parts[1] == "on";
                return "ok";
            }
            if (parts[0] == "logon" || parts[0] == "mode")
            {
                try
                {
                    // Enum.Parse ignores case, so mode ready works, and an unknown name throws and
                    // is returned as a fault. For logon, the machine name stands in when no pc
                    // follows the user name, and a pc part keeps its spaces because it is the
                    // split's last part.
                    if (parts[0] == "mode") Container.GetInstance<ServerOperationModeChangedEvent>().Publish(new ServerOperationModeEventArgs { OperationMode = Enum.Parse<ServerOperationMode>(parts[1], true) });
                    else LogOn(parts[1], parts.Length > 2 ? parts[2] : Environment.MachineName);
                    return "ok";
                }
                catch (Exception e)
                {
                    return Fault(e);
                }
            }
            // Looked up before the try, so an unknown contract gets its own fault text.
            var contract = Contract(parts[0]);
            if (contract == null) return "fault: unknown contract " + parts[0];
            try
            {
                // A missing third part means no arguments; a JSON root that is not an array throws
                // and becomes a fault.
                var arguments = JsonDocument.Parse(parts.Length > 2 ? parts[2] : "[]").RootElement.EnumerateArray().ToList();
                // Takes the first method with this name and argument count, so overloads that
                // differ only in parameter types cannot be told apart. Type.GetMethods on an
                // interface returns only the methods it declares itself, not those of the
                // interfaces it extends.
                var method = contract.GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == arguments.Count);
                if (method == null) return String.Format("fault: {0} has no {1} with {2} arguments", parts[0], parts[1], arguments.Count);
                // Arguments match parameters by position; each JSON element is deserialized with
                // default options, so property names must match case exactly.
                var values = method.GetParameters().Select((p, i) => arguments[i].Deserialize(p.ParameterType)).ToArray();
                // The service is resolved from the container on each call; an exception inside the
                // method arrives wrapped in TargetInvocationException, which Fault unwraps.
                var result = method.Invoke(Container.GetInstance(contract), values);
                if (method.ReturnType == typeof(void)) return "ok";
                // Serialized as the declared return type, so properties that only a derived
                // runtime type has are not written; a null result gives null.
                if (!(result is Stream)) return JsonSerializer.Serialize(result, method.ReturnType);
                // A Stream result is returned as its text rather than as JSON, and disposing the
                // reader disposes the stream.
                using (var reader = new StreamReader((Stream)result)) return reader.ReadToEnd();
            }
            catch (Exception e)
            {
                return Fault(e);
            }
        }

        /// <summary>
        /// Unwraps nested reflection wrappers: a TargetInvocationException around
        /// InvalidOperationException("x") yields fault: InvalidOperationException: x.
        /// </summary>
        private static string Fault(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            return String.Format("fault: {0}: {1}", e.GetType().Name, e.Message);
        }

        public void Dispose()
        {
            // Only the container is disposed here; the database file is left in place.
            Container.Dispose();
        }
    }
}
