using System.Security.Cryptography;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Model;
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
            numbers.AddToRange("A10", true);

            Assert.Equal("A11", numbers.GetFirstFreeNumberAbove("A9", true));
        }

        [Fact]
        public void LetterOnlyPointNumbersCarryFromZToA()
        {
            Assert.Equal("BA", PointIDhelper.IncreasePointnumber("AZ", false));
            Assert.Equal("", PointIDhelper.IncreasePointnumber("", false));
        }
    }

    public class StringCipherTests
    {
        [Fact]
        public void PasswordComesBackOnlyWithTheSameUserName()
        {
            string stored = StringCipher.Encrypt("s3cret-Pässword", "surveyor1");

            Assert.DoesNotContain("s3cret", stored);
            Assert.Equal("s3cret-Pässword", StringCipher.Decrypt(stored, "surveyor1"));
            Assert.ThrowsAny<CryptographicException>(() => StringCipher.Decrypt(stored, "surveyor2"));
        }
    }

    public class StoredUnitTests
    {
        // The project file keeps the angle unit as a byte; every unit must read back as itself.
        [Fact]
        public void AngleUnitsSurviveTheStoredByte()
        {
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
            var c = new coord(1234.5, 6789.25, 12.125, 7);

            CoordinateModel stored = c.Parse();
            coord back = stored.Parse();

            Assert.Equal(1234.5, stored.X);
            Assert.Equal(7, stored.Type);
            Assert.True(back.IdenticalCoordAndType(c));
        }
    }
}
