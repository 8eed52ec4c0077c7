using System.Data.SqlClient;
using System.Security.Cryptography;
using Daltetec.Framework.Server.Core.DataLayerInterfaces;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Framework.Shared.Core.Encryption;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Framework.Shared.Core.System;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Pelriro.Shared.Core.OffenePosten;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>
    /// Members start at 1, so an unassigned CompanyType field (default 0) matches neither Company
    /// nor Office and can be told apart from a real value.
    /// </summary>
    internal enum CompanyType
    {
        Company = 1,
        /// <summary>
        /// Changing these numbers changes the meaning of any value already stored or passed as an
        /// integer.
        /// </summary>
        Office = 2
    }

    /// <summary>
    /// The index of the single parts in the license string
    /// </summary>
    internal enum LicenseStringTuple
    {
        /// <summary>
        /// /FileVersion = 0
        /// </summary>
        FileVersion = 0,
        /// <summary>
        /// /DbVersion = 1
        /// </summary>
        DbVersion = 1,
        /// <summary>
        /// /CustomerNumber = 2
        /// </summary>
        CustomerNumber = 2,
        /// <summary>
        /// /CustomerName = 3
        /// </summary>
        CustomerName = 3,
        /// <summary>
        /// /ExpirationDate = 4
        /// </summary>
        ExpirationDate = 4,
        /// <summary>
        /// /LicenseType = 5
        /// </summary>
        LicenseType = 5,
        /// <summary>
        /// /MaximumWorkstations = 6
        /// </summary>
        MaximumWorkstations = 6,
        /// <summary>
        /// /MaximumCompanyCount = 8
        /// </summary>
        MaximumCompanyCount = 8,
        /// <summary>
        /// /MaximumOfficeCount = 9
        /// </summary>
        MaximumOfficeCount = 9
    }
}
