// Stand-in for the Daltetec framework's fault description: an error named by a resource key and
// its resource source, with caption parts and a severity, as the client shows it; several under a caption.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace Daltetec.Framework.Shared.Core.BasicServices
{
    public enum ErrorInfoSeverity { Default, Error, Exception }

    public partial class ErrorInfo
    {
        public ErrorInfo(string resourceKey, string resourceSource, List<ErrorInfo> captionData = null) : this(resourceKey)
        {
            ResourceSource = resourceSource;
            CaptionData = captionData;
        }

        public string ResourceSource { get; set; }
        public List<ErrorInfo> CaptionData { get; set; }
        public ErrorInfoSeverity Severity { get; set; }
    }

    /// <summary>Several errors under one caption, sent to the client as one fault.</summary>
    public class MultipleErrorInfo
    {
        public ErrorInfo Caption { get; set; }
        public List<ErrorInfo> Errors { get; set; }

        public FaultException<MultipleErrorInfo> CreateFaultException()
        {
            return new FaultException<MultipleErrorInfo>(this, String.Join("; ", Errors.Select(e => e.Message)));
        }
    }
}
