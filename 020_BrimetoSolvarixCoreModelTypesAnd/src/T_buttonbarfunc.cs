namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum T_buttonbarfunc
    {
        none = 0,
        unknown = 1,

        /****** Zoom function buttons *********/
        zoommin = 10,
        /// <summary>
        /// Same value as zoommin. The zoom band runs from 10 to 24, so 22 to 24 are free.
        /// </summary>
        z_cursor = 10,
        z_pan = 11,
        z_extents = 12,
        z_box = 13,
        z_out2 = 14,
        z_in2 = 15,
        z_last = 16,
        z_in5 = 17,
        z_plan = 18,
        z_section = 19,
        z_special = 20,
        z_nodelevel_vis = 21, // shows height at selected nodes.
        zoommax = 24,

        /**** View Graphic Info (Just one case but need another button!) ****/
        graphicmin = 25, //DRC-2204
        graphicmax = 49,

        /***** Feature function buttons.... the Feature buttons themselves ****/
        featureextend = 100,

        /***** Favourite Program Buttons *****/
        controlmin = 900,
        /// <summary>
        /// Same value as controlmin (900). This matches CONTROLMIN in M_buttonbarfunc.
        /// </summary>
        c_logo = 900,
        c_pointmanager = 901,
        controlmax = 999
    }
}
