// Stand-in for the Daltetec framework's Poco base: a property counts as valid once it is set, and a
// template carries filter conditions that the data layers turn into WHERE clauses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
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

        public void SetIsValid<T>(Expression<Func<T>> property, bool isValid)
        {
            var name = ((MemberExpression)property.Body).Member.Name;
            if (isValid) SetValid(name);
            else ValidProperties?.Remove(name);
        }

        /// <summary>Filters a template on the property's equality with the value.</summary>
        public void SetFilterValue<T>(Expression<Func<T>> property, string value)
        {
            FilterConditions.Add(new FilterCondition { PropertyName = ((MemberExpression)property.Body).Member.Name, Operator = ConditionOperator.Equal, Value = value });
        }

        /// <summary>A copy with its own validity, conditions and copies of the Pocos it holds.</summary>
        public PocoBase DeepCopy()
        {
            var copy = (PocoBase)MemberwiseClone();
            copy.ValidProperties = ValidProperties == null ? null : new HashSet<string>(ValidProperties);
            copy.FilterConditions = new List<FilterCondition>(FilterConditions);
            foreach (var property in GetType().GetProperties().Where(p => p.CanWrite && typeof(PocoBase).IsAssignableFrom(p.PropertyType)))
            {
                property.SetValue(copy, ((PocoBase)property.GetValue(this))?.DeepCopy());
            }
            return copy;
        }
    }
}
