using System.Collections.Generic;
using System.Dynamic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Brimeto.Connect.Client;

namespace Brimeto.Connect.PSet.Client
{
    public interface IPSetClient : IClient
    {
        /// <summary>
        /// Reads several items in one call using a BatchGetRequest and returns them together as a
        /// BatchGetResponse. The cancellation token defaults to none, as in every other operation
        /// on this interface.
        /// </summary>
        Task<BatchGetResponse> BatchGetAsync(BatchGetRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieves the status of the Model generation based on the ChangeSet
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<ChangeSetResponse> GetChangeSetStatusAsync(GetChangeSetStatusRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Generates a PSet model based on the ChangeSet project.
        /// The change set must contain objects belonging to the same definition.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<PSetModel> CreateChangeSetAsync(CreateChangeSetRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Initiates generating the Model based on the ChangeSet
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<ChangeSetResponseInitiated> CreateChangeSetAsync(CreateChangeSetAsyncRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Sends the specified pset request and ignores the response
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        Task SendAsync(PSetRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Sends the specified pset request and returns the response
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<TResponse> SendAsync<TResponse>(PSetRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Sends the specified request to the specified URI and ingores the response
        /// </summary>
        /// <typeparam name="RequestType"></typeparam>
        /// <param name="uri"></param>
        /// <param name="body"></param>
        /// <param name="method"></param>
        /// <param name="queryParameters"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task SendAsync<RequestType>(string uri, RequestType body = default(RequestType), HttpMethod method = null, IDictionary<string, string> queryParameters = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Sends the specified request to the specified URI and returns the response
        /// </summary>
        /// <typeparam name="RequestType"></typeparam>
        /// <typeparam name="ResponseType"></typeparam>
        /// <param name="uri"></param>
        /// <param name="body"></param>
        /// <param name="method"></param>
        /// <param name="queryParameters"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<ResponseType> SendAsync<RequestType, ResponseType>(string uri, RequestType body = default(RequestType), HttpMethod method = null, IDictionary<string, string> queryParameters = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieves the specified Definition
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<Definition> GetDefinitionAsync(GetDefinitionRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieves all Definitions accessible by the authenticated User
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<DefinitionsPage> ListDefinitionsAsync(ListDefinitionsRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieves all Definitions accessible by the authenticated User
        /// </summary>
        /// 
        /// <param name="nextPageURI">The next page URI</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<DefinitionsPage> ListDefinitionsAsync(string nextPageURI, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Creates a new Definition
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<Definition> CreateDefinitionAsync(CreateDefinitionRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Updates an existing Definition
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<Definition> UpdateDefinitionAsync(UpsertDefinitionRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Deletes an existing Definition
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<Definition> DeleteDefinitionAsync(DeleteDefinitionRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieves a definition that matches the specified definition/version URI
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<Definition> GetDefinitionBySchemaVersionAsync(GetDefinitionBySchemaVersionRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieves all Definitions that do not satisfy the Definitions in the Library
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<ValidationResponsePage> ValidateAgainstSchemaAsync(ValidateAgainstSchemaRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieves all Definitions that do not satisfy the Definitions in the Library
        /// </summary>
        /// 
        /// <param name="nextPageURI">The next page URI</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<ValidationResponsePage> ValidateAgainstSchemaAsync(string nextPageURI, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Establishes a WebSocket-based subscription for notifications on Definition updates
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<SubscribeToResponse> SubscribeToDefinitionAsync(SubscribeToDefinitionRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieves the specified Definition version
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<Definition> GetDefinitionVersionAsync(GetDefinitionVersionRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieves all versions of the specified definition
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<DefinitionsPage> ListDefinitionVersionsAsync(ListDefinitionVersionsRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieves all versions of the specified definition
        /// </summary>
        /// 
        /// <param name="nextPageURI">The next page URI</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<DefinitionsPage> ListDefinitionVersionsAsync(string nextPageURI, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieves the specified Definition Library
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<Library> GetLibraryAsync(GetLibraryRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Creates a new Definition Library
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<Library> CreateLibraryAsync(CreateLibraryRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Updates an existing Definition Library
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<Library> UpdateLibraryAsync(UpsertLibraryRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Deletes an existing Definition Library
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<Library> DeleteLibraryAsync(DeleteLibraryRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Establishes a WebSocket-based subscription for notifications on Definition Library updates
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<SubscribeToResponse> SubscribeToLibraryAsync(SubscribeToLibraryRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieves the access policy for the specified Definition Library
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<Policy> GetLibraryPolicyAsync(GetLibraryPolicyRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Sets the access policy for the specified Definition Library
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task UpdateLibraryPolicyAsync(UpdateLibraryPolicyRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieves the authenticated user's User Claims
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<UserClaims> GetMeAsync(GetMeRequest request = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Attempts to subscribe to the the stream of updated models
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<SubscribeResponse> SubscribeAsync(SubscribeRequest request = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieves a specific PSet object
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<PSet> GetPSetAsync(GetPSetRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieve PSets matching the specified query
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<PSetsPage> ListPSetsAsync(ListPSetsRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieve PSets matching the specified query
        /// </summary>
        /// 
        /// <param name="nextPageURI">The next page URI</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<PSetsPage> ListPSetsAsync(string nextPageURI, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieve PSets matching the specified query or definition URI
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<PSetsPage> ListPSetsOfLinkAsync(ListPSetsOfLinkRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieve PSets matching the specified query or definition URI
        /// </summary>
        /// 
        /// <param name="nextPageURI">The next page URI</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<PSetsPage> ListPSetsOfLinkAsync(string nextPageURI, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Creates a new PSet object
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<PSet> PutPSetAsync(PutPSetRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Deletes an existing PSet object
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<PSet> DeletePSetAsync(DeletePSetRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Establishes a WebSocket-based subscription for notifications on PSet updates
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<SubscribeToResponse> SubscribeToPSetAsync(SubscribeToPSetRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Establishes a WebSocket-based subscription for notifications on PSet updates
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<SubscribeToResponse> SubscribeToPSetsOfLinkAsync(SubscribeToPSetsOfLinkRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieves a specific version of a PSet object
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<PSet> GetPSetVersionAsync(GetPSetVersionRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieve versions of a PSet object
        /// </summary>
        /// 
        /// <param name="request"></param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<PSetsPage> ListPSetVersionsAsync(ListPSetVersionsRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieve versions of a PSet object
        /// </summary>
        /// 
        /// <param name="nextPageURI">The next page URI</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        Task<PSetsPage> ListPSetVersionsAsync(string nextPageURI, CancellationToken cancellationToken = default(CancellationToken));
    }
}
