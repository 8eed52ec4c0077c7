/*
 * Plain property bag for license values: workstation, company and office maximums with separate
 * EBilanz counts, a restriction flag, an expiration date and customer details, with no validation.
 */
using System;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    internal class LicenseData
    {
        public Int32 MaximumWorkstationCount { get; set; }

        public Int32 MaximumWorkstationCountEBilanz { get; set; }

        public Int32 MaximumCompanyCount { get; set; }

        public Int32 MaximumCompanyCountEBilanz { get; set; }

        public Int32 MaximumOfficeCount { get; set; }

        public Boolean Restricted { get; set; }

        public DateTime ExpirationDate { get; set; }

        public Int32 CustomerNumber { get; set; }

        public String CustomerName { get; set; }
    }
}
