// Stand-in for the Daltetec framework's user directory behind IPrincipalCmc.GetAllUsers: the
// installation's users are the persons with an employee id (Person_v4.Mit_Id), read from the database.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;

namespace Daltetec.Framework.Shared.Core.AccessControl
{
    public class UserPersonPoco
    {
        public int? Ps_Nr { get; set; }
        public string Ps_KurzName { get; set; }
    }

    public class UserPoco
    {
        public UserPersonPoco Person { get; set; }
    }

    public partial interface IPrincipalCmc
    {
        List<UserPoco> GetAllUsers();
    }

    public partial class SessionPrincipalCmc
    {
        public IDatabaseConnectionsManager Connections { get; set; }

        public List<UserPoco> GetAllUsers()
        {
            var users = new List<UserPoco>();
            using (var connection = Connections.CreateConnection())
            using (var reader = connection.ExecuteReader("SELECT Ps_Nr, Ps_KurzName FROM dbo.Person_v4 WHERE Mit_Id IS NOT NULL AND Ps_KurzName IS NOT NULL"))
            {
                while (reader.Read())
                {
                    users.Add(new UserPoco { Person = new UserPersonPoco { Ps_Nr = reader.GetNullableInt32("Ps_Nr"), Ps_KurzName = reader.GetString(1) } });
                }
            }
            return users;
        }
    }
}
