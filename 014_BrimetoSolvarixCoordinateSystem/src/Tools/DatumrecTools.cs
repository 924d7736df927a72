using System;
using System.Globalization;
using System.IO;
using Brimeto.CsdManagementWrapper;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Tools
{
    /// <summary>
    /// Copying datum records, reading a datum from the datum file of the old Solvarix projection,
    /// taking geocentric calibration parameters into a datum, and looking up the reference frame a
    /// datum name stands for in the coordinate system database.
    /// </summary>
    public static class DatumrecTools
    {
        public static bool copyfrom(datumrec target, datumrec source)
        {
            if (target == null)
                return false;
            return target.copyfrom(source);
        }

        public static bool copyto(datumrec source, ref datumrec target)
        {
            if (target == null)
                target = new datumrec();
            return target.copyfrom(source);
        }

        /// <summary>
        /// Reads the datum called datumname from the datum file: one datum a line, comma separated
        /// "name, semi-major axis, inverse flattening, dx, dy, dz (m), rotations x, y, z (arc
        /// seconds), scale (ppm)". The datum is written into dtm and reference. False when the file
        /// or the datum is not there or the line does not read.
        /// </summary>
        public static bool GetDatumFromFile(datumrec dtm, ref datumrec reference, string datumfile, string datumname)
        {
            if (dtm == null || string.IsNullOrEmpty(datumfile) || string.IsNullOrEmpty(datumname) || !File.Exists(datumfile))
                return false;
            foreach (string line in File.ReadAllLines(datumfile))
            {
                string[] fields = line.Split(',');
                if (fields.Length < 10 || !fields[0].Trim().Equals(datumname.Trim(), StringComparison.OrdinalIgnoreCase))
                    continue;
                double[] values = new double[9];
                for (int i = 0; i < 9; i++)
                {
                    if (!double.TryParse(fields[i + 1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                        return false;
                }
                dtm.zero();
                double a = values[0];
                double f = values[1] != 0.0 ? 1.0 / values[1] : 0.0;
                dtm.a_axis = a;
                dtm.a = a;
                dtm.f = f;
                dtm.b = (1.0 - f) * a;
                dtm.e_squared = f * (2.0 - f);
                dtm.e = Math.Sqrt(dtm.e_squared);
                dtm.dx = values[2];
                dtm.dy = values[3];
                dtm.dz = values[4];
                double secondsToRadians = Math.PI / 180.0 / 3600.0;
                dtm.alpha = values[5] * secondsToRadians;
                dtm.beta = values[6] * secondsToRadians;
                dtm.gamma = values[7] * secondsToRadians;
                dtm.M = 1.0 + values[8] * 1e-6;
                dtm.Is7pt = dtm.alpha != 0.0 || dtm.beta != 0.0 || dtm.gamma != 0.0 || values[8] != 0.0;
                dtm.datumname = fields[0].Trim();
                dtm.datumNameLong = dtm.datumname;
                dtm.IsValid = true;
                if (reference == null)
                    reference = new datumrec();
                reference.copyfrom(dtm);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the parameters of a geocentric calibration: dx, dy, dz, the rotations about x, y
        /// and z and the scale factor, in that order.
        /// </summary>
        public static void OverWriteTransformParameters(this datumrec dtm, double[] pars)
        {
            if (dtm == null || pars == null || pars.Length < 7)
                return;
            dtm.dx = pars[0];
            dtm.dy = pars[1];
            dtm.dz = pars[2];
            dtm.alpha = pars[3];
            dtm.beta = pars[4];
            dtm.gamma = pars[5];
            dtm.M = pars[6];
            dtm.Is7pt = true;
        }

        /// <summary>
        /// The reference frame of the coordinate system database whose name is datumname: its
        /// name, id and epoch. The EPSG and ISO ids stay 0 unless the name is given as
        /// "EPSG:number" or "ISO:number", which are then looked up the same way. Everything stays 0
        /// when no frame matches.
        /// </summary>
        public static void GetReferenceFrameData(string datumname, ref string name, ref int frameId, ref int epsgId, ref int isoId, ref double epoch)
        {
            frameId = 0;
            epsgId = 0;
            isoId = 0;
            epoch = 0.0;
            if (string.IsNullOrWhiteSpace(datumname))
                return;
            string trimmedName = datumname.Trim();
            CSMStringContainer frameName = new CSMStringContainer();
            CSMStringContainer description = new CSMStringContainer();
            CSMStringContainer info = new CSMStringContainer();
            if (trimmedName.StartsWith("EPSG:", StringComparison.OrdinalIgnoreCase) && uint.TryParse(trimmedName.Substring(5), out uint epsg))
            {
                if (CsdManagement.csmGetReferenceFrameNameByEPSGID(epsg, frameName, description, out epoch, info) == csmErrorCode.Success)
                {
                    name = frameName.stringValue;
                    epsgId = (int)epsg;
                }
                return;
            }
            if (trimmedName.StartsWith("ISO:", StringComparison.OrdinalIgnoreCase) && uint.TryParse(trimmedName.Substring(4), out uint iso))
            {
                if (CsdManagement.csmGetReferenceFrameNameByISOID(iso, frameName, description, out epoch, info) == csmErrorCode.Success)
                {
                    name = frameName.stringValue;
                    isoId = (int)iso;
                }
                return;
            }
            CSMStringListContainer frames = new CSMStringListContainer();
            if (CsdManagement.csmGetListOfReferenceFrames(frames) != csmErrorCode.Success || string.IsNullOrEmpty(frames.stringList))
                return;
            int count = frames.stringList.Split(CsdManagement.STRING_SEPARATOR, StringSplitOptions.RemoveEmptyEntries).Length;
            // Frame ids run from 1; the ids are tried until the frame with the name is found.
            for (uint id = 1; id <= count; id++)
            {
                double frameEpoch;
                if (CsdManagement.csmGetReferenceFrameNameById(id, frameName, description, out frameEpoch, info) == csmErrorCode.Success &&
                    string.Equals(frameName.stringValue, trimmedName, StringComparison.OrdinalIgnoreCase))
                {
                    name = frameName.stringValue;
                    frameId = (int)id;
                    epoch = frameEpoch;
                    return;
                }
            }
        }
    }
}
