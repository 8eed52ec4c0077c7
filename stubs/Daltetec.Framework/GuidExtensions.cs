// Stand-in for the Daltetec framework's id conversion: a Guid that carries an int id in its last
// four bytes, as SQL Server's CAST(CAST(id AS binary(16)) AS uniqueidentifier) makes it.
using System;

namespace Daltetec.Framework.Shared.Core.SharedFunctions
{
    public static class GuidExtensions
    {
        public static int ToInteger(this Guid guid)
        {
            return Convert.ToInt32(guid.ToString("N").Substring(24), 16);
        }

        public static Guid ToGuid(this int id)
        {
            return Guid.Parse(((uint)id).ToString("X32"));
        }
    }
}
