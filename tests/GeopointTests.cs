/*
 * Unit tests pin down what the Geopoint writers produce and how CreateNewGeoPoint moves a point.
 * One fixed point built by Point, with only the heading varying, feeds every test. Expected text
 * is built line by line with Lines, so each output must match exactly, including line breaks and
 * indentation. The movement tests compare coordinates against values from the spherical
 * destination formula, to within 1e-7 degrees.
 */
using System;
using System.Globalization;
using Xunit;

namespace ralvaNix.Tests
{
    public class GeopointTests
    {
        // Every output test writes a point with an altitude, so each object entry also checks that
        // only the start position carries it.
        static Geopoint Point(double orientation)
        {
            Geopoint p = new Geopoint();
            p.Name = "Tower";
            p.Latitude = 50;
            p.Longitude = 8.25;
            p.Altitude = 120.5;
            p.Orientation = orientation;
            return p;
        }

        static string Lines(params string[] lines)
        {
            // Each line, the last one included, ends with Environment.NewLine, so this matches
            // writers that finish every line with a newline on the current platform.
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }

        [Fact]
        public void AeroflyFS2_Object_WritesLongitudeFirstAndFlippedOrientation()
        {
            // Aerofly expects longitude before latitude in the position vector, and the heading
            // negated, so 30 becomes -30. The position height is 0 even though the point has 120.5
            // m.
            Assert.Equal(Lines(
                "            <[tmsimulator_scenery_object][element][0]",
                "                <[string8][type][object]>",
                "                <[string8][geometry][Tower]>",
                "                <[vector3_float64][position][8.25 50 0]>",
                "                <[float64][orientation][-30]>",
                "               <[int32][autoheight_override][-1]>",
                "            >"), Point(30).AeroflyFS2_Object());
        }

        [Fact]
        public void PreparFS9_Object_WritesSceneryObject()
        {
            // The FS9 entry writes the library name as bare hex, while the Prepar3D v4 entry below
            // writes the same digits in braced, hyphenated form.
            Assert.Equal(Lines(
                "<SceneryObject",
                "  lat=\"50\"",
                "  lon=\"8.25\"",
                "  alt=\"0M\"",
                "  altitudeIsAgl=\"TRUE\"",
                "  pitch=\"0\"",
                "  bank=\"0\"",
                "  heading=\"30\"",
                "  imageComplexity=\"VERY_SPARSE\">",
                " <LibraryObject name=\"3761d4a39be3476a80573d94e0be643f\" scale = \"1.0\" />",
                "</SceneryObject>"), Point(30).PreparFS9_Object());
        }

        [Fact]
        public void Prepar3DV4_Object_WritesSceneryObject()
        {
            Assert.Equal(Lines(
                "<SceneryObject",
                "  lat=\"50\"",
                "  lon=\"8.25\"",
                "  alt=\"0M\"",
                "  altitudeIsAgl=\"TRUE\"",
                "  pitch=\"0\"",
                "  bank=\"0\"",
                "  heading=\"30\"",
                "  imageComplexity=\"VERY_SPARSE\">",
                " <NoAutogenSuppression />",
                " <NoCrash />",
                " <LibraryObject name=\"{3761d4a3-9be3-476a-8057-3d94e0be643f}\" scale = \"1.0\" />",
                "</SceneryObject>"), Point(30).Prepar3DV4_Object());
        }

        [Fact]
        public void Prepar3DV4_StartPositions_WritesRunwayStartWithAltitudeAndBand()
        {
            // Only the start entry carries the altitude, written as 120.5M. A heading of 90 gives
            // the EAST band.
            Assert.Equal(Lines(
                "<Start",
                "  type=\"RUNWAY\"",
                "  lat=\"50\"",
                "  lon=\"8.25\"",
                "  alt=\"120.5M\"",
                "  heading=\"90\"",
                "  number=\"EAST\"",
                "  designator=\"NONE\"/>"), Point(90).Prepar3DV4_StartPositions());
        }

