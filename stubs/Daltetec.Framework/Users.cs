// Stand-in for the Daltetec framework's user directory: IPrincipalCmc.GetAllUsers (the persons with
// an employee id, Person_v4.Mit_Id) and the principal data layer (the users: principals that are no
// group, with their person, personal data, employee period and principal), read from the database.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices.AccessControl;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Framework.Shared.Core.BasicServices.AccessControl
{
    public class UserPersonPoco
    {
        public int Ps_Id { get; set; }
        public int? Ps_Nr { get; set; }
        public string Ps_KurzName { get; set; }
    }

    public class UserPersonaliePoco
    {
        public int Pl_Id { get; set; }
        public int Ps_Id { get; set; }
    }

    public class UserZeitPoco
    {
        public int Pl_Id { get; set; }
        public int Zt_Id { get; set; }
    }

    public class UserPrincipalPoco
    {
        public Guid SYSt_Principal_Id { get; set; }
    }

    public class UserPoco
    {
        public UserPersonPoco Person { get; set; }
        public UserPersonaliePoco Personalie { get; set; }
        public UserZeitPoco MitarbeiterZeit { get; set; }
        public UserPrincipalPoco Principal { get; set; }
    }
}

namespace Daltetec.Framework.Shared.Core.AccessControl
{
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

namespace Daltetec.Framework.Server.Core.AccessControl
{
    public interface IPrincipalDataLayer
    {
        IEnumerable<UserPoco> GetAllUser(IDatabaseConnection connection);

        UserPoco GetUserByPsId(IDatabaseConnection connection, int psId);

        Stream GetAllUserAsStream<T>(Func<UserPoco, T> createPoco);
    }

    public class PrincipalDataLayer : IPrincipalDataLayer
    {
        private const string Users = " FROM [dbo].[SYSt_Principal] pr INNER JOIN [dbo].[Person_v4] p ON p.[Ps_Id] = pr.[Ps_Id]" +
            " LEFT JOIN [dbo].[Personalie] pl ON pl.[Ps_Id] = p.[Ps_Id] LEFT JOIN [dbo].[Mitarbeiter_Zeit] mz ON mz.[Pl_Id] = pl.[Pl_Id] WHERE pr.[IsGroup] = 0";
        private const string Columns = "SELECT p.[Ps_Id], p.[Ps_Nr], p.[Ps_KurzName], pl.[Pl_Id], mz.[Zt_Id], pr.[SYSt_Principal_Id]";

        private readonly IServiceLocator _ServiceLocator;

        public PrincipalDataLayer(IServiceLocator serviceLocator)
        {
            _ServiceLocator = serviceLocator;
        }

        public IEnumerable<UserPoco> GetAllUser(IDatabaseConnection connection)
        {
            return Read(connection, "", new DbParameter[0]);
        }

        public UserPoco GetUserByPsId(IDatabaseConnection connection, int psId)
        {
            return Read(connection, " AND p.[Ps_Id] = @Ps_Id", new[] { connection.CreateParameter("@Ps_Id", () => psId) }).FirstOrDefault();
        }

        public Stream GetAllUserAsStream<T>(Func<UserPoco, T> createPoco)
        {
            var stream = _ServiceLocator.GetInstance<AsyncSerializePocoStream>();
            stream.Initialize("SELECT COUNT_BIG(*)" + Users + "; " + Columns + Users, CommandType.Text, CommandBehavior.Default,
                connection => new DbParameter[0], reader => createPoco(Create(reader)));
            return stream;
        }

        private static List<UserPoco> Read(IDatabaseConnection connection, string condition, DbParameter[] parameters)
        {
            using (var reader = connection.ExecuteReader(Columns + Users + condition, CommandType.Text, CommandBehavior.Default, parameters))
            {
                var users = new List<UserPoco>();
                while (reader.Read()) users.Add(Create(reader));
                return users;
            }
        }

        private static UserPoco Create(DbDataReader reader)
        {
            var plId = reader.GetNullableInt32("Pl_Id").GetValueOrDefault();
            return new UserPoco
            {
                Person = new UserPersonPoco { Ps_Id = reader.GetInt32(0), Ps_Nr = reader.GetNullableInt32("Ps_Nr"), Ps_KurzName = reader.IsDBNull(2) ? null : reader.GetString(2) },
                Personalie = new UserPersonaliePoco { Pl_Id = plId, Ps_Id = reader.GetInt32(0) },
                MitarbeiterZeit = new UserZeitPoco { Pl_Id = plId, Zt_Id = reader.GetNullableInt32("Zt_Id").GetValueOrDefault() },
                Principal = new UserPrincipalPoco { SYSt_Principal_Id = reader.GetNullableGuid("SYSt_Principal_Id").GetValueOrDefault() },
            };
        }
    }
}
