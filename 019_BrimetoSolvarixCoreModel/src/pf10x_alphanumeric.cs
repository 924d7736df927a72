/*
 * Describes point-number format "220", an alphanumeric format of up to 17 characters, and turns
 * point numbers into display strings. Showing a record gives its stored point_number_string
 * unchanged, taken either from the pending record or from a record fetched by index. The numeric
 * overload checks the value against maxnumber and formats it with unvnumspec, whose padding
 * follows the suppresszeros setting.
 */
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model
{
    public class pf10x_alphanumeric : point8format
    {
        public pf10x_alphanumeric()
        {
            
        }

        public override string getformatnumber()
        {
            return "220";
        }

        public override PtnoFormat getformattype()
        {
            return PtnoFormat._220_AlphaNumeric;
        }

        public override long maxnumber()
        {
            return 99999999999999999L;
        }

        public override string unvnumspec()
        {
            // With suppresszeros set, 42 formats as "42"; otherwise D17 pads it to
            // "00000000000000042".
            if (Model.Instance.ApplicationManager.suppresszeros)
            {
                return "D1";
            }
            else
            {
                return "D17";
            }
        }

        public override string LSnumspec => "";

        public override int maxstringlength
        {
            get { return 17; }
        }

        public override bool isalphanumeric
        {
            get { return true; }
        }


        public override string getdisplaystrip(int index)
        {

            // A negative index selects the pending record; an index that GetRecord cannot read
            // gives an empty string.
            if (index < 0)
            {
                return pendingrec.point_number_string;
            }
            else
            {
                pointdatarec upper = new pointdatarec();
                if (GetRecord(ref upper, index))
                {
                    return upper.point_number_string;
                }
            }

            return string.Empty;
        }

        public override string getdisplaystrip(long somenumber)
        {
            if (somenumber < 0)
            {
                return string.Empty;
            }
            else
            {
                if (somenumber > maxnumber())
                {
                    return "Too big";
                }
                else
                {
                    string numstr = somenumber.ToString(unvnumspec());
                    return numstr;
                }
            }
        }
    }
}
