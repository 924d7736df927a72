/*
 * Captures a display update, holding general map settings and WMS settings, as a recorder item; it
 * saves the update to a survey stream and replays it onto the model and store. A flags byte marks
 * the sections present, 0x01 general and 0x02 WMS. The package constructor sets the byte from the
 * include switches, SaveItem writes it followed by the flagged sections, and the reader
 * constructor reads them back in that same order. Fields of an absent section keep their
 * initializer values.
 */
namespace Brimeto.Solvarix.Core.Base.Storage
{
	using Brimeto.Solvarix.Core.Model;
	using Brimeto.Solvarix.Core.Model.Interfaces;
	using Brimeto.Solvarix.Tools;

    public class recorder_update_displaypack : recorderitem
    {
        byte flags;
        int QuickDrawLevel;
        string MapIniPath = string.Empty;
        bool GNSSAutoScroll = true;
        int GNSSSnapMethod = 1;
        string MapProvider = "Google Maps";
        string WMSConfigVersion = "1.1.0";
        string WMSConfigCRS = string.Empty;
        string WMSConfigLayer = string.Empty;

        /// <summary>
        /// Only included sections are copied; e.g. WMS_Include alone gives flags 0x02 and leaves
        /// the general fields at their initializers.
        /// </summary>
        public recorder_update_displaypack(displayUpdatePackage dp)
        {
            this.itemtype = recorderitemtype.displaypack_update;
            this.flags = 0;
            this.indexval = -1;
            this.thedata = null;

            if (dp.General_Include == true)
            {
                this.flags |= 0x01;
                this.MapIniPath = dp.Display_MapIniPath;
                this.QuickDrawLevel = dp.Display_quickdrawZoomLevel;
                this.GNSSAutoScroll = dp.Display_GNSSAutoScroll;
                this.GNSSSnapMethod = dp.Display_CurrentSnapMode;
                this.MapProvider = dp.Display_MapProvider;
            }
            if (dp.WMS_Include == true)
            {
                this.flags |= 0x02;
                this.WMSConfigVersion = dp.Display_WMSConfigVersion;
                this.WMSConfigLayer = dp.Display_WMSConfigLayer;
                this.WMSConfigCRS = dp.Display_WMSConfigCRS;
            }
        }

        /// <summary>
        /// Reads the flags byte after the base part, then the general fields and the WMS fields in
        /// the order SaveItem writes them; changing either order alone misreads every later value.
        /// </summary>
        public recorder_update_displaypack(surveyreader sr)
            : base(sr)
        {
            this.itemtype = recorderitemtype.displaypack_update;
            this.thedata = null;
            this.indexval = -1;

            this.flags = sr.ReadByte();
            if ((this.flags & 0x01) == 0x01)
            {
                this.MapIniPath = sr.ReadString();
                this.QuickDrawLevel = sr.ReadInteger();
                this.GNSSAutoScroll = sr.ReadBoolean();
                this.GNSSSnapMethod = sr.ReadInteger();
                this.MapProvider = sr.ReadString();
            }
            if ((this.flags & 0x02) == 0x02)
            {
                this.WMSConfigVersion = sr.ReadString();
                this.WMSConfigLayer = sr.ReadString();
                this.WMSConfigCRS = sr.ReadString();
            }
        }

        public override string Description
        {
            get
            {
                // The whole byte is matched, so any bit above 0x02 gives the BAD text; e.g. flags
                // 5 yields BAD Display Pack [5].
                switch (flags)
                {
                    case 0x01:
                        return "Display Pack General";
                    case 0x02:
                        return "Display Pack WMS";
                    case 0x03:
                        return "Display Pack General/WMS";
                    default:
                        return "BAD Display Pack [" + flags.ToString() + "]";
                }
            }
        }

        /// <summary>
        /// Writes the base part first, then the flags byte the reader consumes first; each section
        /// is written only under its bit, so a reader using the same flags stays aligned.
        /// </summary>
        public override void SaveItem(surveywriter sw)
        {
            base.SaveItem(sw);
            sw.Write(this.flags);
            if ((this.flags & 0x01) == 0x01)
            {
                sw.Write(this.MapIniPath);
                sw.Write(this.QuickDrawLevel);
                sw.Write(this.GNSSAutoScroll);
                sw.Write(this.GNSSSnapMethod);
                sw.Write(this.MapProvider);
            }
            if ((this.flags & 0x02) == 0x02)
            {
                sw.Write(this.WMSConfigVersion);
                sw.Write(this.WMSConfigLayer);
                sw.Write(this.WMSConfigCRS);
            }
        }

        public override bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag)
                this.tempdiag("**recorder_displaypack_update --HANDLED--");

            int workflag = (this.flags & 0x01);
            if ((workflag) == 0x01)
            {
                // The map provider goes both to the store's WMS source and to the current map
                // layer.
                Model.Instance.ApplicationManager.quickdraw_level = this.QuickDrawLevel;
                pm.Store.WMSConfigSource = this.MapProvider;
                Model.Instance.MapSettingModel.currentMapLayer = this.MapProvider;
                Model.Instance.MapSettingModel.gnssAutoscroll = this.GNSSAutoScroll;
                Model.Instance.MapSettingModel.snapMode = this.GNSSSnapMethod;
            }

            if ((this.flags & 0x02) == 0x02)
            {
                pm.Store.WMSConfigVersion = this.WMSConfigVersion;
                pm.Store.WMSConfigCRS = this.WMSConfigCRS;
                pm.Store.WMSConfigLayer = this.WMSConfigLayer;
            }

            // Returns true for any non-zero flags byte and false when no section was recorded.
            if (this.flags > 0)
                return true;

            return false;
        }
    }
}
