/*
 * Holds one NTRIP stream entry as public fields, either left at their defaults or parsed from a
 * list of string fields in fixed positions. Parse errors are reported to the diagnostics service,
 * which each constructor obtains from the dependency manager. copyfrom overwrites every data field
 * from another record.
 */
using System;
using System.Collections.Generic;
using DI = Brimeto.Solvarix.DependencyInjection.DependencyManager;

namespace Brimeto.Solvarix.Core.Driver
{
    public class NTRIPstreamRecord
    {
        public string Mountpoint = "";
        public string City = "";
        public string DataFormat = "";
        public string FormatDetails = "";
        public string NavSystem = "";
        public string Caster = "";
        public string Country = "";
        public string LatNorth = "";
        public string LonEast = "";
        public string Generator = "";
        public string Algorithm = "";
        /// <summary>
        /// These defaults stay in place when the list is too short or parsing stops before the
        /// authentication and fee fields.
        /// </summary>
        public char Authentication = 'N';
        public bool Fee = true;

        public int PhaseInfo = 0;
        public bool UseGGA = false;
        public bool NetworkSolution = false;
        public int bitrate = 0;
        readonly global::Brimeto.Solvarix.IDiagnostics.IDiagnostics _diagnostics;

        public NTRIPstreamRecord()
        {
            _diagnostics = DI.Get<global::Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
        }

        public NTRIPstreamRecord(ref List<string> list)
        {
            _diagnostics = DI.Get<global::Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            int entriesOK = 0;

            // At least 17 entries are needed, indices 0 to 16; a null or shorter list leaves every
            // field at its default and reports nothing.
            if (list != null && list.Count > 16)
            {
                // A failure here, such as a non-numeric PhaseInfo, stops the remaining
                // assignments, so fields set before it keep their parsed values.
                try
                {
                    Mountpoint = list[0];
                    City = list[1];
                    DataFormat = list[2];
                    FormatDetails = list[3];
                    PhaseInfo = int.Parse(list[4]);
                    NavSystem = list[5];
                    Caster = list[6];
                    Country = list[7];
                    LatNorth = list[8];
                    LonEast = list[9];

                    try
                    {
                        // Only the value 1 gives true, so "0" or "2" give false; a non-numeric
                        // value is reported, set to false, and parsing continues with the next
                        // field.
                        UseGGA = 1 == int.Parse(list[10]);
                        entriesOK++;
                    }
                    catch (Exception ex)
                    {
                        _diagnostics.GNSSDiagnostics(ex, "");
                        UseGGA = false;
                    }
                    try
                    {
                        NetworkSolution = 1 == int.Parse(list[11]);
                        entriesOK++;
                    }
                    catch (Exception ex)
                    {
                        _diagnostics.GNSSDiagnostics(ex, "");
                        NetworkSolution = false;
                    }

                    Generator = list[12];
                    Algorithm = list[13];

                    var cStr = list[14];
                    // Only the first character is kept; an empty string throws to the outer catch,
                    // which skips Fee and bitrate.
                    Authentication = cStr[0];

                    var feeStr = list[15];
                    // True if "Y" appears anywhere in the field, so "Y" or "YES" give true and "N"
                    // gives false.
                    Fee = -1 != feeStr.IndexOf("Y");

                    try
                    {
                        bitrate = int.Parse(list[16]);
                        entriesOK++;
                    }
                    catch (Exception ex)
                    {  // bitrate not defined
                        _diagnostics.GNSSDiagnostics(ex, "");
                        bitrate = 0;
                    }
                }
                catch (Exception ex)
                {
                    _diagnostics.GNSSDiagnostics(ex, "");
                }
            }
        }

        /// <summary>
        /// Copies every data field but not the diagnostics reference; a null argument throws.
        /// </summary>
        public void copyfrom(NTRIPstreamRecord ntsr)
        {
            Mountpoint = ntsr.Mountpoint;
            City = ntsr.City;
            DataFormat = ntsr.DataFormat;
            FormatDetails = ntsr.FormatDetails;
            NavSystem = ntsr.NavSystem;
            Caster = ntsr.Caster;
            Country = ntsr.Country;
            LatNorth = ntsr.LatNorth;
            LonEast = ntsr.LonEast;
            Generator = ntsr.Generator;
            Algorithm = ntsr.Algorithm;
            Authentication = ntsr.Authentication;
            Fee = ntsr.Fee;
            PhaseInfo = ntsr.PhaseInfo;
            UseGGA = ntsr.UseGGA;
            NetworkSolution = ntsr.NetworkSolution;
            bitrate = ntsr.bitrate;
        }
    }
}
