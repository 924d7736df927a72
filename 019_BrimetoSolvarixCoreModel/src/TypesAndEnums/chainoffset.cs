/*
 * Holds a chain, an offset and a vertical offset with validity flags; constructors build either an
 * all-zero result with a chosen validity or a valid one from given values.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums;


public class chainoffset
{
    public double chain;
    public double offset;
    public double vertoffset;
    public bool hasVerticalOffset;
    public bool isvalid;

    public chainoffset(bool valid)
    {
        chain = 0.0;
        offset = 0.0;
        vertoffset = 0.0;
        hasVerticalOffset = false;
        isvalid = valid;
    }

    public chainoffset(double chain, double offset, double voffset)
    {
        this.chain = chain;
        this.offset = offset;
        vertoffset = voffset;
        isvalid = true;
    }

    /// <summary>
    /// Overwrites chain, offset, vertoffset and isvalid from coff, which must not be null.
    /// </summary>
    public void CopyFrom(chainoffset coff)
    {
        chain = coff.chain;
        offset = coff.offset;
        vertoffset = coff.vertoffset;
        isvalid = coff.isvalid;
    }
}
