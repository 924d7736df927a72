/*
 * Builds and draws a set of georeferenced raster images, either from a binary mosaic index file or
 * from individual image files paired with world files. Both constructors work out each raster's
 * ground extent from its pixel counts and pixel sizes, grow a shared bounding box, and add the
 * raster to rasterlist. The mosaic path also records up to 20 distinct pixel sizes and sorts them.
 * Draw picks one of those sorted sizes against the map view's current pixel size, then hands every
 * raster, on its own thread-pool task, to the raster's own Draw with a fresh reader on the mosaic
 * file. getrasterlimits exposes the combined extent, and GetRasterCountFromResolutions reports how
 * many rasters share each stored size.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Brimeto.Solvarix.MapView.Droid;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Core
{
    /// <summary>
    /// Holds the rasters and the layer-wide display settings (visibility, transparent colour,
    /// opacity) that Draw passes to each of them.
    /// </summary>
    public class RasterCollection
    {
        /// <summary>
        /// Filled by the constructors, which merge every entry's extent into thisrasterbound;
        /// entries added directly through this public field are not merged into it.
        /// </summary>
        public List<rastermap> rasterlist = new List<rastermap>();

        /// <summary>
        /// Union of all raster extents. initbound resets it to a new empty box, and updatebound
        /// grows it one corner at a time.
        /// </summary>
        private PlaneCoordinateBoundingBox thisrasterbound;
        /// <summary>
        /// Distinct absolute x pixel sizes. Only the first resarraycount slots are filled; the rest
        /// stay 0, which GetRasterCountFromResolutions relies on when it filters out zeros.
        /// </summary>
        private double[] resarray = new double[20];
        private string mosaicname;
        /// <summary>
        /// Set only after a mosaic load has recorded at least one pixel size and sorted resarray.
        /// It tells Draw and GetRasterCountFromResolutions to use the resolution list.
        /// </summary>
        private bool resortflag;
        private int resarraycount;
        private bool visible;
        private bool useTransparentColor;
        private Android.Graphics.Color transparentColor;
        private double opacity;



        /// <summary>
        /// Initializes a new instance of the <see cref="RasterCollection"/> class.
        /// </summary>
        /// <param name="mosaicname">Mosaicname.</param>
        public RasterCollection(string mosaicname)
        {

            // Both are filled through the ref parameters of GetStreamLength and stay null if the
            // index cannot be opened.
            System.IO.Stream mosaicstream = null;
            System.IO.BinaryReader mosaicreader = null;

            resortflag = false;
            resarraycount = 0;
            // The stored name always carries the .pmi extension, whatever extension the caller
            // passed, so area.pmw becomes area.pmi.
            this.mosaicname = Path.ChangeExtension(mosaicname, ".pmi");
            visible = true;
            UseTransparentColor = false;
            TransparentColor = Android.Graphics.Color.White;
            Opacity = 1.0f;
            this.initbound();
            // The length check reads the .pmi path stored above, not the name as passed.
            long filelength = GetStreamLength(this.mosaicname, ref mosaicstream, ref mosaicreader);
            // A missing or unopenable index leaves an empty collection with resortflag false, so
            // Draw uses resolution 0 and GetRasterCountFromResolutions reports a single 0.
            if (filelength <= 0)
            {
                return;
            }
            // The index starts with a 32-bit record count, followed by fixed 56-byte records whose
            // fields are read in the order below.
            int mosaiccount = mosaicreader.ReadInt32();
            int count = 0;
            while (count < mosaiccount)
            {
                // A record whose read throws is not added, but count still advances, so the loop
                // always ends after mosaiccount attempts.
                try
                {
                    rastermap thisraster = new rastermap();
                    int atype;
                    // Mosaic entries record a filestart and filelength within the mosaic file, and
                    // name receives only a format extension below, not a path.
                    thisraster.mosaic = true;
                    atype = mosaicreader.ReadInt32();
                    thisraster.filestart = mosaicreader.ReadInt64();
                    thisraster.filelength = mosaicreader.ReadInt32();
                    thisraster.yres = mosaicreader.ReadDouble();
                    thisraster.xres = mosaicreader.ReadDouble();
                    thisraster.xorg = mosaicreader.ReadDouble();
                    thisraster.yend = mosaicreader.ReadDouble();
                    thisraster.xpixels = mosaicreader.ReadInt32();
                    thisraster.ypixels = mosaicreader.ReadInt32();
                    // Codes 1 to 3 and 100 to 102 map to bmp, jpg and png, and the codes from 100
                    // also set bordered; 103 and any unknown code get the .dud extension.
                    switch (atype)
                    {
                        case 1:
                            thisraster.name = ".bmp";
                            thisraster.bordered = false;
                            break;
                        case 2:
                            thisraster.name = ".jpg";
                            thisraster.bordered = false;
                            break;
                        case 3:
                            thisraster.name = ".png";
                            thisraster.bordered = false;
                            break;
                        case 100:
                            thisraster.name = ".bmp";
                            thisraster.bordered = true;
                            break;
                        case 101:
                            thisraster.name = ".jpg";
                            thisraster.bordered = true;
                            break;
                        case 102:
                            thisraster.name = ".png";
                            thisraster.bordered = true;
                            break;
                        case 103:
                            thisraster.name = ".dud";
                            thisraster.bordered = true;
                            break;
                        default:
                            thisraster.name = ".dud";
                            thisraster.bordered = false;
                            break;
                    }

                    // yend, read from the file, is the top edge, so the bottom is derived from it.
                    // For 100 x 50 pixels at xres 2, yres -2, xorg 1000 and yend 5000, this gives
                    // width 200, xend 1200, height 100 and yorg 4900; Math.Abs keeps sizes
                    // positive when a pixel size is stored negative.
                    thisraster.width = thisraster.xpixels * Math.Abs(thisraster.xres);

                    thisraster.xend = thisraster.xorg + thisraster.width;
                    thisraster.height = thisraster.ypixels * Math.Abs(thisraster.yres);
                    thisraster.yorg = thisraster.yend - thisraster.height;
                    // Both opposite corners go into the bound so that it covers the whole raster.
                    updatebound(thisraster.xorg, thisraster.yorg);
                    updatebound(thisraster.xorg + thisraster.width, thisraster.yorg + thisraster.height);

                    // Only the x pixel size is recorded as the raster's resolution, and counting
                    // later matches it against Math.Abs(xres).
                    updateresarray(Math.Abs(thisraster.xres));
                    rasterlist.Add(thisraster);
                }
                catch
                {
                }
                count++;
            }
            // Once the loop ends, the index reader is no longer needed; Draw opens its own readers
            // on the same file for each raster.
            mosaicreader.Close();
            mosaicstream.Close();
            // Sorting is required because Draw scans resarray from the end and assumes ascending
            // order.
            if (resarraycount > 0)
            {
                resortflag = true;
                resortresarray();
            }
        }

        /// <summary>
        /// Drops the bound and resolution array references. No file handle is held between calls,
        /// since readers are opened per load and per draw.
        /// </summary>
        public void Dispose()
        {
            thisrasterbound = null;
            resarray = null;
        }

        public string MosaicFile
        {
            get { return this.mosaicname; }
            set { this.mosaicname = value; } 
        }

        /// <summary>
        /// Same path as MosaicFile but with the .pmw extension, so area.pmi gives area.pmw.
        /// </summary>
        public string MosaicName 
        {
            get { return Path.ChangeExtension(this.mosaicname, ".pmw"); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public bool UseTransparentColor
        {
            get { return useTransparentColor; }
            set { useTransparentColor = value; }
        }

        public Android.Graphics.Color TransparentColor
        {
            get { return transparentColor; }
            set { transparentColor = value; }
        }

        public double Opacity
        {
            get { return opacity; }
            set { opacity = value; }
        }

        /// <summary>
        /// Opens the file read-only and returns its byte length, handing the stream and reader back
        /// through the ref parameters for the caller to close. It returns 0 for a missing file, and
        /// also for an open failure, in which case both refs are set to null.
        /// </summary>
        private long GetStreamLength(string filename, ref System.IO.Stream mosaicstream, ref System.IO.BinaryReader mosaicreader)
        {
            long filelength;
            if (!File.Exists(filename))
            {
                return 0;
            }
            try
            {
                mosaicstream = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                filelength = mosaicstream.Length;
                mosaicreader = new System.IO.BinaryReader(mosaicstream);
            }
            catch
            {
                mosaicstream = null;
                mosaicreader = null;
                return 0;
            }
            return filelength;
        }

        /// <summary>
        /// Returns true as soon as any raster has needsredraw set, and false for an empty list.
        /// </summary>
        public bool IsRedrawFlagged()
        {
            foreach (rastermap r in rasterlist)
            {
                if (r.needsredraw)
                {
                    return true;
                }
            }
            return false;
        }

        public void ChangeRedrawFlags(bool needsredraw)
        {
            foreach (rastermap r in rasterlist)
            {
                r.needsredraw = needsredraw;
            }
        }

        /// <summary>
        /// read filenames in
        /// </summary>
        /// <param name="filenames">Filenames.</param>
        public RasterCollection(string[] filenames)
        {
            // Builds rasters from standalone image files, each georeferenced by its world file.
            // Processing stops at the first file whose world file is missing or short, or whose
            // image fails to load, keeping the rasters added before it; resortflag stays false, so
            // no resolution list is built.
            mosaicname = "";
            resarraycount = 0;
            this.rasterlist.Clear();
            resortflag = false;
            this.initbound();
            int num_raster = filenames.Length;
            for (int count = 0; count < num_raster; count++)
            {
                rastermap thisraster = new rastermap();
                thisraster.name = filenames[count];
                string worldfile = getworldfile(thisraster.name);
                string raster_projection_file = readworldfile(worldfile);
                if (raster_projection_file.Length == 0)
                {
                    return;
                }
                string[] tstring = new string[7];
                // Splitting on newline as well as comma accepts the usual one-value-per-line world
                // file; with CRLF endings each value keeps a trailing carriage return, which the
                // Trim below removes.
                tstring = raster_projection_file.Split(new char[] { ',', '\n' });
                if (tstring.Length < 6)
                {
                    return;
                }

                //remove blank space before saving
                for (int j = 0; j < tstring.Length; j++)
                {
                    tstring[j] = tstring[j].Trim();
                }
                // World file order is x pixel size, two rotation terms, y pixel size, then x and y
                // of the upper-left pixel. The rotation terms at indices 1 and 2 are not read, and
                // a non-numeric field leaves its value at the default.
                if (RasterBackgroundHelper.isvaliddouble(tstring[0]))
                {
                    thisraster.xres = RasterBackgroundHelper.getdouble(tstring[0]);
                }
                if (RasterBackgroundHelper.isvaliddouble(tstring[3]))
                {
                    thisraster.yres = RasterBackgroundHelper.getdouble(tstring[3]);
                }
                if (RasterBackgroundHelper.isvaliddouble(tstring[4]))
                {
                    thisraster.xorg = RasterBackgroundHelper.getdouble(tstring[4]);
                }
                if (RasterBackgroundHelper.isvaliddouble(tstring[5]))
                {
                    thisraster.yend = RasterBackgroundHelper.getdouble(tstring[5]);
                }
                //android
                PureImage image;
                try
                {
                    image = AndroidImageProxy.Instance.FromFile(thisraster.name, false);
                }
                catch (Exception)
                {
                    return;
                }
                // Pixel counts come from the loaded image; if it is not an AndroidImage, they stay
                // at their defaults.
                AndroidImage img = image as AndroidImage;
                if (img != null)
                {
                    thisraster.xpixels = img.Width;
                    thisraster.ypixels = img.Height;
                }

                thisraster.width = thisraster.xpixels * Math.Abs(thisraster.xres);
                thisraster.height = thisraster.ypixels * Math.Abs(thisraster.yres);
                thisraster.yorg = thisraster.yend - thisraster.height;
                thisraster.xend = thisraster.xorg + thisraster.width;
                // The image is loaded only to read its dimensions and is released at once.
                image.Dispose();
                updatebound(thisraster.xorg, thisraster.yorg);
                updatebound(thisraster.xorg + thisraster.width, thisraster.yorg + thisraster.height);
                rasterlist.Add(thisraster);
            }
        }

        /// <summary>
        /// find the projection file
        /// </summary>
        /// <param name="rastername">Name of rastername.</param>
        public string getworldfile(string rastername)
        {
            // Maps the image extension, case-insensitively, to its world-file extension in the
            // same folder, so Map.JPG gives Map.jgw; unlisted extensions pass an empty extension
            // to Path.ChangeExtension.
            string file_ext = Path.GetExtension(rastername);
            if (file_ext != null)
            {
                string tfw = file_ext.ToLower();
                string tfw_ext;
                switch (tfw)
                {
                    case ".tif":
                        tfw_ext = ".tfw";
                        break;
                    case ".bmp":
                        tfw_ext = ".bpw";
                        break;
                    case ".jpg":
                        tfw_ext = ".jgw";
                        break;
                    case ".jpeg":
                        tfw_ext = ".jgw";
                        break;
                    case ".gif":
                        tfw_ext = ".gfw";
                        break;
                    case ".png":
                        tfw_ext = ".pgw";
                        break;

                    default:
                        tfw_ext = "";
                        break;
                }
                string worldfile = Path.ChangeExtension(rastername, tfw_ext);
                return worldfile;
            }
            // Path.GetExtension returns null only for a null path, so this branch covers that
            // case.
            return string.Empty;
        }

        /// <summary>
        /// Initbounds this instance.
        /// </summary>
        public void initbound()
        {
            thisrasterbound = new PlaneCoordinateBoundingBox();
        }

        /// <summary>
        /// Updates the resarray.
        /// </summary>
        /// <param name="thisres">This res.</param>
        public void updateresarray(double thisres)
        {
            // Adds a pixel size to the next free slot unless an exactly equal value is already
            // stored. Once 20 sizes are held, further ones are ignored.
            int count;
            if (resarraycount > 19) { return; }
            if (resarraycount == 0)
            {
                resarray[resarraycount++] = thisres;
                return;
            }
            bool alreadyListed = false;
            for (count = 0; count < resarraycount; count++)
            {
                if (thisres.Equals(resarray[count]))
                {
                    alreadyListed = true;
                    break;
                }
            }
            if (alreadyListed == false)
            {
                resarray[resarraycount++] = thisres;
            }
        }

        /// <summary>
        /// sort resolutions in order of smallest to largest
        /// </summary>
        public void resortresarray()
        {
            // Selection sort into a scratch array. Each pass takes the smallest remaining value
            // and overwrites it with 1000000 so it is not chosen again; for 2, 0.5 and 8 the
            // passes pick 0.5, 2 and 8, which are then copied back into the first three slots.
            if (resarraycount <= 1) { return; }
            double thisres = 0.0;
            int minindex = 0;
            double[] xarray = new double[20];
            for (int next_free = 0; next_free < resarraycount; next_free++)
            {
                thisres = 1000000;
                for (int b = 0; b < resarraycount; b++)
                {
                    if (resarray[b] < thisres)
                    {
                        thisres = resarray[b];
                        minindex = b;
                    }

                }
                xarray[next_free] = thisres;
                resarray[minindex] = 1000000;
            }
            for (int count = 0; count < resarraycount; count++)
            {
                resarray[count] = xarray[count];
            }
        }

        /// <summary>
        /// Updates the bound.
        /// </summary>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        public void updatebound(double x, double y)
        {
            // The box's own Add handles growing the extent; callers pass two opposite corners per
            // raster.
            thisrasterbound.Add(x, y);
        }

        /// <summary>
        /// RE: read_world_file
        /// should not have to bother about registration point..........
        /// </summary>
        /// <param name="worldname">Worldname.</param>
        public string readworldfile(string worldname)
        {
            // Returns the whole world file as text, or an empty string if it cannot be opened or
            // read, which the filename constructor treats as failure.
            string raster_projection_file;
            try
            {
                System.IO.FileStream tfw_file = System.IO.File.Open(worldname, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.StreamReader tfw_stream = new System.IO.StreamReader(tfw_file);
                raster_projection_file = tfw_stream.ReadToEnd();
                tfw_stream.Close();
                tfw_file.Close();
            }
            catch (Exception)
            {
                return "";
            }
            return raster_projection_file;
        }

        /// <summary>
        /// Clear this instance.
        /// </summary>
        public void Clear()
        {
            // Only forgets the mosaic path. Rasters, bounds and resolutions remain, and later
            // draws pass a null reader because the name is now empty.
            this.mosaicname = "";
        }

        /// <summary>
        /// The map view chooses a pixel size for its zoom level from the resolution array. All 20
        /// slots are passed, including unused zeros.
        /// </summary>
        private double getcurrentres(IMapView mapview)
        {
            if (mapview == null)
                return 0.0;
            return mapview.GetRasterPixelSizeFromZoomlevel(resarray);
        }

        /// <summary>
        /// With a sorted resolution list, this returns one count per stored size in ascending
        /// order, so sizes 0.5 and 2 held by 3 and 1 rasters give [3, 1]. Otherwise it returns a
        /// single entry with the total raster count.
        /// </summary>
        public List<int> GetRasterCountFromResolutions() {
            var retVal = new List<int>();

            if (resortflag) {
                retVal.AddRange(resarray.Where(x => x != 0).Select(getrastercountforresolution));
            }
            else {
                retVal.Add(rasterlist.Count);
            }
            return retVal;
        }

        /// <summary>
        /// Uses exact equality against the absolute x pixel size, matching how updateresarray
        /// stored it.
        /// </summary>
        int getrastercountforresolution(double aRes)
        {
            return rasterlist.FindAll(x => aRes.Equals(Math.Abs(x.xres))).Count;
        }

        /// <summary>
        /// Draw the specified mapview. 
        /// </summary>
        /// <param name="mapview">Mapview.</param>
        public void Draw(IMapView mapview)
        {
            // Nothing is drawn when hidden. theRes stays 0 unless a mosaic resolution list exists.
            if (Visible == false || mapview == null)
                return;

            bool useoverview = false;
            int testres = 0, ii = 0;

            double currentres = getcurrentres(mapview);
            double theRes = 0.0; // The result
            if (resortflag)
            {
                for (ii = resarraycount - 1; ii >= 0; ii--)
                {
                    // Takes the coarsest stored resolution not larger than the view's current pixel
                    // size; if all are coarser the finest one is used. With 0.5, 2 and 8 and a
                    // current size of 3, 2 is chosen.
                    if (resarray[ii] <= currentres)
                    {
                        useoverview = true;
                        testres = ii;
                        break;
                    }
                }
                if (useoverview == true)
                {
                    theRes = resarray[testres];
                }
                else
                {
                    theRes = resarray[0];
                }
            }

            // This is to be able to see what the 
            // final resolution was for diagnostics purposes
            mapview.StoreLastRasterResolution = theRes;

            // Each raster draws on its own thread-pool task, and Draw returns without waiting for
            // them. Each task opens its own reader on the mosaic file, so concurrent reads do not
            // share a stream position; for non-mosaic collections the reader stays null. The
            // reader, the stream and the raster are closed or disposed after the attempt, whether
            // or not it threw.
            foreach (rastermap r in this.rasterlist)
            {
                System.Threading.Tasks.Task.Run(() =>
                {
                    System.IO.Stream m = null;
                    System.IO.BinaryReader mosaicreader = null;
                    if (mosaicname != "")
                    {
                        GetStreamLength(this.mosaicname, ref m, ref mosaicreader);
                    }
                    try
                    {
                        if (r.Draw(mapview, mosaicreader, theRes, resortflag, currentres, useTransparentColor, transparentColor, (float)opacity))
                        {
                            ii++;
                        }
                        else
                        {
                            testres++;
                        }
                    }
                    catch
                    {
                    }
                    mosaicreader?.Close();
                    m?.Close();
                    r.Dispose();
                });
            }
        }
           

        // Check that the raster area is not empty
        public bool getrasterlimits(ref PlaneCoordinateBoundingBox rasterarea)
        {
            // With no rasters, returns a new empty box and false. Otherwise it returns the
            // collection's own bound instance, not a copy, along with its Valid flag.
            rasterarea = new PlaneCoordinateBoundingBox();

            if (rasterlist.Count == 0)
            {
                return false;
            }

            rasterarea = thisrasterbound;
            return rasterarea.Valid;
        }

    }
}
