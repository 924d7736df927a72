/*
 * Exercises three parts of the features client: the WKB conversion of geometries, with and without
 * coordinate transforms; the tile grid covered by geographic bounds; and a feature query sent to a
 * LocalHttpServer. The query test checks both directions. It reads the headers and query string
 * the server recorded, and it checks how the JSON reply and a 404 reply come back as results. Each
 * test builds its own inputs, and only the third needs a listening server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using BrimetoCloud.Authentication;
using FenraLor.Features.API;
using FenraLor.Features.SDK;
using Newtonsoft.Json;
using Xunit;

namespace Solvarix.Tests.Cloud
{
    public class FeaturesTests
    {
        [Fact]
        public void WkbRoundTripKeepsGeometryAndWktText()
        {
            // The ring is closed, with the last point repeating the first, and each point carries
            // a third ordinate, so the round trip must keep Z values such as 6.5.
            var polygon = new Polygon { Coordinates = new[] { new[] { new[] { 0.0, 0.0, 5.0 }, new[] { 4.0, 0.0, 5.0 }, new[] { 4.0, 3.0, 6.5 }, new[] { 0.0, 0.0, 5.0 } } } };
            var collection = new GeometryCollection { Geometries = new Geometry[] { new Point { Coordinates = new[] { 1.5, -2.0 } }, new MultiLineString { Coordinates = new[] { new[] { new[] { 0.0, 0.0 }, new[] { 1.0, 1.0 } } } } } };

            // Both geometries are encoded and decoded with no transform functions, so the decoded
            // values must match the inputs exactly.
            var polygonBack = polygon.AsWKB(0).FromWKB();
            var collectionBack = collection.AsWKB(0).FromWKB();
            // The transforms apply on the way out and back: X shifted by 10 then back.
            var shifted = new Point { Coordinates = new[] { 1.0, 2.0 } }.AsWKB(0, x => x + 10).FromWKB(x => x - 10, y => y * 2);

            // The WKT strings after each equality check pin the actual coordinate text, including
            // the Z of 6.5 and the negative Y of the point.
            Assert.True(polygon.EqualsExact(polygonBack));
            Assert.Equal("POLYGON ((0 0 5, 4 0 5, 4 3 6.5, 0 0 5))", polygonBack.ToString());
            Assert.True(collection.Equals(collectionBack));
            Assert.Equal("GEOMETRYCOLLECTION (POINT (1.5 -2), MULTILINESTRING ((0 0, 1 1)))", collectionBack.ToString());
            // Traced: X goes 1 to 11 on the way out and back to 1; Y is untouched going out and
            // doubled coming back, 2 to 4.
            Assert.Equal("POINT (1 4)", shifted.ToString());
        }

        [Fact]
        public void TileCoordinatesOfBoundsOverSeveralRowsPairEachColumnWithEachRow()
        {
            // No server is started for this test, so the result rests on the tile arithmetic
            // alone.
            var client = new Client(new FixedTokenProvider("tok-1"), new DefaultBaseUriProvider(new Uri("http://127.0.0.1/")));
            // At zoom 2, 10 E to 100 E spans columns 2.1 to 3.1 and 10 N to 10 S rows 1.9 to 2.1:
            // columns 2 to 4 with rows 1 to 3.
            var bounds = new GeoBounds
            {
                TopLeft = new GeoBounds.GeoBoundPoint { Lat = 10, Lon = 10 },
                BottomRight = new GeoBounds.GeoBoundPoint { Lat = -10, Lon = 100 }
            };

            var tiles = client.Tiles.GetTileCoordinates(bounds, 2);

            // Three columns (2, 3, 4) times three rows (1, 2, 3) give 9 pairs; the two Contains
            // checks pin opposite corners, with the key as column and the value as row.
            Assert.Equal(9, tiles.Count);
            Assert.Contains(new KeyValuePair<int, int>(2, 1), tiles);
            Assert.Contains(new KeyValuePair<int, int>(4, 3), tiles);
        }

        [Fact]
        public async Task FeatureQuerySendsTokenAndFilterAndReadsGeometries()
        {
            // Two features differ on purpose: the first has an id, a 3D point and a code property,
            // and the second has only a LineString.
            const string body = "{\"type\":\"FeatureCollection\",\"total\":2,\"features\":[" +
                "{\"type\":\"Feature\",\"id\":\"8d3c6a30-2d5b-4a37-9a39-0b6d0b1d6c11\",\"geometry\":{\"type\":\"Point\",\"coordinates\":[10.0,20.0,3.0]},\"properties\":{\"code\":\"TREE\"}}," +
                "{\"type\":\"Feature\",\"geometry\":{\"type\":\"LineString\",\"coordinates\":[[0,0],[1,1]]}}]}";
            // Paths under project p1 get the body; every other path gets an empty object with 404,
            // which the p2 query relies on.
            using (var server = new LocalHttpServer(request => request.Path.StartsWith("/projects/p1/")
                ? LocalHttpServer.Response.Json(body)
                : LocalHttpServer.Response.Json("{}", 404)))
            {
                // As Brimeto.Connect.Maps' FeatureService builds it for a configured feature service URL.
                var client = new Client(new FixedTokenProvider("tok-1"), new DefaultBaseUriProvider(server.BaseUri));
                // This single equality clause must come back out of the request's filter parameter
                // as JSON.
                var clauses = new Clause[] { new FilterCondition { Field = "code", Operator = FilterConditionOperator.EQ, Operand = "TREE" } };

                var result = await client.Features.GetAsync("p1", clauses, CoordinateType.Local, 0, 50);
                var missing = await client.Features.GetAsync("p2", clauses, CoordinateType.Local, 0, 50);

                Assert.Equal(HttpStatusCode.OK, result.HttpStatusCode);
                var features = result.FeatureCollection.Features;
                Assert.Equal(new[] { 10.0, 20.0, 3.0 }, Assert.IsType<Point>(features[0].Geometry).Coordinates);
                Assert.IsType<LineString>(features[1].Geometry);
                Assert.Equal("TREE", features[0].Properties["code"]);
                // Requests[0] is the p1 query because it was awaited before the p2 one was sent.
                var request = server.Requests[0];
                Assert.Equal("Bearer tok-1", request.Headers["Authorization"]);
                Assert.Equal("Local", request.Query("coordinateType"));
                Assert.Equal("50", request.Query("size"));
                // The filter is read back with the library's clause converter, so the clause must
                // survive as a typed FilterCondition and not as loose JSON.
                var filter = JsonConvert.DeserializeObject<Clause[]>(request.Query("filter"), new FenraLor.Features.API.Converters.ClauseCreationConverter());
                Assert.Equal("code", Assert.IsType<FilterCondition>(filter.Single()).Field);

                // A 404 comes back as a result that keeps the status with a null collection, not
                // as an exception.
                Assert.Equal(HttpStatusCode.NotFound, missing.HttpStatusCode);
                Assert.Null(missing.FeatureCollection);
            }
        }
    }
}
