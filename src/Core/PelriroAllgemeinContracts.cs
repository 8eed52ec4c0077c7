/*
 * Declares the WCF service contracts for general company data (Wirtschaftsjahre, transaction-data
 * paths, Kostenkreise, note types, categories, database version) and for Buchungskreise, plus a
 * plain service interface and a small helper. PelriroCompanyCmcBase keeps only an IServiceLocator
 * and resolves the navigation context and the general service anew on every access, so it caches
 * no company state and always follows whichever context is current.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Pelriro.Shared.Core.Allgemein
{
    /// <summary>The folders under the transaction-data path.</summary>
    public enum BewegungsdatenPfad { Belege, Export, Import }

    [ServiceContract]
    public interface IPelriroAllgemeinService
    {
        [OperationContract]
        List<PersonWirtschaftsjahrPoco> GetWirtschaftsjahreByKalenderjahr(Guid companyPersonId, int kalenderjahr);

        [OperationContract]
        List<PersonWirtschaftsjahrPoco> GetWirtschaftsjahre(PersonWirtschaftsjahrPoco template);

        [OperationContract]
        string GetPath(BewegungsdatenPfad pfad);

        /// <summary>
        /// Takes no company argument, unlike the Wirtschaftsjahr lookups above.
        /// </summary>
        [OperationContract]
        List<KostKKKPoco> GetKostenkreiseForCompany();

        [OperationContract]
        List<NotizArtPoco> GetAllNotizart();

        [OperationContract]
        List<NotizBuchungssatzPoco> GetAllNotizBuchungssatz(List<Guid> buchungssatzIds);

        [OperationContract]
        List<KategoriePoco> GetAllKategorie();

        [OperationContract]
        VersionPoco GetDatabaseVersion();
    }

    [ServiceContract]
    public interface IBuchungskreisService
    {
        [OperationContract]
        List<BuchungskreisPoco> GetAllBuchungskreise();

        [OperationContract]
        List<BuchungskreisPoco> GetBuchungskreiseFiltered(DateTime beginDatum, DateTime endeDatum);

        [OperationContract]
        List<BuchungskreisMandantPoco> GetAllBuchungskreisMandant();

        [OperationContract]
        List<BuchungskreisPoco> GetAllBuchungskreiseMandanten();
    }

    /// <summary>Pelriro's own services, registered by the module Daltetec.Pelriro.Shared.Core.ServiceInterface.Pelriro.</summary>
    public interface IPelriroService
    {
        /// <summary>
        /// Unlike the two interfaces above, this one carries no ServiceContract or
        /// OperationContract attributes, so it is not a WCF contract by itself.
        /// </summary>
        string GetTransactionDataPath();

        /// <summary>The company's document structure of the year: a root above the file-structure nodes of its files.</summary>
        DocumentPoco GetDocumentStructure(Guid companyPsId, int year);
    }

    /// <summary>The current company's general data, through the general service of the session.</summary>
    public class PelriroCompanyCmcBase
    {
        /// <summary>
        /// Nothing is resolved here, so a missing registration only shows up when CompanyId or
        /// GetKostenkreise is first used.
        /// </summary>
        public PelriroCompanyCmcBase(IServiceLocator serviceLocator)
        {
            ServiceLocator = serviceLocator;
        }

        protected IServiceLocator ServiceLocator { get; private set; }

        public Guid CompanyId
        {
            // Resolved on every read and never cached, so the value changes as soon as the
            // navigation context does.
            get { return ServiceLocator.GetInstance<INavigationContextProvider>().Context.ContextId; }
        }

        public List<KostKKKPoco> GetKostenkreise()
        {
            // CompanyId is not passed, so the result depends on whichever company the service
            // itself works with.
            return ServiceLocator.GetInstance<IPelriroAllgemeinService>().GetKostenkreiseForCompany();
        }
    }
}
