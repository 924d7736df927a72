/*
 * Holds one satellite position reading as a mutable record: coordinates, dilution and RMS figures,
 * base and session links, antenna and sensor offsets, and tilt data. Clone builds a new record
 * from this one, and CopyFrom overwrites an existing record in place. Both give each record its
 * own track, tiltSensor and tilt objects and copy only their contents. clearfornextreading wipes
 * the values of the last fix but keeps setup values such as preset, datum, projection and antenna
 * heights, and it leaves track alone.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums;

/// <summary>
/// Each stored field carries a slot number from 01 to 57, and Clone and CopyFrom mark their
/// assignments with the same numbers. A field added to the slot list must also be added to both
/// methods, or a clone keeps its default value and CopyFrom keeps the target's old value.
/// </summary>
public class gpsrec
{
    // 01. string
    public string preset = "";

    // 02. string
    public string datum = "";

    // 03. coord
    public coord newc = new(0, 0, 0);

    // 04. earthcoord
    public earthcoord newobs = new(0, 0, 0);

    // 05. earthcoord
    public earthcoord wgs84 = new(0, 0, 0);

    // 06. coord
    public coord resid = new(0, 0, 0);

    // 07. covar
    public covar covar = new(0, 0, 0);

    // 08. coord
    public coord basecoord = new(0, 0, 0);

    // 09. integer(Brimeto.Solvarix.Core.Model.Utils.grafenums.ProjectionProcessor)
    public Brimeto.Solvarix.Storage.Core.Types.ProjectionProcessor projproc;

    // 10. integer32
    public Brimeto.Solvarix.Storage.Core.Types.ProjectionType projection;

    // 11. integer32
    public int fixtype = 3;

    // 12. boolean
    public bool validcoord;

    // 13. double
    public double UTCtime;

    // 14. integer
    public Brimeto.Solvarix.Storage.Core.Types.GpsQuality quality;

    // 15. integer32
    public int svsused;

    // 16. double
    public double geoidsep;

    // 17. integer32
    public int diffage;

    // 18. integer32
    public int baseid;

    // 19. trackrec
    public trackrec track = new();

    // 20. integer32
    public int rmstype;

    // 21. integer32
    public int svsglosused;

    // 22. integer32
    public int obcount;

    // 23. integer32
    public int basenodeindex;

    // 24. integer32
    public int collectionmode;

    // 25. double
    public double antht;

    // 26. double
    public double baseht;

    // 27. double
    public double antvoff;

    // 28. boolean
    public bool ageok;

    // 29. boolean
    public bool pointageok;

    // 30. double
    public double hdop;

    // 31. double
    public double vdop;

    // 32. double
    public double pdop;

    // 33. double
    public double gdop;

    // 34. double
    public double rdop;

    // 35. double
    public double sdlat;

    // 36. double
    public double sdlon;

    // 37. double
    public double sdalt;

    // 38. double
    public double sdtot;

    // 39. double
    public double hrms;

    // 40. double
    public double rms1D;

    // 41. double
    public double rms2D;

    // 42. double
    public double rms3D;

    // 43. boolean
    public bool withinlimits;

    // 44. integer32
    public int sessionindex = -1;

    // 45. boolean
    public bool ENLvalid;

    // 46. boolean
    public bool sensor_use;

    // 47. boolean
    public bool sensor_addoffset = true;

    // 48. double
    public double sensor_offset;

    // 49. boolean
    public bool sensor_useref;

    // 50. double
    public double sensor_reflevel;

    // 51. tiltsensorrec
    public TiltSensor tiltSensor = new();

    // 52. tiltrec
    public tiltrec tilt = new();

    // 53. integer32
    public Brimeto.Solvarix.Storage.Core.Types.GpsCorrectionMode CorrectionMode;

    // 54. double
    public double ant_LRoffset;

    // 55. integer32
    public int previousNode = -1;

    // 56. integer32
    public int nextNode = -1;

    // 57. integer32
    public int obsextra_index = -1;

    // Antenna configuration and RMS of the reading, copied by the receiver driver between its
    // current and previous record; not stored, so they have no slot number.
    public int antconfig;
    /// <summary>
    /// Neither Clone nor CopyFrom copies antconfig or rms, so a clone starts with both at 0 and
    /// CopyFrom keeps the target's values; clearfornextreading does not touch them either.
    /// </summary>
    public double rms;

    /// <summary>
    /// Returns a new record carrying every numbered slot of this one. Value fields and enums are
    /// copied directly. track, tiltSensor and tilt get fresh instances, so a later change to the
    /// clone's track or tilt leaves this record's unchanged. The other object-typed slots are
    /// assigned as they stand.
    /// </summary>
    public gpsrec Clone()
    {
        // Fields are set in slot order. track gets an empty trackrec here and is filled only after
        // the initializer finishes, because its contents are copied through its own CopyFrom
        // rather than by sharing this record's instance.
        var newRecord = new gpsrec
        {
            // 01
            preset = preset,
            // 02
            datum = datum,
            // 03
            newc = newc,
            // 04
            newobs = newobs,
            // 05
            wgs84 = wgs84,
            // 06
            resid = resid,
            // 07
            covar = covar,
            // 08
            basecoord = basecoord,
            // 09
            projproc = projproc,
            // 10
            projection = projection,
            // 11
            fixtype = fixtype,
            // 12
            validcoord = validcoord,
            // 13
            UTCtime = UTCtime,
            // 14
            quality = quality,
            // 15
            svsused = svsused,
            // 16
            geoidsep = geoidsep,
            // 17
            diffage = diffage,
            // 18
            baseid = baseid,
            // 19
            track = new trackrec(),
            // 20
            rmstype = rmstype,
            // 21
            svsglosused = svsglosused,
            // 22
            obcount = obcount,
            // 23
            basenodeindex = basenodeindex,
            // 24
            collectionmode = collectionmode,
            // 25
            antht = antht,
            // 26
            baseht = baseht,
            // 27
            antvoff = antvoff,
            // 28
            ageok = ageok,
            // 29
            pointageok = pointageok,
            // 30
            hdop = hdop,
            // 31
            vdop = vdop,
            // 32
            pdop = pdop,
            // 33
            gdop = gdop,
            // 34
            rdop = rdop,
            // 35
            sdlat = sdlat,
            // 36
            sdlon = sdlon,
            // 37
            sdalt = sdalt,
            // 38
            sdtot = sdtot,
            // 39
            hrms = hrms,
            // 40
            rms1D = rms1D,
            // 41
            rms2D = rms2D,
            // 42
            rms3D = rms3D,
            // 43
            withinlimits = withinlimits,
            // 44
            sessionindex = sessionindex,
            // 45
            ENLvalid = ENLvalid,
            // 46
            sensor_use = sensor_use,
            // 47
            sensor_addoffset = sensor_addoffset,
            // 48
            sensor_offset = sensor_offset,
            // 49
            sensor_useref = sensor_useref,
            // 50
            sensor_reflevel = sensor_reflevel,
            // 51
            tiltSensor = tiltSensor.Clone(),
            // 52
            tilt = tilt.Clone(),
            // 53
            CorrectionMode = CorrectionMode,
            // 54
            ant_LRoffset = ant_LRoffset,
            // 55
            previousNode = previousNode,
            // 56
            nextNode = nextNode,
            // 57
            obsextra_index = obsextra_index,
        };
        // 19
        newRecord.track.CopyFrom(track);

        return newRecord;
    }

    /// <summary>
    /// Overwrites this record's numbered slots from original. A null original throws
    /// NullReferenceException on the first read, and a null track, tiltSensor or tilt on either
    /// side fails the same way. Unlike Clone, this keeps this record's own track, tiltSensor and
    /// tilt objects and copies contents into them, so any code already holding those objects sees
    /// the new values.
    /// </summary>
    public void CopyFrom(gpsrec original)
    {
        // 01
        preset = original.preset;
        // 02
        datum = original.datum;
        // 03
        newc = original.newc;
        // 04
        newobs = original.newobs;
        // 05
        wgs84 = original.wgs84;
        // 06
        resid = original.resid;
        // 07
        covar = original.covar;
        // 08
        basecoord = original.basecoord;
        // 09
        projproc = original.projproc;
        // 10
        projection = original.projection;
        // 11
        fixtype = original.fixtype;
        // 12
        validcoord = original.validcoord;
        // 13
        UTCtime = original.UTCtime;
        // 14
        quality = original.quality;
        // 15
        svsused = original.svsused;
        // 16
        geoidsep = original.geoidsep;
        // 17
        diffage = original.diffage;
        // 18
        baseid = original.baseid;
        // 19
        track.CopyFrom(original.track);
        // 20
        rmstype = original.rmstype;
        // 21
        svsglosused = original.svsglosused;
        // 22
        obcount = original.obcount;
        // 23
        basenodeindex = original.basenodeindex;
        // 08
        basecoord = original.basecoord;
        // 24
        collectionmode = original.collectionmode;
        // 25
        antht = original.antht;
        // 26
        baseht = original.baseht;
        // 27
        antvoff = original.antvoff;
        // 28
        ageok = original.ageok;
        // 29
        pointageok = original.pointageok;
        // 30
        hdop = original.hdop;
        // 31
        vdop = original.vdop;
        // 32
        pdop = original.pdop;
        // 33
        gdop = original.gdop;
        // 34
        rdop = original.rdop;
        // 35
        sdlat = original.sdlat;
        // 36
        sdlon = original.sdlon;
        // 37
        sdalt = original.sdalt;
        // 38
        sdtot = original.sdtot;
        // 39
        hrms = original.hrms;
        // 40
        rms1D = original.rms1D;
        // 41
        rms2D = original.rms2D;
        // 42
        rms3D = original.rms3D;
        // 43
        withinlimits = original.withinlimits;
        // 44
        sessionindex = original.sessionindex;
        // 45
        ENLvalid = original.ENLvalid;
        // 46
        sensor_use = original.sensor_use;
        // 47
        sensor_addoffset = original.sensor_addoffset;
        // 48
        sensor_offset = original.sensor_offset;
        // 49
        sensor_useref = original.sensor_useref;
        // 50
        sensor_reflevel = original.sensor_reflevel;
        // 51
        tiltSensor.CopyFrom(original.tiltSensor);
        // 52
        tilt.CopyFrom(original.tilt);
        // 53
        CorrectionMode = original.CorrectionMode;
        // 54
        ant_LRoffset = original.ant_LRoffset;
        // 55
        previousNode = original.previousNode;
        // 56
        nextNode = original.nextNode;
        // 57
        obsextra_index = original.obsextra_index;
    }

    /// <summary>
    /// Prepares the record for the next fix by zeroing the values a reading fills in. Left as they
    /// are: preset, datum, projproc, projection, fixtype, baseid, collectionmode, antht, baseht,
    /// antvoff, ageok, pointageok, withinlimits, sessionindex and track, so the setup carries from
    /// one reading to the next.
    /// </summary>
    public void clearfornextreading(bool cleardops)
    {
        validcoord = false;
        geoidsep = 0;
        // The coordinate, covariance and residual objects are cleared by their own reset() calls
        // rather than replaced, so each record keeps the same objects for its whole life.
        basecoord.reset();
        ENLvalid = false;
        basenodeindex = 0;
        svsused = 0;
        newc.reset();
        this.covar.reset();
        wgs84.reset();
        UTCtime = 0;
        // Sets the GpsQuality enum to its underlying value 0, whichever member that is, rather
        // than to a named member.
        quality = 0;

        resid.reset();
        newobs.reset();
        obcount = 0;
        svsglosused = 0;
        rmstype = 0;
        diffage = 0;
        // With cleardops false, hdop, vdop and pdop keep the previous reading's values, while gdop
        // and rdop below are cleared in both cases. For example, hdop 1.2 with cleardops false
        // stays 1.2, but gdop always becomes 0.
        if (cleardops == true)
        {
            hdop = 0;
            vdop = 0;
            pdop = 0;
        }

        gdop = 0;
        // previousNode and nextNode return to -1, the same value a newly built record starts with;
        // obsextra_index below is treated the same way.
        previousNode = -1;
        rms2D = 0;
        ant_LRoffset = 0;
        rms1D = 0;
        hrms = 0;
        sdlon = 0;
        // Like quality, the correction mode is set to the enum's underlying value 0, not chosen by
        // member name.
        CorrectionMode = 0;
        sdtot = 0;
        nextNode = -1;
        // tilt and tiltSensor are cleared through their own Reset methods on the existing objects,
        // matching the way CopyFrom reuses them instead of replacing them.
        tilt.Reset();
        rdop = 0;
        sdlat = 0;
        rms3D = 0;
        // After this line sensor_addoffset is false, while a newly built record starts with it
        // true, so a cleared record and a fresh one differ in this flag until a reading sets it.
        sensor_addoffset = false;
        tiltSensor.Reset();
        sensor_reflevel = 0;
        rdop = 0;
        sdalt = 0;
        sensor_offset = 0;
        // Together with sensor_use below, these lines leave the sensor turned off, with no
        // reference level and a zero offset, until the next reading sets them.
        sensor_useref = false;
        obsextra_index = -1;
        sensor_use = false;
        sensor_offset = 0;
    }
}
