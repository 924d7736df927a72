/*
 * Records the start of a session as an item whose payload is a file name string. SaveItem writes
 * the base type byte and then the string, while the reading constructor reads only the string.
 * Replay leaves the store alone and returns false.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class recorder_sessionstart : recorderitem

    {
        public recorder_sessionstart(string pdnFilename) : base(recorderitemtype.sessionstart, pdnFilename, -1)
        {
            
            description = "Session start '" + (string)thedata +"'";
        }

        public recorder_sessionstart(surveyreader sr) : base(sr)
        {
            itemtype = recorderitemtype.sessionstart;

            // Only this string is read here, so the type byte that SaveItem writes before it must
            // already have been taken from the stream when this constructor runs.
            thedata = sr.ReadString();

        }

        public override void SaveItem(surveywriter sw)
        {

            base.SaveItem(sw);
            sw.Write((string)thedata);


        }

        public override string Description => "Session start";

        public override bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag)
            {
                tempdiag("**recorder_sessionstart UNHANDLED");
            }


           

            return false;
        }
    }
}
