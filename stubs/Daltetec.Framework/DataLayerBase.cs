// Stand-in for the Daltetec framework's data layer base class: the data layers keep their services
// themselves, so it holds nothing.
namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess
{
    public abstract class DataLayerBase
    {
    }
}
