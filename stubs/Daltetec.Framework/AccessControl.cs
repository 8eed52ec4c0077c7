// Stand-in for the Daltetec framework's access control Cmc: the host keeps no rights table, so a
// request is allowed for an authenticated session user and refused without one.
using System;
using System.Security.Principal;

namespace Daltetec.Framework.Shared.Core.AccessControl
{
    public static class AccessControlPermissions
    {
        public const string PermissionAssign = "Assign";
    }

    public interface IAccessControlCmc
    {
        bool IsAccessAllowed(IPrincipal principal, string action, string scopeCategoryName, Guid scopeId, string scopeType, string resourceId);
    }

    public class SessionAccessControlCmc : IAccessControlCmc
    {
        private readonly IPrincipalCmc _Principals;

        public SessionAccessControlCmc(IPrincipalCmc principals)
        {
            _Principals = principals;
        }

        /// <summary>A null principal means the session's own.</summary>
        public bool IsAccessAllowed(IPrincipal principal, string action, string scopeCategoryName, Guid scopeId, string scopeType, string resourceId)
        {
            var user = principal ?? _Principals.CurrentPrincipal;
            return user != null && user.Identity.IsAuthenticated;
        }
    }
}
