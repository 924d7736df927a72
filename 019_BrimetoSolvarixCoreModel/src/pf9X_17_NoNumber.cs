/*
 * Specialises pf8X_17 as format "210", which reports that it does not support numbers and shows
 * each point number inside square brackets rather than as a plain value. The constructor writes to
 * the shared ApplicationManager, so creating an instance changes pointnumberactive for the whole
 * application.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model
{
    public class pf9X_17_NoNumber : pf8X_17
    {
        public pf9X_17_NoNumber()
        {
            // to allow a switch menu option "AutoNames", we must have point number active, but suppress printing..
            // this ensures the numbering continues, we never lose the option to use names maybe in the future.
            Model.Instance.ApplicationManager.pointnumberactive = true;
        }

        public override string getformatnumber()
        {
            return "210";
        }

        public override PtnoFormat getformattype()
        {
            return PtnoFormat._210_8X17_NoPtNo;
        }
        
        public override bool supportsNumber
        {
            get { return false; }

        }

        public override string getdisplaystrip(int index)
        {
            // A negative index reads the pending record, and any other index is fetched with
            // GetRecord; an index that cannot be read gives an empty string, not brackets.
            if (index < 0)
            {
                return "[" + pendingrec.point_number.ToString(unvnumspec()) + "]";
            }
            else
            {
                pointdatarec upper = new pointdatarec();
                if (GetRecord(ref upper, index))
                {
                    return "[" + upper.point_number.ToString(unvnumspec()) + "]";
                }
            }

            return string.Empty;
        }

        public override string getdisplaystrip(long somenumber)
        {
            // A negative number gives empty brackets "[]", unlike the index overload, which
            // returns an empty string when no record is found.
            if (somenumber < 0)
            {
                return "[]";
            }
            else
            {
                if (somenumber > maxnumber())
                {
                    return "Too big";
                }
                else
                {
                    string numstr = "[" + somenumber.ToString(unvnumspec()) + "]";
                    return numstr;
                }
            }
        }

        
    }
}
