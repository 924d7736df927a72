using Brimeto.Solvarix.Core.Model;

namespace Brimeto.Solvarix.Core.Driver
{
    /// <summary>
    /// Complete record containing caster, stream and login/password
    /// </summary>
    public class NTRIPfullRecord
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NTRIPfullRecord" /> class.
        /// </summary>
        public NTRIPfullRecord()
        {
            // All three parts are created empty so that a new record never holds null references.
            this.caster = new SourceTable.NTRIPCaster();
            this.stream = new SourceTable.NTRIPDataStream();
            this.idpassword = new IDpassword();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NTRIPfullRecord" /> class.
        /// </summary>
        /// <param name="clone">The object to clone</param>
        public NTRIPfullRecord(NTRIPfullRecord clone)
        {
            // Each part is copied through its copy constructor, so edits to this record do not
            // reach the source. The exception is the caster's FallbackHost, which NTRIPCaster's
            // copy constructor shares with the source. A null part in clone throws
            // NullReferenceException.
            this.caster = new SourceTable.NTRIPCaster(clone.caster);
            this.stream = new SourceTable.NTRIPDataStream(clone.stream);
            this.idpassword = new IDpassword(clone.idpassword.ID, clone.idpassword.Password);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NTRIPfullRecord" /> class.
        /// </summary>
        /// <param name="thecaster">The caster</param>
        /// <param name="thestream">THe stream</param>
        /// <param name="theidpassword">The login information</param>
        public NTRIPfullRecord(
            SourceTable.NTRIPCaster thecaster,
            SourceTable.NTRIPDataStream thestream,
            IDpassword theidpassword)
        {
            // The arguments are copied, not stored, so the caller's caster, stream and login can
            // change afterwards without affecting this record. All three must be non-null.
            this.caster = new SourceTable.NTRIPCaster(thecaster);
            this.stream = new SourceTable.NTRIPDataStream(thestream);
            this.idpassword = new IDpassword(theidpassword.ID, theidpassword.Password);
        }

        /// <summary>
        /// The caster
        /// </summary>
        public SourceTable.NTRIPCaster caster;

        /// <summary>
        /// The data stream
        /// </summary>
        public SourceTable.NTRIPDataStream stream;

        /// <summary>
        /// The login name and password pair
        /// </summary>
        public IDpassword idpassword;
    }
}
