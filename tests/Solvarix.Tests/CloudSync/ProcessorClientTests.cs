/*
 * Tests the processor client's export flow against a local server. The client gets a token with
 * the client credential, posts the task, then polls the task's status until it reports a result.
 * Three flags and a counter on the test instance steer the server's answers and record how many
 * status polls arrived. The tests cover a normal run, a failed first poll that is waited past, and
 * a refused task that fails without any poll.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model.Processor;
using Brimeto.Solvarix.Core.Cloud.Sync.Processor;
using Newtonsoft.Json.Linq;
using Solvarix.Tests.Cloud;
using Xunit;

namespace Solvarix.Tests.CloudSync
{
    /// <summary>
    /// Server-side export (job D1) through the processor client as the Connect repository starts
    /// the reports export: token, task request and waiting on the task's status, against a plain
    /// stand-in for the conversion server on 127.0.0.1 (the processor addresses of the settings).
    /// </summary>
    [Collection("DependencyManager")]
    public class ProcessorClientTests : IDisposable
    {
        private static readonly Guid TaskId = new Guid("44444444-4444-4444-4444-444444444444");
        private readonly LocalHttpServer server;
        private readonly CloudSyncHost host;
        /// <summary>
        /// Counts status polls across one test. xUnit's fresh instance per test starts it at zero.
        /// </summary>
        private int statusCalls;
        private bool refuseTasks;
        private bool failFirstStatus;

        public ProcessorClientTests()
        {
            server = new LocalHttpServer(Answer);
            host = new CloudSyncHost(processorUri: server.BaseUri);
        }

        public void Dispose()
        {
            host.Dispose();
            server.Dispose();
        }

        /// <summary>
        /// Only the token endpoint answers without a bearer header. Every other request needs the
        /// token it hands out, or it gets 401.
        /// </summary>
        private LocalHttpServer.Response Answer(LocalHttpServer.Request request)
        {
            if (request.Method == "POST" && request.Path == "/token")
                return LocalHttpServer.Response.Json("{\"access_token\":\"processor-token\"}");
            if (request.Headers["Authorization"] != "Bearer processor-token")
                return LocalHttpServer.Response.Json("{}", 401);
            if (request.Method == "POST" && request.Path == "/tasks")
                return refuseTasks ? LocalHttpServer.Response.Json("{\"error\":\"busy\"}", 503) : LocalHttpServer.Response.Json("\"" + TaskId + "\"");
            if (request.Path == "/tasks/" + TaskId + "/status")
                return ++statusCalls == 1 && failFirstStatus ? LocalHttpServer.Response.Json("{}", 500) : LocalHttpServer.Response.Json(statusCalls < 2
                    ? "{\"Status\":\"InProcess\"}"
                    : "{\"Status\":\"Successful\",\"OutputFileId\":\"f-9\",\"OutputFileName\":\"site_report.pdf\"}");
            return LocalHttpServer.Response.Json("{}", 404);
        }

        /// <summary>
        /// A reports export for one PMA file. The test server reads only ProjectIdentifier and
        /// AccessToken from the task.
        /// </summary>
        private static ProcessorTask ReportsTask() => new ProcessorTask
        {
            Environment = "PROD",
            FilesList = new[] { "site.pma" }.ToList(),
            FolderIdentifier = "folder-1",
            Description = "no",
            ProcessType = ProcessType.ToReports,
            ProjectIdentifier = "project-1",
            Source = PtSourceType.PMA,
            User = "user@example.org"
        };

        [Fact]
        public async Task ExportTaskIsRequestedAndWaitedOnUntilItsOutputIsReady()
        {
            var client = new SolvarixProcessorClient();

            var status = await client.WaitOn(ReportsTask(), null, null);

            Assert.Equal(ProcessorTaskStatus.Successful, status);
            Assert.Equal("f-9", client.OutputFileId);
            Assert.Equal("site_report.pdf", client.OutputFileName);
            var token = server.Requests.First(r => r.Path == "/token");
            // The scheme is asserted in lower case, with the id and secret that SyncServiceUrls
            // supplies.
            Assert.Equal("basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("processor-id:processor-secret")), token.Headers["Authorization"]);
            var task = JObject.Parse(server.Requests.Single(r => r.Method == "POST" && r.Path == "/tasks").Body);
            Assert.Equal("project-1", (string)task["ProjectIdentifier"]);
            // The task carries the refreshed ID token from SyncAuthentication as its access token.
            Assert.Equal("id-token", (string)task["AccessToken"]);
            // One InProcess poll, then the Successful one.
            Assert.Equal(2, statusCalls);
        }

        [Fact]
        public async Task AFailedStatusPollIsWaitedPast()
        {
            failFirstStatus = true;

            // The 500 on the first poll does not end the wait. The second poll already returns
            // Successful.
            var status = await new SolvarixProcessorClient().WaitOn(ReportsTask(), null, null);

            Assert.Equal(ProcessorTaskStatus.Successful, status);
            Assert.Equal(2, statusCalls);
        }

        [Fact]
        public async Task RefusedTaskIsReportedAsFailedWithoutWaiting()
        {
            refuseTasks = true;
            string message = null;

            var status = await new SolvarixProcessorClient().WaitOn(ReportsTask(), null, m => message = m);

            Assert.Equal(ProcessorTaskStatus.Failed, status);
            Assert.Equal("Unable to create PPM export task.", message);
            // The 503 on task creation makes WaitOn fail and pass its message to the callback
            // without ever polling the status.
            Assert.Equal(0, statusCalls);
        }
    }
}
