// Namespaces that the modules only name in a using directive. An empty namespace of a referenced
// assembly is not visible to the compiler, so the framework's ones are declared here too.
namespace Daltetec.Framework.Server.Core.Infrastructure.Extensions { }
