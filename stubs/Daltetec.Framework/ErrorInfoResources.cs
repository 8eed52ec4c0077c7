// Stand-in for the Daltetec framework's fault description: an error named by a resource key and
// its resource source, with caption parts and a severity, as the client shows it.
using System.Collections.Generic;

namespace Daltetec.Framework.Shared.Core.BasicServices
{
    public enum ErrorInfoSeverity { Information, Warning, Error }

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
}
