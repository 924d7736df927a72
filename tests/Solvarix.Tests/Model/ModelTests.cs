/*
 * Small checks on core model helpers: point numbering, password encryption, stored angle units,
 * coordinate conversion, calibration round trips, required-node walks, a sparse grid, graphic
 * copies, polymix closure and receiver settings. Answers lets these tests pass an IStore or
 * IGraphicWrapper to code that needs one: listed methods answer by name, and every other member
 * returns a default. The test classes share nothing else.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using Xunit;

namespace Solvarix.Tests.Model
{
    public class PointNumberTests
    {
        // The job: the next point number handed out skips numbers already in the project.
        [Fact]
        public void NextFreeNumericPointNumberSkipsTakenNumbers()
        {
            // Taken numbers are 100, 101 and 103. Above 100, 101 is taken, so the first free
            // number is 102.
            var numbers = new range();
            numbers.AddToRange("100", false);
            numbers.AddToRange("101", false);
            numbers.AddToRange("103", false);

            Assert.Equal("102", numbers.GetFirstFreeNumberAbove("100", false));
        }

        [Fact]
        public void NextFreeAlphanumericPointNumberGrowsTheDigitBlock()
        {
            var numbers = new range();
            // Only A10 is taken. The number after A9 is A10, so the search moves on to A11, and
            // the digit block grows from one digit to two.
            numbers.AddToRange("A10", true);

            Assert.Equal("A11", numbers.GetFirstFreeNumberAbove("A9", true));
        }

        [Fact]
        public void LetterOnlyPointNumbersCarryFromZToA()
        {
            // Z wraps to A and carries into the letter before it, so AZ becomes BA. Empty input
            // comes back empty.
            Assert.Equal("BA", PointIDhelper.IncreasePointnumber("AZ", false));
            Assert.Equal("", PointIDhelper.IncreasePointnumber("", false));
        }
    }

    public class StringCipherTests
    {
        [Fact]
        public void PasswordComesBackOnlyWithTheSameUserName()
        {
            // The key comes from the user name, and the stored text must not show the plain
            // password.
            string stored = StringCipher.Encrypt("s3cret-Pässword", "surveyor1");

            Assert.DoesNotContain("s3cret", stored);
            Assert.Equal("s3cret-Pässword", StringCipher.Decrypt(stored, "surveyor1"));
            // ThrowsAny accepts CryptographicException or a subtype. Decrypting with another user
            // name must fail rather than give other text.
            Assert.ThrowsAny<CryptographicException>(() => StringCipher.Decrypt(stored, "surveyor2"));
        }
    }

    public class StoredUnitTests
    {
        // The project file keeps the angle unit as a byte; every unit must read back as itself.
        [Fact]
        public void AngleUnitsSurviveTheStoredByte()
        {
            // Each of the five units is written to a byte and read back.
            foreach (angleunittype unit in new[] { angleunittype.DMS, angleunittype.DECIMALDEGREE, angleunittype.GONS, angleunittype.MILS, angleunittype.RADIANS })
            {
                Assert.Equal(unit, angleunittypeconv.FromByte(angleunittypeconv.ToByte(unit)));
            }
        }
    }

    public class CoordParseTests
    {
        [Fact]
        public void CoordAndStoredCoordinateConvertBothWays()
        {
            // The fourth argument, 7, is the coord type, and it must survive both conversions.
            var c = new coord(1234.5, 6789.25, 12.125, 7);

            CoordinateModel stored = c.Parse();
            coord back = stored.Parse();

            Assert.Equal(1234.5, stored.X);
            Assert.Equal(7, stored.Type);
            // Compares coordinates and type together.
            Assert.True(back.IdenticalCoordAndType(c));
        }
    }

    /// <summary>
    /// An interface stand-in: the named answers, every other member its type's default.
    /// </summary>
    public class Answers : DispatchProxy
    {
        /// <summary>
        /// Keyed by method name, so property getters appear as get_Name, as the IStore answers
        /// below show. It is set right after creation, because DispatchProxy builds the instance
        /// itself.
        /// </summary>
        private Dictionary<string, Func<object[], object>> _answers;

        public static T Create<T>(Dictionary<string, Func<object[], object>> answers) where T : class
        {
            // DispatchProxy.Create builds a class implementing T that routes every call to Invoke;
            // T must be an interface.
            T proxy = Create<T, Answers>();
            ((Answers)(object)proxy)._answers = answers;
            return proxy;
        }

        /// <summary>
        /// A named member runs its answer with the call's arguments. Any other member returns null
        /// for void and reference types, and a new default instance for value types (false for
        /// bool, 0 for int).
        /// </summary>
        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            if (_answers.TryGetValue(targetMethod.Name, out var answer))
                return answer(args);
            Type returnType = targetMethod.ReturnType;
            return returnType == typeof(void) || !returnType.IsValueType ? null : Activator.CreateInstance(returnType);
        }
    }

    public class CalibrationTests
    {
        /// <summary>
        /// The store reports the transformation as enabled and returns a calibration record
        /// wrapping gcal; every other member gives its default.
        /// </summary>
        private static IStore StoreWith(gpscalculationrec gcal)
        {
            var calib = new gpscalibrec { gcal = gcal };
            return Answers.Create<IStore>(new Dictionary<string, Func<object[], object>>
            {
                ["get_TransformationEnabled"] = a => true,
                ["GetTransformation"] = a => calib,
            });
        }

        // The job: a position calibrated to local and taken back gives the position it came from.
        [Theory]
        [InlineData(CalibrationType.Plot, true)]
        [InlineData(CalibrationType.Plot_centroid, true)]
        [InlineData(CalibrationType.Localized_north, false)]
        public void InverseCalibrationUndoesTheForwardOne(CalibrationType type, bool calcht)
        {
            // Parameters for 30° and scale 1.5. The angle is given in radians only for
            // Localized_north and in degrees otherwise. The next two values are 1.5·cos 30° ≈
            // 1.299 and 1.5·sin 30° = 0.75; the rest are fixed inputs.
            double deg = 30, scale = 1.5;
            var gcal = new gpscalculationrec { ctype = type, validparams = true, calcht = calcht, centroid = new coord(1000, 2000, 0) };
            gcal.pars = new[] { 100.0, 200.0, type == CalibrationType.Localized_north ? deg * Math.PI / 180 : deg, scale,
                scale * Math.Cos(deg * Math.PI / 180), scale * Math.Sin(deg * Math.PI / 180), 2.0, 0.01, -0.02 };
            IStore store = StoreWith(gcal);
            var world = new coord(1234.0, 2345.0, 10.0);

            // Forward then inverse must return the start point to 6 decimal places in x, y and z.
            coord back = basenode.InverseTransformation(basenode.Transformation(world, store), store);

            Assert.Equal(world.x, back.x, 6);
            Assert.Equal(world.y, back.y, 6);
            Assert.Equal(world.z, back.z, 6);
        }

        [Fact]
        public void RequiredNodesIncludeTheRequirementsOfASingleRequiredNode()
        {
            // The requirement chain runs 1 → 2 → 3, and 3 requires nothing.
            var rq = new Dictionary<int, List<int>> { [1] = new List<int> { 2 }, [2] = new List<int> { 3 }, [3] = new List<int>() };
            IStore store = Answers.Create<IStore>(new Dictionary<string, Func<object[], object>>
            {
                ["NodesRQ"] = a => new List<int>(rq[(int)a[0]]),
                ["NODE_GetData"] = a => new basenode { common_index = (int)a[0] },
            });

            // Node 1 requires 2 and, through 2, also 3; the start node itself is not listed.
            Assert.Equal(new List<int> { 2, 3 }, new basenode { common_index = 1 }.AllRequiredNodes(store));
        }
    }

    public class SparseGridTests
    {
        [Fact]
        public void ACellPastTheLastColumnIsRefusedNotThrown()
        {
            var grid = new DatumRTCMSparseGrid();
            // The second dimension is 3, so valid column indices are 0 to 2, and 3 is one past the
            // end.
            grid.Initialise(2, 3);
            grid.SetValue(0, 2, 1.5);

            // The out-of-range set must return without throwing.
            grid.SetValue(0, 3, 7.0);

            Assert.Equal(1.5, grid.GetValue(0, 2));
            // Reading the refused cell gives -9999.0, and the valid cell keeps 1.5.
            Assert.Equal(-9999.0, grid.GetValue(0, 3));
        }
    }

    public class GraphicsCopyTests
    {
        /// <summary>
        /// No answers are given, so every member returns its type's default.
        /// </summary>
        private static IGraphicWrapper Wrapper() => Answers.Create<IGraphicWrapper>(new Dictionary<string, Func<object[], object>>());

        [Fact]
        public void EditingACopiedTextLeavesTheOriginal()
        {
            var original = new graphicstext(Wrapper());
            original.UpdateTextValue("Kerb");

            // copy() must give the copy its own textspec, so changing the copy leaves the
            // original's text.
            var copy = (graphicstext)original.copy();
            copy.UpdateTextValue("Wall");

            Assert.Equal("Kerb", original.textspec.Text);
            Assert.Equal("Wall", copy.textspec.Text);
        }

        // A ring closed by a circle, then a second ring of lines elsewhere.
        [Fact]
        public void ARingAfterACircleRingIsClosed()
        {
            var mix = new graphicspolymix(Wrapper());
            // Ring one runs 1, 2, 3, and a circle on node 1 closes it. Ring two, 5, 6, 7, 5, ends
            // at its start node.
            mix.pmelist.Add(new polymixelement(PolymixType.line, new List<int> { 1, 2, 3 }));
            mix.pmelist.Add(new polymixelement(PolymixType.circle, new List<int> { 1 }));
            mix.pmelist.Add(new polymixelement(PolymixType.line, new List<int> { 5, 6, 7, 5 }));

            Assert.True(mix.IsClosedArea);
        }
    }

    public class ReceiverSettingsTests
    {
        [Fact]
        public void WifiSettingsWithAnotherBssidDiffer()
        {
            // The two settings differ only in the last BSSID byte; the same SSID is not enough to
            // make them equal.
            var a = new BrimetoPrecisionSDKparams { WiFiParameter = "SSID: Base1, BSSID: aa:bb:cc:dd:ee:01" };
            var b = new BrimetoPrecisionSDKparams { WiFiParameter = "SSID: Base1, BSSID: aa:bb:cc:dd:ee:02" };

            Assert.False(a.IsEqual(b));
            Assert.True(a.IsEqual(new BrimetoPrecisionSDKparams { WiFiParameter = "SSID: Base1, BSSID: aa:bb:cc:dd:ee:01" }));
        }
    }
}
