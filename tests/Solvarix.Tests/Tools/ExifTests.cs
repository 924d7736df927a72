/*
 * Checks the EXIF conversion in both directions. An earthcoord set in radians is turned into EXIF
 * rational strings with reference letters. The constructor that takes those strings turns them
 * back into degrees and altitude, and the image direction is round-tripped the same way.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Exif;
using Xunit;
using SolvarixUnits = Brimeto.Solvarix.Core.Tools.SolvarixUnits;

namespace Solvarix.Tests.Tools
{
    public class ExifTests
    {
        // E7: the photo point's position goes into the GPS tags as EXIF rationals with reference
        // letters, and reading the tags back gives the position again.
        [Fact]
        public void GpsTagsWrittenAndReadBack()
        {
            var position = new earthcoord();
            // setto takes radians. 52.5° is 52° 30′ 0″, which gives "52/1,30/1,0/100"; 4.25° is 4°
            // 15′; an altitude of 12.34 becomes 1234/100.
            position.setto(SolvarixUnits.DegreesToRadians(52.5), SolvarixUnits.DegreesToRadians(4.25), 12.34);
            var written = new ExifCoordinate(position);

            Assert.Equal("52/1,30/1,0/100", written.Latitude);
            Assert.Equal("N", written.LatitudeRef);
            Assert.Equal("4/1,15/1,0/100", written.Longitude);
            Assert.Equal("E", written.LongitudeRef);
            Assert.Equal("1234/100", written.Altitude);
            Assert.Equal("0", written.AltitudeRef);

            var read = new ExifCoordinate(written.Latitude, written.LatitudeRef, written.Longitude, written.LongitudeRef,
                written.Altitude, written.AltitudeRef);

            // Compared to 6 decimal places, which allows for rounding in the rational form.
            Assert.Equal(52.5, read.LatitudeDegree, 6);
            Assert.Equal(4.25, read.LongitudeDegree, 6);
            Assert.Equal(12.34, read.EarthCoord.alt, 6);
        }

        // South, west and below sea level are carried by the reference tags.
        [Fact]
        public void ReferenceTagsCarryTheSigns()
        {
            var position = new earthcoord();
            // Negative inputs should produce S, W and AltitudeRef "1" (below sea level in EXIF).
            // Reading back must restore the signs from those letters alone.
            position.setto(SolvarixUnits.DegreesToRadians(-33.5), SolvarixUnits.DegreesToRadians(-70.75), -4.5);
            var written = new ExifCoordinate(position);

            Assert.Equal("S", written.LatitudeRef);
            Assert.Equal("W", written.LongitudeRef);
            Assert.Equal("1", written.AltitudeRef);

            var read = new ExifCoordinate(written.Latitude, written.LatitudeRef, written.Longitude, written.LongitudeRef,
                written.Altitude, written.AltitudeRef);

            Assert.Equal(-33.5, read.LatitudeDegree, 6);
            Assert.Equal(-70.75, read.LongitudeDegree, 6);
            Assert.Equal(-4.5, read.EarthCoord.alt, 6);
        }

        // The camera direction goes into GPSImgDirection (true north) and reads back.
        [Fact]
        public void ImageDirectionWrittenAndReadBack()
        {
            // 123.45 degrees is kept to hundredths as 12345/100, with reference T for true north.
            var written = new ExifImageDirection(123.45);

            Assert.Equal("12345/100", written.ImageDirection);
            Assert.Equal("T", written.ImageDirectionRef);
            Assert.Equal("12345/100", new ExifImageDirection(written.ImageDirection, written.ImageDirectionRef).ImageDirection);
        }
    }
}
