/*
 * Turns the semicolon-separated lines of an NTRIP source table into model objects: stream lines
 * become NTRIPDataStream, caster lines become NTRIPCaster and network lines become NTRIPNetwork.
 * Each parser splits a line on ';' and reads its fields by fixed position, falling back to set
 * defaults when a number does not parse. A SourceTable instance holds a list of each record kind,
 * along with DNS host and port strings, a manual override flag and an error message. Setting that
 * error message to non-empty text also raises the error flag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Solvarix.Core.Driver
{
    /// <summary>
    /// SourceTable model as defined in NTRIP v2.0.
    /// </summary>
    public class SourceTable
    {
        /// <summary>
        /// NTRIP datastream infos
        /// </summary>
        public class NTRIPDataStream
        {
            /// <summary>
            /// Read from position 0 of the array given to ParseFromArray, which is the field just
            /// after the record type.
            /// </summary>
            public string MountPoint;
            public string Identifier;
            public string Format;
            /// <summary>
            /// Not read from its own field: ParseFromArray derives it from the text of Format.
            /// </summary>
            public DataFormatType DataFormat;
            public string FormatDetails;
            /// <summary>
            /// Stays 0 when the carrier field is not an integer, because int.TryParse writes 0 on
            /// failure.
            /// </summary>
            public int Carrier;
            public string NavSystem;
            public string NetWork;
            public string Country;
            /// <summary>
            /// The constructors set 0, but ParseFromArray falls back to 51.00 when the text does
            /// not parse.
            /// </summary>
            public float Latitude;
            public float Longitude;
            /// <summary>
            /// The default is 0 in the parameterless constructor, but 1 in the mount-point
            /// constructor and in the parse fallback.
            /// </summary>
            public int NMEA;
            /// <summary>
            /// Both constructors set 1, but ParseFromArray falls back to 0 when the field is not an
            /// integer.
            /// </summary>
            public int Solution;
            public string Generator;
            public string Compression;
            public AuthenticationType Authentication;
            /// <summary>
            /// Fee, BitRate and Misc come from optional trailing fields and keep their constructor
            /// defaults when a line is too short to have them.
            /// </summary>
            public bool Fee;
            public int BitRate;
            public string Misc;

            /// <summary>
            /// Initializes a new instance of the <see cref="SourceTable.NTRIPDataStream" /> class.
            /// </summary>
            public NTRIPDataStream()
            {
                // Every string starts empty rather than null, so callers can use string members
                // such as ToUpper without a null check.
                this.MountPoint = "";
                this.Identifier = "";
                this.Format = "";
                this.DataFormat = DataFormatType.Unknown;
                this.FormatDetails = "";
                this.Carrier = 0;
                this.NavSystem = "";
                this.NetWork = "";
                this.Country = "";
                this.Latitude = 0;
                this.Longitude = 0;
                this.NMEA = 0;
                this.Solution = 1;
                this.Generator = "";
                this.Compression = "";
                this.Authentication = AuthenticationType.None;
                this.Fee = false;
                this.BitRate = 0;
                this.Misc = "";
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="SourceTable.NTRIPDataStream" /> class.
            /// </summary>
            /// <param name="mname">The mount point</param>
            public NTRIPDataStream(string mname)
            {
                // Differs from the parameterless constructor only in MountPoint and in NMEA being
                // 1 instead of 0.
                this.MountPoint = mname;
                this.Identifier = "";
                this.Format = "";
                this.DataFormat = DataFormatType.Unknown;
                this.FormatDetails = "";
                this.Carrier = 0;
                this.NavSystem = "";
                this.NetWork = "";
                this.Country = "";
                this.Latitude = 0;
                this.Longitude = 0;
                this.NMEA = 1;
                this.Solution = 1;
                this.Generator = "";
                this.Compression = "";
                this.Authentication = AuthenticationType.None;
                this.Fee = false;
                this.BitRate = 0;
                this.Misc = "";
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="SourceTable.NTRIPDataStream" /> class.
            /// </summary>
            /// <param name="clone">The object to clone</param>
            public NTRIPDataStream(NTRIPDataStream clone)
            {
                // Every field is a string, number, bool or enum, so later assignments to the
                // copy's fields do not change the source object.
                this.MountPoint = clone.MountPoint;
                this.Identifier = clone.Identifier;
                this.Format = clone.Format;
                this.DataFormat = clone.DataFormat;
                this.FormatDetails = clone.FormatDetails;
                this.Carrier = clone.Carrier;
                this.NavSystem = clone.NavSystem;
                this.NetWork = clone.NetWork;
                this.Country = clone.Country;
                this.Latitude = clone.Latitude;
                this.Longitude = clone.Longitude;
                this.NMEA = clone.NMEA;
                this.Solution = clone.Solution;
                this.Generator = clone.Generator;
                this.Compression = clone.Compression;
                this.Authentication = clone.Authentication;
                this.Fee = clone.Fee;
                this.BitRate = clone.BitRate;
                this.Misc = clone.Misc;
            }

            /// <summary>
            /// Parse
            /// </summary>
            /// <param name="line">Input line</param>
            /// <returns>Return value</returns>
            public static NTRIPDataStream ParseFromString(string line)
            {
                // Trim drops surrounding whitespace and line endings before the split, and
                // RemoveAt(0) drops the record-type field. For example, "STR;MP1;Id;RTCM 3.2;..."
                // becomes ["MP1","Id","RTCM 3.2",...]. A line with no ';' leaves an empty array,
                // and ParseFromArray then throws IndexOutOfRangeException.
                var la = line.Trim().Split(';');
                var ln = la.ToList();
                ln.RemoveAt(0);
                return NTRIPDataStream.ParseFromArray(ln.ToArray());
            }

            /// <summary>
            /// Parse
            /// </summary>
            /// <param name="strData">The returned array as string</param>
            /// <returns>Return value</returns>
            public static NTRIPDataStream ParseFromArray(string[] strData)
            {
                // Starts from the parameterless defaults, so the optional fields at positions 15
                // to 17 keep those values when absent. Positions 0 to 14 are indexed without a
                // length check, so the array needs at least 15 elements.
                var dataset = new NTRIPDataStream();

                dataset.MountPoint = strData[0];
                dataset.Identifier = strData[1];
                dataset.Format = strData[2];

                // find data format/decoding
                if (dataset.Format.ToUpper().Contains("RTCM 2"))
                {
                    // The match is case-insensitive and needs the space. "rtcm 3.1" contains "RTCM
                    // 2"? No, so it falls through to RTCM_3; "RTCM3" matches neither RTCM test and
                    // ends as Unknown unless a later test hits. The first branch that matches
                    // wins.
                    dataset.DataFormat = DataFormatType.RTCM_2;
                }
                else if (dataset.Format.ToUpper().Contains("RTCM 3"))
                {
                    dataset.DataFormat = DataFormatType.RTCM_3;
                }
                else if (dataset.Format.ToUpper().Contains("RTCM SAPOS"))
                {
                    dataset.DataFormat = DataFormatType.RTCM_SAPOS;
                }
                else if (dataset.Format.ToUpper().Contains("CMR+"))
                {
                    // CMR+ and CMRX are tested before plain CMR because "CMR" is a substring of
                    // both. Tested in the other order, "CMR+" would be classified as CMR.
                    dataset.DataFormat = DataFormatType.CMRPLUS;
                }
                else if (dataset.Format.ToUpper().Contains("CMRX"))
                {
                    dataset.DataFormat = DataFormatType.CMRX;
                }
                else if (dataset.Format.ToUpper().Contains("CMR"))
                {
                    dataset.DataFormat = DataFormatType.CMR;
                }
                else if (dataset.Format.ToUpper().Contains("RTCA"))
                {
                    dataset.DataFormat = DataFormatType.RTCA;
                }
                else if (dataset.Format.ToUpper().Contains("RAW"))
                {
                    dataset.DataFormat = DataFormatType.RAW;
                }
                else
                {
                    // Covers an empty Format and any text that matches none of the tests above.
                    dataset.DataFormat = DataFormatType.Unknown;
                }

                dataset.FormatDetails = strData[3];

                // The result of TryParse is ignored, so a non-numeric carrier field leaves Carrier
                // at 0.
                int.TryParse(strData[4], out dataset.Carrier);

                dataset.NavSystem = strData[5];
                dataset.NetWork = strData[6];
                dataset.Country = strData[7];

                // float.TryParse uses the invariant culture, so a value such as "52.50" parses the
                // same on every device; a value that fails falls back to the default.
                if (!float.TryParse(strData[8], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dataset.Latitude))
                {
                    // unable to parsed the latitude set to default
                    dataset.Latitude = (float)51.00;
                }

                // Parsed like the latitude. With AllowThousands under the invariant culture, ','
                // counts as a group separator, so "10,5" reads as 105 instead of failing over to
                // 10.00.
                if (!float.TryParse(strData[9], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dataset.Longitude))
                {
                    dataset.Longitude = (float)10.00;
                }

                // An unparsable NMEA field gives 1, not the parameterless constructor's 0.
                if (!int.TryParse(strData[10], out dataset.NMEA))
                {
                    dataset.NMEA = 1;
                }

                // An unparsable solution field gives 0, while both constructors use 1.
                if (!int.TryParse(strData[11], out dataset.Solution))
                {
                    dataset.Solution = 0;
                }

                dataset.Generator = strData[12];
                dataset.Compression = strData[13];

                // types: 'N' - none; 'B' - basic; 'D' - digest
                if (strData[14] == "B")
                {
                    // The comparison is exact and case-sensitive, so "b", or "B" with spaces
                    // around it, gives None.
                    dataset.Authentication = AuthenticationType.Basic;
                }
                else if (strData[14] == "D")
                {
                    dataset.Authentication = AuthenticationType.Digest;
                }
                else
                {
                    dataset.Authentication = AuthenticationType.None;
                }

                // Fee is true only for exactly "Y"; any other text, such as "y", gives false.
                if (strData.Length > 15)
                {
                    dataset.Fee = strData[15] == "Y";
                }

                if (strData.Length > 16)
                {
                    // A field that is present but not an integer gives BitRate 0.
                    if (!int.TryParse(strData[16], out dataset.BitRate))
                    {
                        dataset.BitRate = 0;
                    }

                    // Misc is looked at only inside the BitRate check, which is enough since a
                    // 18th field implies a 17th.
                    if (strData.Length > 17)
                    {
                        dataset.Misc = strData[17];
                    }
                }

                return dataset;
            }
        }

        /// <summary>
        /// NTRIP caster infos
        /// </summary>
        public class NTRIPCaster
        {
            /// <summary>
            /// Keeps the line exactly as passed to ParseFromString, before trimming.
            /// </summary>
            public string casline;
            public CasterHost Host;
            public string Identifier;
            public string Operator;
            public bool NMEA;
            public string Country;
            public double Latitude;
            public double Longitude;
            public CasterHost FallbackHost;

            /// <summary>
            /// Initializes a new instance of the <see cref="SourceTable.NTRIPCaster" /> class.
            /// </summary>
            public NTRIPCaster()
            {
                // Both hosts start with empty address and port so that ParseFromString can fill in
                // their Address and Port members directly.
                this.casline = "";
                this.Identifier = "";
                this.Operator = "";
                this.NMEA = false;
                this.Country = "";
                this.Latitude = 0;
                this.Longitude = 0;
                this.FallbackHost = new CasterHost("", "");
                this.Host = new CasterHost("", "");
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="SourceTable.NTRIPCaster" /> class.
            /// </summary>
            /// <param name="clone">The object to clone</param>
            public NTRIPCaster(NTRIPCaster clone)
            {
                // Host is rebuilt from its Address and Port, while FallbackHost is assigned as it
                // is.
                this.casline = clone.casline;
                this.Identifier = clone.Identifier;
                this.NMEA = clone.NMEA;
                this.Operator = clone.Operator;
                this.Country = clone.Country;
                this.Latitude = clone.Latitude;
                this.Longitude = clone.Longitude;
                this.FallbackHost = clone.FallbackHost;
                this.Host = new(clone.Host.Address, clone.Host.Port);
            }

            /// <summary>
            /// Parse Caster from input string
            /// </summary>
            /// <param name="line">Input string</param>
            /// <returns>Caster</returns>
            public static NTRIPCaster ParseFromString(string line)
            {
                // Position 0 is the record type, which is skipped. Positions 1 to 8 are read
                // without a length check, so the line needs at least nine fields; otherwise
                // indexing throws.
                var theArray = line.Trim().Split(';');

                var myCaster = new NTRIPCaster();

                // Resolved through DependencyManager on every call. It is used only inside the
                // catch blocks below to report coordinates that fail to parse.
                Brimeto.Solvarix.IDiagnostics.IDiagnostics iDiag = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();

                myCaster.casline = line;

                myCaster.Host.Address = theArray[1];
                myCaster.Host.Port = theArray[2];
                myCaster.Identifier = theArray[3];
                myCaster.Operator = theArray[4];
                // True only for exactly "1"; "0", an empty field or any other text gives false.
                myCaster.NMEA = theArray[5] == "1";

                myCaster.Country = theArray[6];

                try
                {
                    // double.Parse throws on empty or malformed text. The exception is reported
                    // through iDiag and the latitude becomes 0.00, unlike the stream parser's
                    // fallback of 51.00.
                    myCaster.Latitude = double.Parse (theArray[7], CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    iDiag.GNSSDiagnostics(e, "");

                    myCaster.Latitude = 0.00;
                }

                try
                {
                    // Handled the same way as the latitude: a failure is reported and the
                    // longitude becomes 0.00, unlike the stream parser's 10.00.
                    myCaster.Longitude = double.Parse (theArray[8], CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    iDiag.GNSSDiagnostics(e, "");

                    myCaster.Longitude = 0.00;
                }
                
                
                // The fallback host address and port are optional and checked separately. A line
                // with ten fields sets the fallback address but leaves its port empty.
                if (theArray.Length > 9)
                {
                    myCaster.FallbackHost.Address = theArray[9];
                }

                if (theArray.Length > 10)
                {
                    myCaster.FallbackHost.Port = theArray[10];
                }

                return myCaster;
            }
        }

        /// <summary>
        /// NTRIP network infos
        /// </summary>
        public class NTRIPNetwork
        {
            public string Identifier;
            public string Operator;
            public AuthenticationType Authentication;
            public bool Fee;
            public Uri WebAddress;
            public Uri WebStream;
            public Uri WebRegistration;

            /// <summary>
            /// Reads a NET line of the source table: NET;identifier;operator;authentication;fee;
            /// web address;stream web address;registration address. Addresses that are missing or
            /// not absolute stay null.
            /// </summary>
            public static NTRIPNetwork ParseFromString(string line)
            {
                // Every index below is guarded by a length check, so a short line gives empty
                // strings, None, false and null addresses instead of throwing.
                var strData = line.Trim().Split(';');

                var network = new NTRIPNetwork();
                network.Identifier = strData.Length > 1 ? strData[1] : string.Empty;
                network.Operator = strData.Length > 2 ? strData[2] : string.Empty;

                // types: 'N' - none; 'B' - basic; 'D' - digest
                string authentication = strData.Length > 3 ? strData[3] : string.Empty;
                if (authentication == "B")
                {
                    network.Authentication = AuthenticationType.Basic;
                }
                else if (authentication == "D")
                {
                    network.Authentication = AuthenticationType.Digest;
                }
                else
                {
                    network.Authentication = AuthenticationType.None;
                }

                // True only when the fifth field is exactly "Y".
                network.Fee = strData.Length > 4 && strData[4] == "Y";

                Uri address;
                // Only absolute URIs are kept; text without a scheme, such as a bare host name,
                // fails TryCreate and leaves the property null. The same address variable is
                // reused for all three fields.
                if (strData.Length > 5 && Uri.TryCreate(strData[5], UriKind.Absolute, out address))
                    network.WebAddress = address;
                if (strData.Length > 6 && Uri.TryCreate(strData[6], UriKind.Absolute, out address))
                    network.WebStream = address;
                if (strData.Length > 7 && Uri.TryCreate(strData[7], UriKind.Absolute, out address))
                    network.WebRegistration = address;

                return network;
            }
        }

        /// <summary>
        /// Data type
        /// </summary>
        public enum DataFormatType
        {
            /// <summary>
            /// Unknown is 0, so a default-valued DataFormatType reads as Unknown.
            /// </summary>
            Unknown = 0,
            RTCM_2 = 1,
            RTCM_3 = 2,
            RTCM_SAPOS = 3,
            CMR = 4,
            CMRPLUS = 5,
            RAW = 6,
            RTCA = 7,
            CMRX = 8
        }

        /// <summary>
        /// Authentication type
        /// </summary>
        public enum AuthenticationType
        {
            /// <summary>
            /// None is 0, so a default-valued AuthenticationType reads as no authentication.
            /// </summary>
            None = 0,
            Basic = 1,
            Digest = 2
        }

        /// <summary>
        /// The datastreams
        /// </summary>
        public List<NTRIPDataStream> DataStreams = new List<NTRIPDataStream>();

        /// <summary>
        /// The casters
        /// </summary>
        public List<NTRIPCaster> Casters = new List<NTRIPCaster>();

        /// <summary>
        /// The networks
        /// </summary>
        public List<NTRIPNetwork> Networks = new List<NTRIPNetwork>();

        public string DnsIP;
        public string DnsPort;
        public bool ManualOverride;

        string _errstring;
        bool _haserrored;

        /// <summary>
        /// Setting a non-empty message also sets haserrored to true. Setting null or an empty
        /// string leaves haserrored unchanged, so clearing the message does not clear the flag.
        /// </summary>
        public string errstring
        {
            get => _errstring;
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    haserrored = true;
                }

                _errstring = value;
            }
        }

        /// <summary>
        /// Can be set directly, apart from errstring; this is the only way the shown code lets the
        /// flag go back to false.
        /// </summary>
        public bool haserrored
        {
            get => _haserrored;
            set => _haserrored = value;
        }
    }
}
