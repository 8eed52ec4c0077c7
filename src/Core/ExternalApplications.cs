/*
 * Defines the data object for an external program entry and a WCF service contract through which
 * clients list, write and delete such entries. The write operation takes one poco and returns one,
 * while delete returns nothing.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Daltetec.Framework.Shared.Core.BusinessEntities;

namespace Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Allgemein.ExternalApplications
{
}

namespace Daltetec.Pelriro.Shared.Core.Allgemein.ExternalApplications
{
    /// <summary>An external program that can be started from a file (table tAkteProgramm).</summary>
    public class ExternalApplicationPoco : PocoBase
    {
        /// <summary>
        /// Each setter stores the value and then calls SetValid inherited from PocoBase.
        /// </summary>
        public Int32 idAkteProgramm { get; set { field = value; SetValid(); } }
        public String Title { get; set { field = value; SetValid(); } }
        public String Executable { get; set { field = value; SetValid(); } }
        public String Arguments { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Ps_Id is the only nullable property here, so it can be left without a value; the other
        /// Int32 and Int16 properties default to zero.
        /// </summary>
        public Int32? Ps_Id { get; set { field = value; SetValid(); } }
        public Int32 Mittype { get; set { field = value; SetValid(); } }
        public Int16 Original { get; set { field = value; SetValid(); } }
        public Int32 ProgKey { get; set { field = value; SetValid(); } }
        public Int32 dlGroup { get; set { field = value; SetValid(); } }
        public Int32 dlCheck { get; set { field = value; SetValid(); } }
    }

    [ServiceContract]
    public interface IExternalApplicationsService
    {
        [OperationContract]
        List<ExternalApplicationPoco> GetAllExternalApplications();

        [OperationContract]
        ExternalApplicationPoco WriteExternalApplication(ExternalApplicationPoco poco);

        [OperationContract]
        void DeleteExternalApplication(ExternalApplicationPoco poco);
    }
}
