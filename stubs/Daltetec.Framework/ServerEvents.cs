// Stand-in for the Daltetec framework's server events: the server's operation mode changing, and
// the validation of a session logging on (a subscriber that throws rejects the logon).
using System;
using Microsoft.Practices.Composite.Presentation.Events;

namespace Daltetec.Framework.Shared.Core.BasicServices.Configuration
{
    public enum ServerOperationMode { Startup, Ready, AdministrationMode, AdministrationModeFinalization, AdministrationModeFinished }

    public class ServerOperationModeEventArgs : EventArgs
    {
        public ServerOperationMode OperationMode { get; set; }
    }

    public class ServerOperationModeChangedEvent : CompositePresentationEvent<ServerOperationModeEventArgs> { }
}

namespace Daltetec.Framework.Shared.Core.AccessControl
{
    public class LogOnValidationEvent : CompositePresentationEvent<EventArgs> { }
}
