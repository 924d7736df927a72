/*
 * Wraps IPSetClient calls in helpers that either route one change-set response to one of two
 * callbacks or walk a paged listing to its end. Each paging helper checks its arguments, calls the
 * request's Validate, fetches the first page, and then loops: it starts the request for the page
 * named by Next, hands the current page to the caller's processor, and awaits the started request
 * before the next round. The helpers share no state. Each page is passed to the processor one at a
 * time, in the order the Next chain gives, and nothing is collected or returned.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Client;

namespace Brimeto.Connect.PSet.Client
{
    /// <summary>
    /// Extensions for <see cref="IPSetClient"/>
    /// </summary>
    public static class IPSetClientExtensions
    {
        /// <summary>
        /// Generates change sets.
        /// </summary>
        /// <param name="psetClient">The PSet client.</param>
        /// <param name="request">The request.</param>
        /// <param name="syncResultHandler">The synchronous response handler.</param>
        /// <param name="asyncResultHandler">The asynchronous response handler.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <exception cref="ArgumentNullException">
        /// syncResultHandler
        /// or
        /// asyncResultHandler
        /// </exception>
        /// <exception cref="Brimeto.Connect.Client.InvalidServiceOperationException"></exception>
        public static async Task CreateChangeSetAsync(this IPSetClient psetClient,
            CreateChangeSetRequest request, Action<ChangeSetResponseInline> syncResultHandler,
            Action<ChangeSetResponseAccepted> asyncResultHandler, CancellationToken cancellationToken = default(CancellationToken))
        {
            //Validate arguments
            if (syncResultHandler == null)
            {
                // Both handlers are checked before any call to the service, so a missing handler
                // throws without sending the change-set request.
                throw new ArgumentNullException("syncResultHandler");
            }

            if (asyncResultHandler == null)
            {
                throw new ArgumentNullException("asyncResultHandler");
            }

            //Create change set
            var response = await psetClient.CreateChangeSetAsync(request, cancellationToken).ConfigureAwait(false);

            // The runtime type of the result decides which handler runs. For a result of either
            // known type, exactly one handler is called.
            if (response is ChangeSetResponseInline)
            {
                syncResultHandler(response as ChangeSetResponseInline);
            }
            else if (response is ChangeSetResponseAccepted)
            {
                asyncResultHandler(response as ChangeSetResponseAccepted);
            }
            else
            {
                // Any other result type lands here, and so does a null result, since the is checks
                // are false for null. The code passed is the enum name string "NotImplemented",
                // not the number 501.
                throw new InvalidServiceOperationException(HttpStatusCode.NotImplemented.ToString(),
                    "Unexpected response type.");
            }
        }

        /// <summary>
        /// Retrieves all definition objects for the specified request.
        /// </summary>
        /// <param name="psetClient">The PSet client.</param>
        /// <param name="request">The request.</param>
        /// <param name="resultPageProcessor">The result page processor.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <exception cref="ArgumentNullException">
        /// psetClient
        /// or
        /// request
        /// or
        /// resultPageProcessor
        /// </exception>
        public static async Task ListAllDefinitionsAsync(this IPSetClient psetClient,
            ListDefinitionsRequest request, Action<DefinitionsPage> resultPageProcessor,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            //Validate request
            if (psetClient == null)
            {
                throw new ArgumentNullException("psetClient");
            }

            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            if (resultPageProcessor == null)
            {
                throw new ArgumentNullException("resultPageProcessor");
            }

            // Validation runs after the null checks and before the first service call, so an
            // invalid request fails with no service traffic.
            request.Validate();

            //Request pages
            cancellationToken.ThrowIfCancellationRequested();
            // The first page is fetched with the caller's request as given. If the service returns
            // null, the loop body never runs and the processor is never called.
            var definitionsPage = await psetClient.ListDefinitionsAsync(request, cancellationToken).ConfigureAwait(false);
            while (definitionsPage != null)
            {
                // Cancellation is checked once per page before the next request is started, as
                // well as being passed into each service call.
                cancellationToken.ThrowIfCancellationRequested();
                var pageRequestTask = (Task<DefinitionsPage>) null;
                // The follow-up request is started but not awaited here, so the next page loads
                // while the processor works on the current one. At most one request is in flight
                // at a time.
                if (definitionsPage.Next != null)
                {
                    pageRequestTask = psetClient.ListDefinitionsAsync(definitionsPage.Next, cancellationToken);
                }
                // Because every await uses ConfigureAwait(false), the processor may run on a
                // thread-pool thread rather than on the caller's synchronization context.
                resultPageProcessor(definitionsPage);
                // Trace: page 1 has Next set, so page 2 is requested, page 1 is processed, and
                // then page 2 is awaited. Page 2 has Next null, so no task is started, page 2 is
                // processed, the page becomes null, and the loop ends after two service calls and
                // two processor calls.
                definitionsPage = pageRequestTask != null ? await pageRequestTask.ConfigureAwait(false) : null;
            }
        }

        /// <summary>
        /// Retrieves all validations against the specified schema.
        /// </summary>
        /// <param name="psetClient">The PSet client.</param>
        /// <param name="request">The validation request.</param>
        /// <param name="resultPageProcessor">The result page processor.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <exception cref="ArgumentNullException">
        /// psetClient
        /// or
        /// request
        /// or
        /// resultPageProcessor
        /// </exception>
        public static async Task ValidateAllAgainstSchemaAsync(this IPSetClient psetClient,
            ValidateAgainstSchemaRequest request, Action<ValidationResponsePage> resultPageProcessor,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            //Validate request
            if (psetClient == null)
            {
                throw new ArgumentNullException("psetClient");
            }

            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            if (resultPageProcessor == null)
            {
                throw new ArgumentNullException("resultPageProcessor");
            }

            // This follows the same order as the other paging helpers: null checks, Validate, a
            // cancellation check, and then the first call with the caller's request.
            request.Validate();

            //Request pages
            cancellationToken.ThrowIfCancellationRequested();
            var validationPage = await psetClient.ValidateAgainstSchemaAsync(request, cancellationToken).ConfigureAwait(false);
            while (validationPage != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var pageRequestTask = (Task<ValidationResponsePage>)null;
                if (validationPage.Next != null)
                {
                    // Later pages are requested with the Next value from the previous page, not
                    // with the original request.
                    pageRequestTask = psetClient.ValidateAgainstSchemaAsync(validationPage.Next, cancellationToken);
                }
                resultPageProcessor(validationPage);
                validationPage = pageRequestTask != null ? await pageRequestTask.ConfigureAwait(false) : null;
            }
        }


        /// <summary>
        /// Retrieves all definition versions objects for the specified request.
        /// </summary>
        /// <param name="psetClient">The PSet client.</param>
        /// <param name="request">The request.</param>
        /// <param name="resultPageProcessor">The result page processor.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <exception cref="ArgumentNullException">
        /// psetClient
        /// or
        /// request
        /// or
        /// resultPageProcessor
        /// </exception>
        public static async Task ListAllDefinitionVersionsAsync(this IPSetClient psetClient,
            ListDefinitionVersionsRequest request, Action<DefinitionsPage> resultPageProcessor,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            //Validate request
            if (psetClient == null)
            {
                throw new ArgumentNullException("psetClient");
            }

            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            if (resultPageProcessor == null)
            {
                throw new ArgumentNullException("resultPageProcessor");
            }

            request.Validate();

            //Request pages
            cancellationToken.ThrowIfCancellationRequested();
            // Versions arrive as DefinitionsPage, the same page type ListAllDefinitionsAsync uses,
            // so one processor can serve both helpers.
            var definitionsPage = await psetClient.ListDefinitionVersionsAsync(request, cancellationToken).ConfigureAwait(false);
            while (definitionsPage != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var pageRequestTask = (Task<DefinitionsPage>)null;
                if (definitionsPage.Next != null)
                {
                    pageRequestTask = psetClient.ListDefinitionVersionsAsync(definitionsPage.Next, cancellationToken);
                }
                resultPageProcessor(definitionsPage);
                definitionsPage = pageRequestTask != null ? await pageRequestTask.ConfigureAwait(false) : null;
            }
        }

        /// <summary>
        /// Retrieves all PSets for the specified request.
        /// </summary>
        /// <param name="psetClient">The PSet client.</param>
        /// <param name="request">The request.</param>
        /// <param name="resultPageProcessor">The result page processor.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <exception cref="ArgumentNullException">
        /// psetClient
        /// or
        /// request
        /// or
        /// resultPageProcessor
        /// </exception>
        public static async Task ListAllPSetsAsync(this IPSetClient psetClient,
            ListPSetsRequest request, Action<PSetsPage> resultPageProcessor,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            //Validate request
            if (psetClient == null)
            {
                throw new ArgumentNullException("psetClient");
            }

            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            if (resultPageProcessor == null)
            {
                throw new ArgumentNullException("resultPageProcessor");
            }

            request.Validate();

            //Request pages
            cancellationToken.ThrowIfCancellationRequested();
            // The first call uses a new request holding only LibraryId, DefinitionId, Link and
            // Deleted. Any other values set on the caller's request are not sent.
            var startAtTokenRequestsPSetsOfLinkRequest = new ListPSetsRequest()
            {
                LibraryId = request.LibraryId,
                DefinitionId = request.DefinitionId,
                Link = request.Link,
                Deleted = request.Deleted
            };
            var psetsPage = await psetClient.ListPSetsAsync(startAtTokenRequestsPSetsOfLinkRequest, cancellationToken).ConfigureAwait(false);
            while (psetsPage != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var pageRequestTask = (Task<PSetsPage>)null;
                if (psetsPage.Next != null)
                {
                    // Subsequent pages follow Next, so the copy above shapes only the first call.
                    pageRequestTask = psetClient.ListPSetsAsync(psetsPage.Next, cancellationToken);
                }
                resultPageProcessor(psetsPage);
                psetsPage = pageRequestTask != null ? await pageRequestTask.ConfigureAwait(false) : null;
            }
        }

        /// <summary>
        /// Retrieves all PSets of the specified link.
        /// </summary>
        /// <param name="psetClient">The PSet client.</param>
        /// <param name="request">The request.</param>
        /// <param name="resultPageProcessor">The result page processor.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <exception cref="ArgumentNullException">
        /// psetClient
        /// or
        /// request
        /// or
        /// resultPageProcessor
        /// </exception>
        public static async Task ListAllPSetsOfLinkAsync(this IPSetClient psetClient,
            ListPSetsOfLinkRequest request, Action<PSetsPage> resultPageProcessor,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            //Validate request
            if (psetClient == null)
            {
                throw new ArgumentNullException("psetClient");
            }

            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            if (resultPageProcessor == null)
            {
                throw new ArgumentNullException("resultPageProcessor");
            }

            request.Validate();

            //Request pages
            cancellationToken.ThrowIfCancellationRequested();
            // Only Link and Deleted are carried into the first request, and other values on the
            // caller's request are dropped. Later pages come from Next.
            var startAtTokenRequestsPSetsOfLinkRequest = new ListPSetsOfLinkRequest()
            {
                Link = request.Link,
                Deleted = request.Deleted
            };
            var psetsPage = await psetClient.ListPSetsOfLinkAsync(startAtTokenRequestsPSetsOfLinkRequest, cancellationToken).ConfigureAwait(false);
            while (psetsPage != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var pageRequestTask = (Task<PSetsPage>)null;
                if (psetsPage.Next != null)
                {
                    pageRequestTask = psetClient.ListPSetsOfLinkAsync(psetsPage.Next, cancellationToken);
                }
                resultPageProcessor(psetsPage);
                psetsPage = pageRequestTask != null ? await pageRequestTask.ConfigureAwait(false) : null;
            }
        }

        /// <summary>
        /// Retrieves all PSet versions for the specified request.
        /// </summary>
        /// <param name="psetClient">The PSet client.</param>
        /// <param name="request">The request.</param>
        /// <param name="resultPageProcessor">The result page processor.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <exception cref="ArgumentNullException">
        /// psetClient
        /// or
        /// request
        /// or
        /// resultPageProcessor
        /// </exception>
        public static async Task ListAllPSetVersionsAsync(this IPSetClient psetClient,
            ListPSetVersionsRequest request, Action<PSetsPage> resultPageProcessor,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            //Validate request
            if (psetClient == null)
            {
                throw new ArgumentNullException("psetClient");
            }

            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            if (resultPageProcessor == null)
            {
                throw new ArgumentNullException("resultPageProcessor");
            }

            request.Validate();

            //Request pages
            cancellationToken.ThrowIfCancellationRequested();
            // Unlike the two PSet listing helpers above, this one sends the caller's request
            // unchanged for the first page.
            var psetsPage = await psetClient.ListPSetVersionsAsync(request, cancellationToken).ConfigureAwait(false);
            while (psetsPage != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var pageRequestTask = (Task<PSetsPage>)null;
                if (psetsPage.Next != null)
                {
                    pageRequestTask = psetClient.ListPSetVersionsAsync(psetsPage.Next, cancellationToken);
                }
                resultPageProcessor(psetsPage);
                psetsPage = pageRequestTask != null ? await pageRequestTask.ConfigureAwait(false) : null;
            }
        }
    }
}
