/*
 * Records that a table was added, keeping the table and an index in the base record; it builds a
 * readable description from the table when it can and does nothing on replay.
 */
namespace Brimeto.Solvarix.Core.Base.Storage
{
	using Brimeto.Solvarix.Core.Model;
	using Brimeto.Solvarix.Core.Model.Interfaces;
	using System;
	using Brimeto.Solvarix.Tools;
	using System.Data;

    public class recorder_add_gistable : recorderitem
    {
        public recorder_add_gistable(object theData, Int32 indexVal)
            : base(recorderitemtype.gistable_add, theData, indexVal)
        {
            this.description = "Add table:" + this.indexval;

        }

        public override string Description
        {
            get
            {
                // If thedata is not a DataTable the cast throws, and if it is null TableName
                // throws; either way the catch falls back to the base description.
                try
                {
                    DataTable table = (DataTable)this.thedata;
                    return "Add table: " + table.TableName + " [" + this.indexval + "]";
                }
                catch
                { }
                return base.Description;
            }
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag)
                this.tempdiag("**recorder_add_gistable UNHANDLED");
            return false;
        }
    }
}
