// Stand-in for the WCF server-side attributes that System.ServiceModel.Primitives lacks.
using System;

namespace System.ServiceModel
{
    public enum InstanceContextMode { PerSession, PerCall, Single }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceBehaviorAttribute : Attribute
    {
        public ConcurrencyMode ConcurrencyMode { get; set; }
        public InstanceContextMode InstanceContextMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class OperationBehaviorAttribute : Attribute
    {
        public bool TransactionAutoComplete { get; set; }
        public bool TransactionScopeRequired { get; set; }
    }
}
