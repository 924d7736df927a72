/*
 * Holds the header of a recording file (a format version byte, a file name, a start time, a
 * last-write time and a file size) and moves it through surveywriter and surveyreader. Write and
 * Read use the same field order, so a header from Write is taken back field by field by Read. The
 * string constructor opens the named recording and fills the fields through Read, leaving
 * recordversion at 0 when the file can't be opened. The copy constructor duplicates another
 * instance, with its times cut to whole seconds.
 */
using System;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class recordinginfo
    {
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diagnostics;

        /// <summary>
        /// The version this code writes and treats as current; Read stops on any smaller stored
        /// value, and the library keeps only headers equal to it.
        /// </summary>
        public static byte RECORDVERSION
        {
            get
            {
                return 9;
            }
        }

        public recordinginfo() : this(DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>()) { }

        /// <summary>
        /// Field initializers run before every constructor body, so a new instance starts at the
        /// current version, with an empty name and both times set to now.
        /// </summary>
        private byte m_recordversion = RECORDVERSION;
        private string m_filename = "";
        private DateTime m_startDT = DateTime.Now;
        private DateTime m_lastwriteDT = DateTime.Now;
        private ulong m_survey_filesize;

        public recordinginfo(Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics)
        {
            this._diagnostics = diagnostics;
        }

        public recordinginfo(recordinginfo copyfrom)
        {
            // The diagnostics service is fetched again from DependencyManager rather than taken
            // from copyfrom.
            this._diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            m_recordversion = copyfrom.recordversion;
            m_filename = copyfrom.filename;
            // Rebuilding from the date parts drops fractions of a second and the Kind, so
            // 10:15:30.750 becomes 10:15:30 with Kind Unspecified; the last-write time below is
            // treated the same way.
            m_startDT = new DateTime(copyfrom.startDT.Year, copyfrom.startDT.Month, copyfrom.startDT.Day, copyfrom.startDT.Hour, copyfrom.startDT.Minute, copyfrom.startDT.Second);
            m_survey_filesize = copyfrom.m_survey_filesize;
            m_lastwriteDT = new DateTime(copyfrom.m_lastwriteDT.Year, copyfrom.m_lastwriteDT.Month, copyfrom.m_lastwriteDT.Day, copyfrom.m_lastwriteDT.Hour, copyfrom.m_lastwriteDT.Minute, copyfrom.m_lastwriteDT.Second);
        }

        public recordinginfo(string recordingname) : this()
        {
            this.Clear();
            // Reset to 0 before opening, so a file that can't be opened, or a reader that throws
            // on construction, leaves a version no caller takes as current.
            this.m_recordversion = 0;
            try
            {
                surveyreader reader = new surveyreader(recordingname);
                if (reader.open())
                {
                    this.Read(reader);
                    reader.close();
                }
            }
            catch (Exception exception)
            {
                // Errors go to diagnostics and are not rethrown, so construction always completes.
                this._diagnostics.CommonDiagnostics(exception, "");
            }
        }

        public void Clear()
        {
            this.m_filename = "";
            this.m_startDT = DateTime.Now;
            this.m_survey_filesize = 0L;
            this.m_lastwriteDT = DateTime.Now;
        }

        public byte recordversion
        {
            get
            {
                return this.m_recordversion;
            }
            set
            {
                this.m_recordversion = value;
            }
        }

        public string filename
        {
            get
            {
                return this.m_filename;
            }
            set
            {
                this.m_filename = value;
            }
        }

        public System.DateTime startDT
        {
            get
            {
                return this.m_startDT;
            }
            set
            {
                this.m_startDT = value;
            }
        }

        public ulong survey_filesize
        {
            get
            {
                return this.m_survey_filesize;
            }
            set
            {
                this.m_survey_filesize = value;
            }
        }

        public System.DateTime survey_lastwriteDT
        {
            get
            {
                return this.m_lastwriteDT;
            }
            set
            {
                this.m_lastwriteDT = value;
            }
        }

        /// <summary>
        /// Writes the header in the order Read takes it back, under the current record version.
        /// </summary>
        public void Write(surveywriter sw)
        {
            sw.Write(RECORDVERSION);
            // A null name is written as an empty string, so the writer always gets a string.
            sw.Write(this.m_filename ?? string.Empty);
            sw.Write(this.m_startDT);
            sw.Write(this.m_lastwriteDT);
            sw.Write(this.m_survey_filesize);
        }

        public bool Read(surveyreader sr)
        {
            try
            {
                this.Clear();
                this.m_recordversion = 0;
                this.m_recordversion = sr.ReadByte();
                // Older headers stop here with the other fields cleared, so a stored 7 returns
                // false, while 9 or any larger value goes on to read the remaining fields.
                if (this.m_recordversion < RECORDVERSION)
                {
                    return false;
                }
                this.m_filename = sr.ReadString();
                this.m_startDT = sr.ReadDateTime();
                this.m_lastwriteDT = sr.ReadDateTime();
                this.m_survey_filesize = sr.ReadUInt64();
                return true;
            }
            catch
            {
                // Any read failure returns false instead of throwing, and fields read before the
                // failure keep their values.
                return false;
            }
        }
    }
}
