/*
 * Defines the licence information object and a WCF service contract for licensing queries. The
 * contract offers yes/no checks keyed by a check-method name or a module name, the licence
 * details, int id lists named for unlicensed Dokumentvorlagen, Sachgebiete and FunktionsRechte,
 * and the licensed module names.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Daltetec.Framework.Shared.Core.BusinessEntities;

namespace Daltetec.Pelriro.Shared.Core.Allgemein
{
    /// <summary>The installation's licence as SYSp_InfoLizenz reports it.</summary>
    public class LicenseInfoPoco : PocoBase
    {
        /// <summary>
        /// Each setter stores the value and then calls SetValid inherited from PocoBase.
        /// </summary>
        public String LicenceHolder { get; set { field = value; SetValid(); } }
        public String Modules { get; set { field = value; SetValid(); } }
        public String AddOnProducts { get; set { field = value; SetValid(); } }
        public String AddOnDocuments { get; set { field = value; SetValid(); } }
        public String CompleteContent { get; set { field = value; SetValid(); } }
        public String CustomGroup { get; set { field = value; SetValid(); } }
    }

    [ServiceContract]
    public interface ILicensingService
    {
        /// <summary>
        /// CheckActivity is keyed by a check-method name, whereas CheckModule below is keyed by a
        /// module name.
        /// </summary>
        [OperationContract]
        bool CheckActivity(string licenseCheckMethod);

        [OperationContract]
        bool CheckModule(string moduleName);

        [OperationContract]
        LicenseInfoPoco GetLicenseInfo();

        /// <summary>
        /// These three operations return int ids, while GetLicensedModules returns names as
        /// strings.
        /// </summary>
        [OperationContract]
        List<int> GetNichtLizensierteDokumentvorlagen();

        [OperationContract]
        List<int> GetNichtLizensierteSachgebiete();

        [OperationContract]
        List<int> GetNichtLizensierteFunktionsRechte();

        [OperationContract]
        List<string> GetLicensedModules();
    }
}
