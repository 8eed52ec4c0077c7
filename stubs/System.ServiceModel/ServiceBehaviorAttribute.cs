// Stand-in for the WCF server-side attributes that System.ServiceModel.Primitives lacks.
using System;

namespace System.ServiceModel
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceBehaviorAttribute : Attribute
    {
        public ConcurrencyMode ConcurrencyMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class OperationBehaviorAttribute : Attribute
    {
        /// <summary>
        /// Defaults false here; WCF defaults it to true.
        /// </summary>
        public bool TransactionAutoComplete { get; set; }
        public bool TransactionScopeRequired { get; set; }
    }
}
