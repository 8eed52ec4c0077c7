using System;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Pelriro.Shared.Core.Allgemein.Finanzamt;
using IServiceLocator = Microsoft.Practices.ServiceLocation.IServiceLocator;
#pragma warning disable 1591

namespace Daltetec.Pelriro.Server.Modules.Allgemein.Finanzamt
{
    /// <summary>
    /// Klasse zum verwalten der Finanzamt-Daten.
    /// </summary>
    public class ServerFinanzamtCmc : FinanzamtCmcBase
    {
        /// <summary>
        /// The service is resolved once in the constructor and used for every call.
        /// </summary>
        private IBasisStammdatenService _FinanzamtService;

        /// <summary>
        /// Erstellt die Instanz der Klasse <see cref="ServerFinanzamtCmc"/>.
        /// </summary>
        /// <param name="serviceLocator">The service locator.</param>
        public ServerFinanzamtCmc(IServiceLocator serviceLocator) : base(serviceLocator) => _FinanzamtService = ServiceLocator.GetInstance<IBasisStammdatenService>();

        #region [    Methods    ]

        /// <summary>Verarbeitet den Service-Funktion, die überladen wird.</summary>
        /// <typeparam name="TResult">der Ergebnistyp.</typeparam>
        /// <param name="func">die zu verarbeitende Methode.</param>
        /// <returns>
        ///   <paramref name="TResult" />.
        /// </returns>
        protected override TResult ProcessServiceFunc<TResult>(Func<IBasisStammdatenService, TResult> func) => func.Invoke(_FinanzamtService);

        /// <summary>Erstellt das Wrapper-Werkzeug für den Zugriff auf die Service-Funktionen.</summary>
        /// <param name="mode">Der TransaktionsModus.</param>
        /// <exception cref="NotImplementedException"></exception>
        /// <returns>
        ///   ChannelTokenBase.
        /// </returns>
        protected override ChannelTokenBase<IBasisStammdatenService> CreateChannelToken(ChannelTransactionMode mode) => throw new NotImplementedException();

        #endregion
    }
}
