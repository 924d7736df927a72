/*
 * Tests the coordinate system web service client against a local HTTP server. The server answers
 * only the path and query values each test expects, and returns 404 with an empty JSON object for
 * anything else. Each test takes the service instance, points its ServiceUrl at the server's base
 * address, awaits one call and checks the fields parsed from the JSON.
 */
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Solvarix.CoordinateSystem;
using Solvarix.Tests.Cloud;
using Xunit;

namespace Solvarix.Tests.CoordinateSystem
{
    /// <summary>
    /// The coordinate system web service as the project (global CRS id) and the database update
    /// reach it, against a local server at the client's ServiceUrl.
    /// </summary>
    [Collection("DependencyManager")]
    public class CoordinateSystemServiceTests
    {
        [Fact]
        public async Task CoordinateSystemIdOfZoneDatumAndGeoidIsFetched()
        {
            // Only zone 103 matches. The lookup for zone 999 gets the 404 reply, and
            // GetCoordinateSystem must turn that into null instead of throwing.
            using (var server = new LocalHttpServer(request => request.Path == "/coordinatesystems" && request.Query("zoneSystemId") == "103"
                ? LocalHttpServer.Response.Json(@"{""coordinateSystem"":{""id"":""32632"",""systemName"":""World wide/UTM"",""zoneSystemId"":103},""csib"":[1,2]}")
                : LocalHttpServer.Response.Json("{}", 404)))
            {
                var service = CoordinateSystemService.Instance(true, false);
                service.ServiceUrl = server.BaseUri.ToString();

                var found = await service.GetCoordinateSystem("103", "1", "0");
                var unknown = await service.GetCoordinateSystem("999", "1", "0");

                Assert.Equal("32632", found.id);
                Assert.Equal(103, found.zoneSystemId);
                Assert.Null(unknown);
                // First() is the zone 103 request. This shows that the datum argument travels as
                // the datumSystemId query value.
                Assert.Equal("1", server.Requests.First().Query("datumSystemId"));
            }
        }

        [Fact]
        public async Task DatabaseVersionIsRead()
        {
            using (var server = new LocalHttpServer(request => request.Path == "/coordinatesystems/versionInfo"
                ? LocalHttpServer.Response.Json(@"{""coordSystemDatabaseVersion"":""12"",""coreXVersion"":""5.1""}")
                : LocalHttpServer.Response.Json("{}", 404)))
            {
                var service = CoordinateSystemService.Instance(true, false);
                service.ServiceUrl = server.BaseUri.ToString();

                var version = await service.GetVersionInfo();

                Assert.Equal("12", version.coordSystemDatabaseVersion);
            }
        }
    }
}
