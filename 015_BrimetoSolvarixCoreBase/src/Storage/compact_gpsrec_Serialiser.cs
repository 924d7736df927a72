/*
 * Turns a compact GNSS point record into a flat sequence of typed values and back. One constructor
 * copies a full gpsrec through the base class, the other refills every field from a surveyreader,
 * and Write sends the same fields to a surveywriter. The field lists in the reading constructor
 * and in Write form one record layout. A field added, removed or retyped must change in both at
 * the same position, or every later field is read from the wrong place.
 */
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// The compact GNSS record of a recorded GNSS point, written to and read back from the
    /// recording. The reading constructor reads the fields in exactly the order Write writes them.
    /// </summary>
    public class compact_gpsrec_Serialiser : compact_gpsrec
    {
        /// <summary>
        /// Builds the record from a full gpsrec in memory; nothing is read from a stream here.
        /// </summary>
        public compact_gpsrec_Serialiser(gpsrec fullgpsrec) : base(fullgpsrec)
        {
        }

        public compact_gpsrec_Serialiser(surveyreader sr)
        {
            // The enum is stored as its integer value, so renumbering ProjectionProcessor changes
            // what already recorded values decode to.
            projproc = (ProjectionProcessor)sr.ReadInteger();
            BOOLHOLDER = sr.ReadByte();
            antht = sr.ReadFloat();
            antvoff = sr.ReadFloat();
            baseht = sr.ReadFloat();
            baseid = sr.ReadInteger();
            basenodeindex = sr.ReadInteger();
            collectionmode = sr.ReadByte();
            geoidsep = sr.ReadFloat();
            obcount = sr.ReadByte();
            rmstype = sr.ReadByte();
            hrms = sr.ReadFloat();
            rms1D = sr.ReadFloat();
            rms2D = sr.ReadFloat();
            rms3D = sr.ReadFloat();
            sdlat = sr.ReadFloat();
            sdlon = sr.ReadFloat();
            sdalt = sr.ReadFloat();
            sdtot = sr.ReadFloat();
            pdop = sr.ReadFloat();
            svsglosused = sr.ReadByte();
            svsused = sr.ReadByte();
            // UTCtime is the only double in the record; it must stay ReadDouble to match the
            // double that Write emits.
            UTCtime = sr.ReadDouble();
            sensor_offset = sr.ReadFloat();
            sensor_reflevel = sr.ReadFloat();
            // Coordinates use two different compact forms, so each field's ReadCompactCoord or
            // ReadCompactEarthCoord must pair with the matching write method.
            basecoord = sr.ReadCompactCoord();
            datum = sr.ReadString();
            preset = sr.ReadString();
            projection = sr.ReadByte();
            newc = sr.ReadCompactCoord();
            resid = sr.ReadCompactCoord();
            newobs = sr.ReadCompactEarthCoord();
            wgs84 = sr.ReadCompactEarthCoord();
            quality = sr.ReadByte();
            fixtype = sr.ReadByte();
        }

        public void Write(surveywriter sw)
        {
            // Cast to int to match the ReadInteger that restores projproc.
            sw.Write((int)projproc);
            sw.Write(BOOLHOLDER);
            sw.Write(antht);
            sw.Write(antvoff);
            sw.Write(baseht);
            sw.Write(baseid);
            sw.Write(basenodeindex);
            sw.Write(collectionmode);
            sw.Write(geoidsep);
            sw.Write(obcount);
            sw.Write(rmstype);
            sw.Write(hrms);
            sw.Write(rms1D);
            sw.Write(rms2D);
            sw.Write(rms3D);
            sw.Write(sdlat);
            sw.Write(sdlon);
            sw.Write(sdalt);
            sw.Write(sdtot);
            sw.Write(pdop);
            sw.Write(svsglosused);
            sw.Write(svsused);
            sw.Write(UTCtime);
            sw.Write(sensor_offset);
            sw.Write(sensor_reflevel);
            sw.WriteCompactCoord(basecoord);
            sw.Write(datum);
            sw.Write(preset);
            sw.Write(projection);
            sw.WriteCompactCoord(newc);
            sw.WriteCompactCoord(resid);
            sw.WriteCompactEarthCoord(newobs);
            sw.WriteCompactEarthCoord(wgs84);
            sw.Write(quality);
            sw.Write(fixtype);
        }
    }
}
