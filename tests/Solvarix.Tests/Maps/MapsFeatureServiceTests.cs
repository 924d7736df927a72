/*
 * Tests call the feature service and the Maps client that MapsServices.Register wires to a
 * LocalHttpServer. That server builds each reply from a handler lambda and records every request
 * it receives. Each test registers the server's base URI and resolves IFeatureService or
 * IConnectMaps from DependencyManager. Where a token is needed, it logs in first. It then makes
 * one call and checks both the returned model and the recorded requests: paths, query strings,
 * headers and bodies. The shared "DependencyManager" collection stops xUnit from running these
 * tests in parallel with others that touch the same container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Brimeto.Connect.Maps;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using FenraLor.Features.API;
using Newtonsoft.Json.Linq;
using Solvarix.Tests.Cloud;
using Xunit;

namespace Solvarix.Tests.Maps
{
    /// <summary>
    /// Maps feature-service sync (job C6): the feature service and the Maps client as the storage
    /// workers call them, against a local stand-in for the Maps and Features services.
    /// </summary>
    [Collection("DependencyManager")]
    public class MapsFeatureServiceTests : IDisposable
    {
        /// <summary>
        /// Each id starts with a different character, so Page gives them different eTags ("etag-1",
        /// "etag-2", "etag-3"), and ordering by Guid yields First, Second, Third.
        /// </summary>
        private static readonly Guid First = new Guid("11111111-1111-1111-1111-111111111111");
        private static readonly Guid Second = new Guid("22222222-2222-2222-2222-222222222222");
        private static readonly Guid Third = new Guid("33333333-3333-3333-3333-333333333333");

        /// <summary>
        /// xUnit builds a new instance for every test, so this reset runs before each one.
        /// </summary>
        public MapsFeatureServiceTests() { DependencyManager.ResetService(); }

        /// <summary>
        /// Resets again afterwards so that services bound to this test's server are not resolved by
        /// the next test.
        /// </summary>
        public void Dispose() { DependencyManager.ResetService(); }

        /// <summary>
        /// Builds one FeatureCollection page: each id becomes a TREE point at (1,2,3), and the
        /// eTags object maps each id to an eTag. total and pageSize are written as given and are
        /// not counted from ids, so Page(3, 2, Third) claims three features while holding one; that
        /// is how the paging tests force a second request.
        /// </summary>
        private static string Page(int total, int pageSize, params Guid[] ids)
        {
            var features = ids.Select(id => "{\"type\":\"Feature\",\"id\":\"" + id + "\",\"geometry\":{\"type\":\"Point\",\"coordinates\":[1.0,2.0,3.0]},\"properties\":{\"code\":\"TREE\"}}");
            // Guid.ToString uses the lowercase "D" format, so Second yields "2" and the eTag
            // "etag-2".
            var eTags = ids.Select(id => "\"" + id + "\":\"etag-" + id.ToString().Substring(0, 1) + "\"");
            return "{\"type\":\"FeatureCollection\",\"total\":" + total + ",\"pageSize\":" + pageSize +
                ",\"features\":[" + string.Join(",", features) + "],\"eTags\":{" + string.Join(",", eTags) + "}}";
        }

        /// <summary>
        /// Case-insensitive lookup, so body checks pass whether the client writes "features" or
        /// "Features"; it returns null when the member is absent.
        /// </summary>
        private static JToken Member(JObject json, string name) => json.GetValue(name, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// One equality condition, code EQ TREE; the tests need a query but do not check how it is
        /// serialized.
        /// </summary>
        private static Query TreeQuery() =>
            new Query { Filter = new Clause[] { new FilterCondition { Field = "code", Operator = FilterConditionOperator.EQ, Operand = "TREE" } } };

        /// <summary>
        /// Any other path gets a 404, start=0 gets First and Second, and every later start gets
        /// Third. With size 2 and total 3, the service must request start=2 and append that page,
        /// merging the eTags of both pages.
        /// </summary>
        [Fact]
        public async Task FeatureQueryPagesThroughAllFeaturesWithTheSignedInToken()
        {
            using (var server = new LocalHttpServer(request =>
                request.Path != "/projects/p1/features/" ? LocalHttpServer.Response.Json("{}", 404)
                : request.Query("start") == "0" ? LocalHttpServer.Response.Json(Page(3, 2, First, Second))
                : LocalHttpServer.Response.Json(Page(3, 2, Third))))
            {
                MapsServices.Register(server.BaseUri);
                var featureService = DependencyManager.Get<IFeatureService>();

                // Login must come first so that each query carries MapsServices.Token as its
                // bearer token.
                Assert.True(await featureService.Login(server.BaseUri.ToString()));
                var response = await featureService.GetAllFeatures("p1", TreeQuery(), 2, CoordinateType.Local);

                Assert.Equal(new Guid?[] { First, Second, Third }, response.FeatureCollection.Features.Select(f => f.Id).ToArray());
                Assert.Equal("etag-3", response.FeatureCollection.ETags[Third]);
                Assert.Equal(3, response.FeatureCollection.ETags.Count);
                // Exactly two requests, in order: after start=0 and start=2 the service holds 3 of
                // total 3 and must stop.
                Assert.Equal(new[] { "0", "2" }, server.Requests.Select(r => r.Query("start")).ToArray());
                Assert.All(server.Requests, r =>
                {
                    Assert.Equal("Bearer " + MapsServices.Token, r.Headers["Authorization"]);
                    Assert.Equal("Local", r.Query("coordinateType"));
                    Assert.Equal("2", r.Query("size"));
                });
            }
        }

        /// <summary>
        /// The second page repeats Second, as if it had slid from the first page. The merged eTags
        /// must still hold three distinct keys rather than failing on, or counting, the duplicate.
        /// </summary>
        [Fact]
        public async Task FeatureQueryMergesAFeatureThatShiftedOntoTheNextPage()
        {
            using (var server = new LocalHttpServer(request => request.Query("start") == "0"
                ? LocalHttpServer.Response.Json(Page(3, 2, First, Second))
                : LocalHttpServer.Response.Json(Page(3, 2, Second, Third))))
            {
                MapsServices.Register(server.BaseUri);
                var featureService = DependencyManager.Get<IFeatureService>();
                await featureService.Login(server.BaseUri.ToString());

                var response = await featureService.GetAllFeatures("p1", TreeQuery(), 2, CoordinateType.Local);

                // Sorting the keys makes the check independent of the order in which the pages
                // were merged.
                Assert.Equal(new[] { First, Second, Third }, response.FeatureCollection.ETags.Keys.OrderBy(k => k).ToArray());
            }
        }

        [Fact]
        public async Task FeatureSaveSendsNewFeaturesAsPostAndChangesAsPatch()
        {
            // Every request gets a one-feature page, so both Post and Patch get a parseable
            // collection back.
            using (var server = new LocalHttpServer(request => LocalHttpServer.Response.Json(Page(1, 1, First))))
            {
                MapsServices.Register(server.BaseUri);
                var featureService = DependencyManager.Get<IFeatureService>();
                await featureService.Login(server.BaseUri.ToString());
                var changes = new FeatureCollection
                {
                    Features = new List<Feature> { new Feature { Id = First, Geometry = new Point { Coordinates = new[] { 5.0, 6.0 } }, Properties = new Dictionary<string, object> { { "code", "WELL" } } } },
                    ETags = new Dictionary<Guid, string> { { First, "etag-1" } },
                };

                var posted = await featureService.Post("p1", changes);
                var patched = await featureService.Patch("p1", changes);

                Assert.Equal(HttpStatusCode.OK, posted.HttpStatusCode);
                Assert.Equal(First, patched.FeatureCollection.Features.Single().Id);
                var requests = server.Requests;
                // The recorded order proves that Post sends POST, Patch sends PATCH, and both go
                // to the same collection path.
                Assert.Equal(new[] { "POST", "PATCH" }, requests.Select(r => r.Method).ToArray());
                Assert.All(requests, r => Assert.Equal("/projects/p1/features/", r.Path));
                // Index 1 is the PATCH, because requests are recorded in the order they arrive.
                var patchBody = JObject.Parse(requests[1].Body);
                var feature = (JObject)Member(patchBody, "features")[0];
                Assert.Equal("WELL", (string)Member((JObject)Member(feature, "properties"), "code"));
                // The eTags object in the body is keyed by the feature id's string form.
                Assert.Equal("etag-1", (string)Member((JObject)Member(patchBody, "eTags"), First.ToString()));
            }
        }

        [Fact]
        public async Task FeatureQueryServerErrorReturnsTheStatusWithoutPaging()
        {
            // Every request gets a 500, so the first page already fails.
            using (var server = new LocalHttpServer(request => LocalHttpServer.Response.Json("{\"message\":\"boom\"}", 500)))
            {
                MapsServices.Register(server.BaseUri);
                var featureService = DependencyManager.Get<IFeatureService>();
                await featureService.Login(server.BaseUri.ToString());

                // Through the class, as through the interface, the coordinates default to Global.
                var response = await ((FeatureService)featureService).GetAllFeatures("p1", TreeQuery(), 2);

                // On failure the status is passed through and no collection is built.
                Assert.Equal(HttpStatusCode.InternalServerError, response.HttpStatusCode);
                Assert.Null(response.FeatureCollection);
                // Assert.Single also proves that no further page was requested after the error.
                Assert.Equal("Global", Assert.Single(server.Requests).Query("coordinateType"));
            }
        }

        [Fact]
        public async Task ImageOfAMultipartReplyIsWrittenToTheFile()
        {
            // A unique temporary name keeps runs from overwriting each other's image.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
            // A multipart/mixed reply with boundary b1 and one image/jpeg part whose body is the
            // four bytes "JPEG".
            using (var server = new LocalHttpServer(request => new LocalHttpServer.Response
            {
                BodyBytes = Encoding.ASCII.GetBytes("--b1\r\nContent-Type: image/jpeg\r\n\r\nJPEG\r\n--b1--\r\n"),
                ContentType = "multipart/mixed; boundary=b1",
            }))
            {
                MapsServices.Register(server.BaseUri);
                var connectMaps = DependencyManager.Get<IConnectMaps>();

                Assert.True(await connectMaps.DownloadImage(server.BaseUri + "images/i1", file));

                // Only the part's body reaches the file, without the boundary lines or part
                // headers.
                Assert.Equal("JPEG", File.ReadAllText(file));
                File.Delete(file);
            }
        }

        [Fact]
        public async Task LayersOfAWorkspaceAreReadAndAnUnknownLayerSetIsReported()
        {
            // Layers come back only for project p1 with query.workspaceId=ws1; any other workspace
            // gets a 404 carrying a JSON message.
            using (var server = new LocalHttpServer(request =>
                request.Path == "/projects/p1/layers" && request.Query("query.workspaceId") == "ws1"
                    ? LocalHttpServer.Response.Json("{\"total\":1,\"items\":[{\"layerName\":\"Trees\",\"id\":\"l1\"}]}")
                    : LocalHttpServer.Response.Json("{\"message\":\"unknown layer\"}", 404)))
            {
                MapsServices.Register(server.BaseUri);
                var connectMaps = DependencyManager.Get<IConnectMaps>();

                var layers = await connectMaps.GetLayers("p1", "ws1");
                var unknown = await connectMaps.GetLayers("p1", "ws9");

                Assert.Equal("Trees", layers.Items.Single().LayerName);
                // Requests[0] is the ws1 call, because it was made first.
                Assert.Equal("Bearer " + MapsServices.Token, server.Requests[0].Headers["Authorization"]);
                // A failed read returns null rather than throwing, shows one red toast built from
                // the HTTP reason phrase, and logs the server's message to Diagnostics.
                Assert.Null(unknown);
                var toast = MapsServices.Notifications.Toasts.Single();
                Assert.Equal("Retrieving data from Connect Maps failed: Not Found", toast.Item1);
                Assert.Equal(ToastType.SolvarixRed, toast.Item2);
                Assert.Contains(MapsServices.Diagnostics.Messages, m => m.Contains("unknown layer"));
            }
        }

        [Fact]
        public async Task WorkspaceWithNoContentIsNullWithoutAToast()
        {
            // A 204 with no body, unlike a 404, is not treated as a failure to report.
            using (var server = new LocalHttpServer(request => new LocalHttpServer.Response { Status = 204 }))
            {
                MapsServices.Register(server.BaseUri);
                var connectMaps = DependencyManager.Get<IConnectMaps>();

                var workspace = await connectMaps.GetWorkspace("p1", "ws1");

                Assert.Null(workspace);
                // The workspace is fetched from projects/{project}/spatialworkspaces/{workspace}.
                Assert.Equal("/projects/p1/spatialworkspaces/ws1", server.Requests.Single().Path);
                Assert.Empty(MapsServices.Notifications.Toasts);
            }
        }
    }
}