        [Fact]
        public void CreateNewGeoPoint_GoesLengthMetresAlongBearing()
        {
            Geopoint source = Point(30);

            // A bearing of 90 means due east. Length is in metres and the last argument becomes
            // the new heading.
            Geopoint target = source.CreateNewGeoPoint("Hangar", 90, 1000, 45);

            // Worked out with the spherical destination formula (atan2 form), radius 6371 km:
            // 1000 m due east of 50 N 8 E is 49.9999992 N 8.0139910 E, so from 8.25 E it is 8.2639910 E.
            Assert.Equal(49.9999992, target.Latitude, 1e-7);
            Assert.Equal(8.2639910, target.Longitude, 1e-7);
            Assert.Equal("Hangar", target.Name);
            Assert.Equal(45, target.Orientation);
            // The new point copies the source altitude, and the asserts after it show the source
            // point itself is left unmoved.
            Assert.Equal(120.5, target.Altitude);
            Assert.Equal(50, source.Latitude);
            Assert.Equal(8.25, source.Longitude);
        }

        [Fact]
        public void NegativeHeading_IsWrittenAndStoredWithin0To360()
        {
            // Each writer is run on a fresh point, because the check after writing shows the
            // point's stored Orientation changes too, from -90 to 270.
            Func<Geopoint, string>[] writers = { p => p.PreparFS9_Object(), p => p.Prepar3DV4_Object(), p => p.Prepar3DV4_StartPositions() };
            foreach (Func<Geopoint, string> write in writers)
            {
                Geopoint p = Point(-90);
                Assert.Contains("  heading=\"270\"" + Environment.NewLine, write(p));
                Assert.Equal(270, p.Orientation);
            }
        }

        [Theory]
        [InlineData(0, "SOUTH")]
        [InlineData(45, "SOUTHEAST")]
        [InlineData(90, "EAST")]
        [InlineData(135, "NORTHEAST")]
        [InlineData(180, "NORTH")]
        [InlineData(225, "NORTHWEST")]
        [InlineData(270, "WEST")]
        [InlineData(315, "SOUTHWEST")]
        [InlineData(337.5, "SOUTH")]
        [InlineData(-400, "SOUTHWEST")]
        public void StartPositions_WriteExactlyOneCompassBand(double heading, string band)
        {
            string s = Point(heading).Prepar3DV4_StartPositions();

            Assert.Contains("  number=\"" + band + "\"" + Environment.NewLine, s);
            // If the first and last positions of number= are the same, the entry holds exactly one
            // band. This catches overlapping band checks that would write two.
            Assert.Equal(s.IndexOf("number="), s.LastIndexOf("number="));
        }

        [Theory]
        [InlineData(450)]
        [InlineData(-270)]
        public void CreateNewGeoPoint_BringsBearingInto0To360(double direction)
        {
            // 450 - 360 and -270 + 360 both give 90, so both cases must land on the same spot as
            // the eastward test.
            Geopoint target = Point(0).CreateNewGeoPoint("East", direction, 1000, 0);

            Assert.Equal(49.9999992, target.Latitude, 1e-7);
            Assert.Equal(8.2639910, target.Longitude, 1e-7);
        }

        [Fact]
        public void CreateNewGeoPoint_WestwardBearingLowersLongitude()
        {
            Geopoint target = Point(0).CreateNewGeoPoint("West", 270, 1000, 0);

            Assert.Equal(49.9999992, target.Latitude, 1e-7);
            // West mirrors east about the source: 8.25 - 0.0139910 gives 8.2360090, and the
            // latitude is unchanged.
            Assert.Equal(8.2360090, target.Longitude, 1e-7);
        }

        [Fact]
        public void CreateNewGeoPoint_ZeroDistanceGivesBackSource()
        {
            // At 50 N, Acos of the longitude change gets an argument just above 1 and returns NaN,
            // which must be caught whatever NaN symbol the current culture uses.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo otherNaN = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            otherNaN.NumberFormat.NaNSymbol = "n/a";
            // The culture is swapped only around the call. It is restored before the asserts, so a
            // failing assert does not leave the custom culture in place for later tests.
            CultureInfo.CurrentCulture = otherNaN;
            Geopoint target = Point(0).CreateNewGeoPoint("Same", 90, 0, 0);
            CultureInfo.CurrentCulture = culture;

            // With zero distance, the point must come back at the source coordinates rather than
            // NaN.
            Assert.Equal(50, target.Latitude, 1e-9);
            Assert.Equal(8.25, target.Longitude, 1e-9);
        }
    }
}
