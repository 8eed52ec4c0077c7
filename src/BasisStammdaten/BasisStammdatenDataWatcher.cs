using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BasicServices.AccessControl;
using Daltetec.Framework.Shared.Core.BasicServices.Common;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Pelriro.Shared.Core.Allgemein.Mandant;
using System.Collections.Generic;
#pragma warning disable 1591

namespace Daltetec.Pelriro.Server.Modules.Allgemein.BasisStammdaten
{
    /// <summary>
    /// Kapselt die Funktionalität der Basis-Stammdaten, die Daten, die sich niemals verändern (Bsp: Feiertage, Bankleitzahlen).
    /// </summary>
    internal class BasisStammdatenDataWatcher
    {
        #region [    Member    ]

        private PelriroAllgemeinDataLayer _PelriroAllgemeinDataLayer;
        private WatcherBase<BankPoco> _BankenWatcher;
        private WatcherBase<OrtPoco> _OrteWatcher;
        private ITopicBasedClientManager _TopicBasedClientManager;

        /// <summary>
        /// Gets the service locator.
        /// </summary>
        /// <value>Der <see cref="IServiceLocator"/>zum Zugriff auf die registrierten Komponenten.</value>
        protected IServiceLocator ServiceLocator { get; private set; }

        /// <summary>
        /// Gets or sets the default <see cref="IExceptionManager"/>.
        /// </summary>
        /// <value>The default <see cref="IExceptionManager"/>.</value>
        private IExceptionManager _ExceptionManager { get; set; }

        /// <summary>
        /// This lock serializes creating and tearing down the watchers.
        /// </summary>
        private object _WatcherLock = new object();

        #endregion

        /// <summary>
        /// Erstellt die Instanz der Klasse <see cref="BasisStammdatenDataWatcher"/>.
        /// </summary>
        /// <param name="serviceLocator">The service locator.</param>
        public BasisStammdatenDataWatcher(IServiceLocator serviceLocator) 
        {
            this.ServiceLocator = serviceLocator;

            this._ExceptionManager = ServiceLocator.GetInstance<IExceptionManager>();
            this._PelriroAllgemeinDataLayer = ServiceLocator.GetInstance<PelriroAllgemeinDataLayer>();
            this._TopicBasedClientManager = ServiceLocator.GetInstance<ITopicBasedClientManager>();
            
            ICmcCacheManager cacheManager = ServiceLocator.GetInstance<ICmcCacheManager>();
            // The watchers exist only while the cache is enabled. They are created or disposed
            // whenever the cache status changes.
            cacheManager.RegisterCacheAction(this, isEnabled => SetCacheStatus(isEnabled));
        }

        #region [    Deaktivieren / Aktivieren der Watcher    ]

        /// <summary>
        /// Aktiviert oder deaktiviert die Watcher je nach Cache-Status.
        /// </summary>
        private void SetCacheStatus(bool isEnabled)
        {
            if (isEnabled == true)
            {
                this.InitializeWatchers();
            }
            else
            {
                TerminateWatchers();
            }
        }

        /// <summary>
        ///  Initialisiere Watcher für den Client.
        /// </summary>
        private void InitializeWatchers() 
        {
            //Kann diese Routine sehr Schnell angesprugen werden, kann es vorkommen, 
            //dass mehr als einmal ein Watcher erstellt wird. Daher dieser lock-Block.
            lock (this._WatcherLock)
            {
                // The null check sits inside the lock, so concurrent calls create each watcher
                // only once.
                if (this._BankenWatcher == null)
                {
                    // If creation fails, both watchers are torn down, so no half-initialized pair
                    // stays behind.
                    if (!_ExceptionManager.Process(() =>
                    {
                        this._BankenWatcher = _PelriroAllgemeinDataLayer.CreateBankWatcher();
                        this._BankenWatcher.DataChanged += OnBankenWatcherDataChanged;
                    })) this.TerminateWatchers();
                }

                if (this._OrteWatcher == null) 
                {
                    if (!_ExceptionManager.Process(() => {
                        this._OrteWatcher = this._PelriroAllgemeinDataLayer.CreateOrtWatcher();
                        this._OrteWatcher.DataChanged += OnOrteWatcherDataChanged;
                    })) this.TerminateWatchers();
                } 
            }
        }

        private void TerminateWatchers()
        {
            lock (this._WatcherLock)
            {
                if (this._BankenWatcher != null)
                {
                    // The handler is detached before Dispose so a disposed watcher raises no
                    // further events.
                    this._BankenWatcher.DataChanged -= OnBankenWatcherDataChanged;

                    this._BankenWatcher.Dispose();
                    this._BankenWatcher = null;
                }

                if (this._OrteWatcher != null)
                {
                    this._OrteWatcher.DataChanged -= OnOrteWatcherDataChanged;

                    this._OrteWatcher.Dispose();
                    this._OrteWatcher = null;
                }
            }
        }

        /// <summary>
        /// Gets called when the BankenWatcher publishes DataChanged event.
        /// If an insert action is catched do nothing. Otherwise publish a event to clients.
        /// </summary>
        /// <param name="sender">Die Methode, die den Event ausgelöst hat.</param>
        /// <param name="e">Die mit dem Event verbundenen Daten.</param>
        private void OnBankenWatcherDataChanged(object sender, DataChangedEventArgs<BankPoco> e)
        {
            // Inserts are not published. Only updates and deletes reach the clients.
            if (e.ChangeKind == ChangeKind.Insert)
                return;

            var changedData = new List<ChangeInfo>();
            // Clients receive only the change kind, under the type name as topic, and no row data.
            changedData.Add(new ChangeInfo() { ChangeKind =  e.ChangeKind });
            this._TopicBasedClientManager.PublishAsync(typeof(BankPoco).FullName, changedData);

        }

        /// <summary>
        /// Gets called when the OrteWatcher publishes DataChanged event.
        /// If an insert action is catched do nothing. Otherwise publish a event to clients.
        /// </summary>
        /// <param name="sender">Die Methode, die den Event ausgelöst hat.</param>
        /// <param name="e">Die mit dem Event verbundenen Daten.</param>
        private void OnOrteWatcherDataChanged(object sender, DataChangedEventArgs<OrtPoco> e)
        {
            // Inserts are not published, as with the bank watcher.
            if (e.ChangeKind == ChangeKind.Insert)
                return;

            var changedData = new List<ChangeInfo>();
            changedData.Add(new ChangeInfo() { ChangeKind = e.ChangeKind });
            this._TopicBasedClientManager.PublishAsync(typeof(OrtPoco).FullName, changedData);
        }
        #endregion
    }
}
