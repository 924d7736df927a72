namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// Steps of the record readers of the survey file (symbol, polymix element and point data
    /// records). Only the order of reading depends on them; no value is stored in the file.
    /// </summary>
    public enum PDTS_section
    {
        SY_POINTMODE,
        SY_NAME_TEXT,
        SY_HEIGHT,
        SY_WIDTH,
        SY_ROTANGLE,
        SY_TEXTBITS,
        SY_POLY_NUMPTS,
        SY_POLY_POINTS,
        SY_POLY_CYCLE_START,
        SY_POLY_CYCLE_ITERATION,
        SY_POLY_CYCLE_CONDITION,
        SY_END,

        PM_PMTYPE,
        PM_NODELIST_NUM,
        PM_NODELIST_CONTENT,
        PM_POLY_CYCLE_START,
        PM_POLY_CYCLE_ITERATION,
        PM_POLY_CYCLE_CONDITION,
        PM_END,

        PT_POINTNUMBER,
        PT_POINTCODE,
        PT_NOTE1,
        PT_NOTE2,
        PT_NOTE3,
        PT_POINTSTRING,
        PT_BIT_SET,
        PT_POINT_ERROR,
        PT_ADD_STRINGS,
        PT_STRINGS_NUMBER,
        PT_STRINGS_CONDITION,
        PT_END
    }
}
