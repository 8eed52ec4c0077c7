/*
 * Runs client-model calls in-process on the server: ProcessServiceFunc applies the delegate
 * directly to one service resolved from the locator, and channel tokens are server tokens created
 * with the requested mode.
 */
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein.BasisStammdaten;
using System;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Framework.Shared.Core.BasicServices;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.BasisStammdaten
{
	public class ServerBasisStammdatenCmc : BasisStammdatenCmcBase
	{
        IBasisStammdatenService _Service;

		public ServerBasisStammdatenCmc(IServiceLocator serviceLocator)
			: base(serviceLocator)
		{
            // Resolved once, so every delegate runs against this same instance.
            _Service = ServiceLocator.GetInstance<IBasisStammdatenService>();
        }

		protected override TResult ProcessServiceFunc<TResult>(Func<IBasisStammdatenService, TResult> func)
		{
			return func(_Service);
		}

		protected override ChannelTokenBase<IBasisStammdatenService> CreateChannelToken(ChannelTransactionMode mode)
		{
            return new ServerChannelToken<IBasisStammdatenService>(mode, ServiceLocator);
		}
	}
}
