// Stand-in for the Daltetec framework's principal Cmc: the user of the current session, which the
// host sets; its primary key is the employee id.
using System.Security.Principal;

namespace Daltetec.Framework.Shared.Core.AccessControl
{
    public interface IPrimaryKeyInfo<T>
    {
        T this[int index] { get; }
    }

    public partial interface IPrincipalCmc
    {
        IPrincipal CurrentPrincipal { get; }
    }

    /// <summary>A session user: its name and its employee id as primary key.</summary>
    public class SessionPrincipal : GenericPrincipal, IPrimaryKeyInfo<int>
    {
        public SessionPrincipal(int employeeId, string name) : base(new GenericIdentity(name), new string[0])
        {
            EmployeeId = employeeId;
        }

        public int EmployeeId { get; private set; }

        public int this[int index] { get { return EmployeeId; } }
    }

    /// <summary>The host's session settings: whose session it is.</summary>
    public partial class SessionPrincipalCmc : IPrincipalCmc
    {
        public IPrincipal CurrentPrincipal { get; set; }
    }
}
