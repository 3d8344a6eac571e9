/*
 * Holds one named geographic position with latitude, longitude, altitude and orientation, and
 * renders it as text: a bracketed-tag scenery element, two XML SceneryObject variants and an XML
 * runway Start element. Every number is written with the invariant culture, so the decimal
 * separator is a dot whatever the machine locale. The three XML methods add 360 to a negative
 * Orientation and store the result back on the object, so they change what later calls see.
 * CreateNewGeoPoint derives a new point from this one, using a bearing and a distance on a
 * spherical Earth.
 */
using System;


namespace ralvaNix
{
    public class Geopoint
    {
        public string Name { get; set; }
        /// <summary>
        /// Set to GeopointTyp.Object by the constructor; nothing in this class reads it, and points
        /// from CreateNewGeoPoint keep that default.
        /// </summary>
        public GeopointTyp Type { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public double Orientation { get; set; }

        public Geopoint()
        {
            Type = GeopointTyp.Object;
        }

        /// <summary>
        /// Writes longitude before latitude with a fixed height of 0, and flips the sign of the
        /// orientation, so Orientation 30 is written as -30; no property is changed.
        /// </summary>
        public string AeroflyFS2_Object()
        {
            string s;
            s = "            <[tmsimulator_scenery_object][element][0]" + Environment.NewLine;
            s = s + "                <[string8][type][object]>" + Environment.NewLine;
            s = s + "                <[string8][geometry][" + Name + "]>" + Environment.NewLine;
            s = s + "                <[vector3_float64][position][" + Longitude.ToString("", System.Globalization.CultureInfo.InvariantCulture.NumberFormat) + " " + Latitude.ToString("", System.Globalization.CultureInfo.InvariantCulture.NumberFormat) + " 0]>" + Environment.NewLine;
            double orientationinvert = Orientation * -1;
            s = s + "                <[float64][orientation][" + orientationinvert.ToString("", System.Globalization.CultureInfo.InvariantCulture.NumberFormat) + "]>" + Environment.NewLine;
            s = s + "               <[int32][autoheight_override][-1]>" + Environment.NewLine;
            s = s + "            >" + Environment.NewLine;
            return s;
        }

        /// <summary>
        /// Places the object at ground level (alt 0 metres above ground, pitch and bank 0) and
        /// references a fixed library object name at scale 1.0.
        /// </summary>
        public string PreparFS9_Object()
        {
            string s;
            s = "<SceneryObject" + Environment.NewLine;
            s = s + "  lat=\"" + Latitude.ToString("", System.Globalization.CultureInfo.InvariantCulture.NumberFormat) + "\"" + Environment.NewLine;
            s = s + "  lon=\"" + Longitude.ToString("", System.Globalization.CultureInfo.InvariantCulture.NumberFormat) + "\"" + Environment.NewLine;
            s = s + "  alt=\"0M\"" + Environment.NewLine;
            s = s + "  altitudeIsAgl=\"TRUE\"" + Environment.NewLine;
            s = s + "  pitch=\"0\"" + Environment.NewLine;
            s = s + "  bank=\"0\"" + Environment.NewLine;
                   
            // Only one 360 is added, so -90 becomes 270 but -450 becomes -90; the adjusted value
            // stays on the object.
            if (Orientation < 0)
			{
                Orientation = Orientation + 360;
			}			
            s = s + "  heading=\"" + Orientation.ToString("", System.Globalization.CultureInfo.InvariantCulture.NumberFormat) + "\"" + Environment.NewLine;
            s = s + "  imageComplexity=\"VERY_SPARSE\">" + Environment.NewLine;
            s = s + " <LibraryObject name=\"3761d4a39be3476a80573d94e0be643f\" scale = \"1.0\" />" + Environment.NewLine;
            s = s + "</SceneryObject>" + Environment.NewLine;
            return s;
        }

        /// <summary>
        /// Same element as PreparFS9_Object, plus NoAutogenSuppression and NoCrash children and the
        /// library name written in braced, hyphenated form.
        /// </summary>
        public string Prepar3DV4_Object()
        {
            string s;
            s = "<SceneryObject" + Environment.NewLine;
            s = s + "  lat=\"" + Latitude.ToString("", System.Globalization.CultureInfo.InvariantCulture.NumberFormat) + "\"" + Environment.NewLine;
            s = s + "  lon=\"" + Longitude.ToString("", System.Globalization.CultureInfo.InvariantCulture.NumberFormat) + "\"" + Environment.NewLine;
            s = s + "  alt=\"0M\"" + Environment.NewLine;
            s = s + "  altitudeIsAgl=\"TRUE\"" + Environment.NewLine;
            s = s + "  pitch=\"0\"" + Environment.NewLine;
            s = s + "  bank=\"0\"" + Environment.NewLine;

            if (Orientation < 0)
            {
                Orientation = Orientation + 360;
            }

            s = s + "  heading=\"" + Orientation.ToString("", System.Globalization.CultureInfo.InvariantCulture.NumberFormat) + "\"" + Environment.NewLine;
            s = s + "  imageComplexity=\"VERY_SPARSE\">" + Environment.NewLine;
            s = s + " <NoAutogenSuppression />" + Environment.NewLine;
            s = s + " <NoCrash />" + Environment.NewLine;
            s = s + " <LibraryObject name=\"{3761d4a3-9be3-476a-8057-3d94e0be643f}\" scale = \"1.0\" />" + Environment.NewLine;
            s = s + "</SceneryObject>" + Environment.NewLine;
            return s;
        }

        /// <summary>
        /// Unlike the scenery objects, this element carries the real Altitude in metres, and it
        /// adds a compass word derived from the heading.
        /// </summary>
        public string Prepar3DV4_StartPositions()
        {
            string s;
            s = "<Start" + Environment.NewLine;
            s = s + "  type=\"RUNWAY\"" + Environment.NewLine;
            s = s + "  lat=\"" + Latitude.ToString("", System.Globalization.CultureInfo.InvariantCulture.NumberFormat) + "\"" + Environment.NewLine;
            s = s + "  lon=\"" + Longitude.ToString("", System.Globalization.CultureInfo.InvariantCulture.NumberFormat) + "\"" + Environment.NewLine;
            s = s + "  alt=\"" + Altitude.ToString("", System.Globalization.CultureInfo.InvariantCulture.NumberFormat) + "M\"" + Environment.NewLine;


            if (Orientation < 0)
            {
                Orientation = Orientation + 360;
            }

            s = s + "  heading=\"" + Orientation.ToString("", System.Globalization.CultureInfo.InvariantCulture.NumberFormat) + "\"" + Environment.NewLine;

            // Adding 22.5 puts the boundaries of the eight 45-degree sectors below midway between
            // 0, 45, 90 and so on; heading 350 gives 372.5, wrapped to 12.5, which writes SOUTH,
            // and heading 90 gives 112.5, which writes EAST.
            double RwyHelp = Orientation + 22.5;
            if (RwyHelp >= 360)
            {
                RwyHelp = RwyHelp - 360;
            }
            //for western negativ orientation -> recalculate to positiv 360
            if (RwyHelp < 0)
            {
                RwyHelp = RwyHelp + 360;
            }


            if (RwyHelp >= 0 && RwyHelp < 45)
            {
                s = s + "  number=\"SOUTH\"" + Environment.NewLine;
            }
            if (RwyHelp >= 45 && RwyHelp < 90)
            {
                s = s + "  number=\"SOUTHEAST\"" + Environment.NewLine;
            }

            if (RwyHelp >= 90 && RwyHelp < 135)
            {
                s = s + "  number=\"EAST\"" + Environment.NewLine;
            }

            if (RwyHelp >= 135 && RwyHelp < 180)
            {
                s = s + "  number=\"NORTHEAST\"" + Environment.NewLine;
            }

            if (RwyHelp >= 180 && RwyHelp < 225)
            {
                s = s + "  number=\"NORTH\"" + Environment.NewLine;
            }

            if (RwyHelp >= 225 && RwyHelp < 270)
            {
                s = s + "  number=\"NORTHWEST\"" + Environment.NewLine;
            }

            if (RwyHelp >= 270 && RwyHelp < 315)
            {
                s = s + "  number=\"WEST\"" + Environment.NewLine;
            }

            if (RwyHelp >= 315 && RwyHelp < 360)
            {
                s = s + "  number=\"SOUTHWEST\"" + Environment.NewLine;
            }


            s = s + "  designator=\"NONE\"/>" + Environment.NewLine;
            return s;
        }

        /// <summary>
        /// Travels Length metres from this point along bearing Direction (degrees) on a sphere of
        /// radius 6371 km; the parameter Name hides the property and names the result, Rotate
        /// becomes its Orientation, and Altitude is copied from this point.
        /// </summary>
        public Geopoint CreateNewGeoPoint(string Name, double Direction, double Length, double Rotate)
        {
            Geopoint GP = new Geopoint();
            double Erdradius = 6371;
            double BreitengradQuelle = Latitude;
            double LaengengradQuelle = Longitude;

            //Kurs zwischen 360 Grad und 0 zurückholen
            while (Direction > 360)
            {
                Direction = Direction - 360;
            }
            while (Direction < 0)
            {
                Direction = Direction + 360;
            }

            //die Strecke von meter in km umrechnen
            Length = Length / 1000;
            //den Winkel für den Vollkreis aus der Strecke ermitteln: Seite durch Radius
            double AlphaBogen = Length / Erdradius;
            //den Mittelpunktswinkel ausgehend vom Breitengrad ermitteln
            double BetaBogen;
            //den Mittelpunktswinkel von der Länge ausgehend ermitteln
            double GammaBogen;

            // Colatitude of the start in radians, its angle from the north pole; latitude 50 gives
            // 40 degrees.
            BetaBogen = (90 - BreitengradQuelle) * Math.PI / 180.0;
            double Gamma = Direction * Math.PI / 180.0;

            //Ziel Breitengrad in Grad berechnen

            double GammaBogen1;

            // Spherical law of cosines in the triangle pole, start, target gives the target's
            // colatitude from the start colatitude, the angular distance AlphaBogen and the
            // bearing.
            GammaBogen1 = Math.Acos(Math.Cos(Gamma) * Math.Sin(BetaBogen) * Math.Sin(AlphaBogen) + Math.Cos(BetaBogen) * Math.Cos(AlphaBogen));

            // Rounding can push the Acos argument just outside -1..1, which gives NaN; 0 is used
            // instead, which puts the target at the north pole.
            if (double.IsNaN(GammaBogen1))
            {
                GammaBogen1 = 0;
            }

            double BreitengradZiel = 90.0 - (GammaBogen1 * 180 / Math.PI); // Breite im Gradmaß ausdrücken


            //Ziel Längengrad in Grad berechnen

            if (BetaBogen + GammaBogen1 == 0)
            {
                // Both angles are non-negative, so the sum is zero only when start and target both
                // lie on the north pole, and the longitude change is then zero.
                GammaBogen = 0;
            }
            else
            {
                // Law of cosines again, solved for the angle at the pole, which is the size of the
                // longitude difference, 0 to pi with no sign; from 0,0 with bearing 90 and 111195
                // m, AlphaBogen is about 0.01745 rad and the difference is 1 degree.
                GammaBogen = Math.Acos((Math.Cos(AlphaBogen) - Math.Cos(BetaBogen) * Math.Cos(GammaBogen1)) / (Math.Sin(BetaBogen) * Math.Sin(GammaBogen1)));

                // A pole at either end makes the divisor zero, which yields NaN here; no longitude
                // change is used instead.
                if (double.IsNaN(GammaBogen))
                {
                    GammaBogen = 0;
                }

            }

            // Bearings up to 180 go east, so the angle is negated and the subtraction below adds
            // it: in the worked case, 0 - (-1) gives longitude +1.
            if (Direction <= 180.0)
            {
                GammaBogen = -1 * GammaBogen;   // - = nach links (WEST): + = nach rechts (Ost)
            }

            double LaengengradZiel = LaengengradQuelle - (GammaBogen * 180 / Math.PI);


            //nun die ergebnisse auf den Geopoint schreiben

            GP.Latitude = BreitengradZiel;
            GP.Longitude = LaengengradZiel;
            GP.Orientation = Rotate;
            GP.Altitude = Altitude;
            GP.Name = Name;


            return GP;

        }

    }
}
