// Stand-in for the Daltetec framework's Poco base: a property counts as valid once it is set, and a
// template carries filter conditions that the data layers turn into WHERE clauses.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using Daltetec.Framework.Shared.Core.BasicServices;

namespace Daltetec.Framework.Shared.Core.BasicServices
{
    public enum ConditionOperator { Equal, NotEqual, Less, LessOrEqual, Greater, GreaterOrEqual, Like, In, IsNull, IsNotNull }

    public class FilterCondition
    {
        public string PropertyName { get; set; }
        public ConditionOperator Operator { get; set; }
        public object Value { get; set; }
    }

    public interface IFilterConditions
    {
        List<FilterCondition> FilterConditions { get; }
    }

}

namespace Daltetec.Framework.Shared.Core.BusinessEntities
{
    public abstract class PocoBase : IFilterConditions
    {
        /// <summary>The names of the properties set so far; null while none is set.</summary>
        [JsonIgnore]
        public HashSet<string> ValidProperties { get; private set; }

        public List<FilterCondition> FilterConditions { get; set; } = new List<FilterCondition>();

        public bool GetIsValidFast(string propertyName)
        {
            return ValidProperties != null && ValidProperties.Contains(propertyName);
        }

        public bool GetIsValidFast(Enum property)
        {
            return GetIsValidFast(property.ToString());
        }

        protected void SetValid([CallerMemberName] string propertyName = null)
        {
            (ValidProperties ?? (ValidProperties = new HashSet<string>())).Add(propertyName);
        }
    }
}
