/*
 * Looks up geoid heights in a binary grid file of 4-byte floats or 8-byte doubles, found in the
 * fixed-data folder. Properties set the grid's origin, extent, spacing, storage order and
 * precision, and their defaults describe a global grid at 0.5-degree spacing. GetGeoidHt opens the
 * file on its first call and derives the node counts at that point. It then shifts each latitude
 * and longitude into grid space and either reads one node or blends neighbouring nodes with a
 * bilinear or biquadratic surface. Dispose closes the file stream that every lookup shares.
 */
using System;
using System.IO;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.CoordinateSystem
{
    public class geoid : IGeoid, IDisposable
    {
    #region Fields
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private readonly IFolderProvider.IFolderProvider _folderProvider;
        private bool _BinaryFileDone;
        private string _Name = "EGM96";
        private string _BinaryFile = "wwgrid05.geo";
        private double _LatStart = 90;
        private double _LonStart = 0.0;
        /// <summary>
        /// A negative band means latitudes run southward from _LatStart. GetGeoidHt uses the sign
        /// to choose the direction and the magnitude as the extent.
        /// </summary>
        private double _LatBand = -180;
        private double _LonBand = 360.0;
        private double _IncrementLat = 0.5;
        private double _IncrementLon = 0.5;
        private geoidstoragetype _Storage = geoidstoragetype.constantlatitude;   //byrow by default
        private DistUnitType _Units = DistUnitType.METRES;   //meters by default
        /// <summary>
        /// Only two values change behaviour: nearest makes CalcGridIndices round to the closer
        /// node, and interpolate makes GetGeoidHt blend nodes. Any other value reads the floored
        /// node.
        /// </summary>
        private geoidcalctype _calcType;
        /// <summary>
        /// Returned, with success, for points beyond the bands or when the needed nodes can't be
        /// read.
        /// </summary>
        private double _HtOutside;
        /// <summary>
        /// Set once by VerifyParameters. _NumCol counts latitude nodes and _NumRow counts longitude
        /// nodes; the defaults give 1 + 180/0.5 = 361 and 1 + 360/0.5 = 721.
        /// </summary>
        private int _NumCol;
        private int _NumRow;
        private int _dataPrecision = 4;  //4 bytes is float , 8 bytes is double
        /// <summary>
        /// Opened once by openbinary and reused by every lookup, each of which seeks before it
        /// reads.
        /// </summary>
        private FileStream _reader;
        /// <summary>
        /// Becomes true after the first successful VerifyParameters. After that, node counts and
        /// the open file stay fixed, so property changes must come before the first lookup.
        /// </summary>
        private bool _areValidParams;
        /// <summary>
        /// File length in bytes, used to reject any offset whose value would run past the end.
        /// </summary>
        private long _totalLength = -1;
    #endregion
    
        // open with an existing grid
        public geoid(string filename, string title)
        {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();

            _Name = title;
            _BinaryFile = filename;
            _folderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
        }
        public geoid()
        {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _folderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
        }
        /// <summary>
        /// Rejects spacings smaller than 1e-10 in magnitude before dividing by them, then derives
        /// node counts from the bands. Its result is whether the grid file opened.
        /// </summary>
        private bool VerifyParameters()
        {
            double tmp = System.Math.Abs(_IncrementLat);
            if (tmp < 0.0000000001)
                return false;
            tmp = System.Math.Abs(_IncrementLon);
            if (tmp < 0.0000000001)
                return false;
            // Round absorbs floating-point error in the division, and the added 1 counts both
            // edges: 180/0.5 = 360 cells gives 361 nodes.
            _NumCol = 1 + (int)System.Math.Round( System.Math.Abs(_LatBand) / _IncrementLat );
            _NumRow = 1 + (int)System.Math.Round(System.Math.Abs(_LonBand) / _IncrementLon);
            return openbinary();
            
        }
        /// <summary>
        /// A missing file returns false without logging. An open failure is logged and leaves
        /// _reader null, so GetHtonGrid then fails every read.
        /// </summary>
        private bool openbinary()
        {
            bool result = false;
            var fullfilename = "";
            fullfilename = System.IO.Path.Combine(this._folderProvider.FixedDir, _BinaryFile);
            bool bOK = System.IO.File.Exists(fullfilename);
            if (!bOK) return false;
            try
            {
                _reader = new FileStream(fullfilename, FileMode.Open, FileAccess.Read);
                _totalLength = _reader.Length;
            }
            catch (Exception exc)
            {
                _reader = null;
                _diagnostics.CommonDiagnostics(exc, "openbinary", IDiagnostics.Types.DiagnosticsLevel.none);
                result = false;
                return result;
            }


            return true;
        }

        /// <summary>
        /// Indices are counted from the shifted grid origin, not from geographic zero. Floor picks
        /// the lower node of the cell.
        /// </summary>
        private void CalcGridIndices(double lat, double lon, ref int column,
            ref int row)
        {
            column = (int)System.Math.Floor(lat / _IncrementLat);
            row = (int)System.Math.Floor(lon / _IncrementLon);  // start out from the bottom left corner

            if (_calcType != geoidcalctype.nearest)
                return;
            // Nearest mode rounds up past the half cell. For example, lat 10.3 with 0.5 spacing
            // floors to column 20 (10.0), and the remainder 0.3 exceeds 0.25, so column becomes
            // 21.
            if (lat - column * _IncrementLat > 0.5 * _IncrementLat)
                column = column + 1;
            if (lon - row * _IncrementLon > 0.5 * _IncrementLon) // longitude goes left to right
                row = row + 1;
        }
        private bool GetHtonGrid(ref double ht, int indexcolumn, int rowindex)
        {
            byte[] buffer64 = new byte[8];

            FileStream tmpreader = _reader;
            if (tmpreader == null)
                return false;

            // Row-major by latitude when constantlatitude, otherwise column-major. With the
            // defaults, column 2 and row 3 give 3 + 721*2 = 1445 values, or byte 5780 at 4 bytes
            // each.
            long valueoffset = _Storage == geoidstoragetype.constantlatitude
                ? (rowindex + _NumRow * indexcolumn)
                : (indexcolumn + _NumCol * rowindex);

            try
            {
                valueoffset *= _dataPrecision;
                // last sanity check
                if (valueoffset + (_dataPrecision - 1) >= _totalLength)
                {
                    return false;
                }

                _reader.Seek(valueoffset, SeekOrigin.Begin);
                // Only _dataPrecision bytes are filled, and the 8-byte buffer holds either width.
                // BitConverter decodes them in the machine's byte order.
                _reader.Read(buffer64, 0, _dataPrecision);
                
                // Any precision other than 4 is decoded as a double.
                if (_dataPrecision == 4)
                {
                    var value = BitConverter.ToSingle(buffer64,0);
                    ht = value;
                }
                else
                {
                    ht = BitConverter.ToDouble(buffer64,0);
                }

            }
            catch (Exception exc)
            {
                ht = 0;
                _diagnostics.CommonDiagnostics(exc, "GetHtonGrid", IDiagnostics.Types.DiagnosticsLevel.none);
                return false;
            }
            return true;
        }

        
     
        /// <summary>
        /// Bilinear interpolation across the four nodes of the cell holding the point. It returns
        /// false if the cell passes the node counts or any corner read fails.
        /// </summary>
        private bool gbi_interpolate(double lat, double lon, ref double ht)
        {
            int column = 0;
            int row = 0;
            double thissecond;
            double first = 0;
            double second = 0;
            double third = 0;
            double fourth = 0;
            double fifth;
            double sixth;
            double glon;
            double glat;

            //'** calc grid indices and position within the grid  */
            CalcGridIndices(lat, lon, ref column, ref row);
            // These are the point's fractional position within the cell. Indices are floored in
            // interpolate mode, so both fractions lie in [0, 1).
            glat = lat / _IncrementLat - column;
            glon = lon / _IncrementLon - row;
            if (column + 1 > _NumCol)
                return false;
            if (row + 1 > _NumRow)
                return false;

            // The corners are fourth at (c, r), first at (c+1, r), second at (c, r+1) and third at
            // (c+1, r+1).
            if (GetHtonGrid(ref fourth, column, row) == false)
                return false;
            if (GetHtonGrid(ref first, column + 1, row) == false)
                return false;
            if (GetHtonGrid(ref second, column, row + 1) == false)
                return false;
            if (GetHtonGrid(ref third, column + 1, row + 1) == false)
                return false;
            thissecond = second - fourth;
            fifth = first - fourth;
            sixth = fourth + third - second - first;

            // With corners fourth 10, first 12, second 14 and third 20 at the cell centre (0.5,
            // 0.5), the result is 10 + 2 + 1 + 4*0.25 = 14, the mean of the four.
            ht = fourth + (thissecond * glon) + (fifth * glat) + (sixth * glat * glon);

            return true;
        }

        /// <summary>
        /// Biquadratic interpolation over the 3x3 block of nodes centred on the floored node, with
        /// x along latitude and y along longitude. The block needs a neighbour on every side.
        /// </summary>
        private bool gbc_interpolate(double lat, double lon, ref double ht)
        {
            double v = default(double), vxp1 = default(double), vyp1 = default(double), vxm1 = default(double),
                vym1 = default(double), dzdx = default(double), dzdy = default(double), d2zdxy = default(double), d2zdx2 = default(double),
                d2zdy2 = default(double), d3zdx2y = default(double), d3zdxy2 = default(double), d3zdx2y2 = default(double),
                vxp1yp1 = default(double), vxp1ym1 = default(double), vxm1yp1 = default(double),
                vxm1ym1 = default(double),x = default(double),y = default(double);

            int column = 0;
            int row = 0;

            CalcGridIndices(lat, lon, ref column, ref row);
            x = lat / _IncrementLat - column;
            y = lon / _IncrementLon - row;
            if (column + 1 > _NumCol)
                return false;
            if (row + 1 > _NumRow)
                return false;
            // The block needs a node on each side. For points in the first column or row it
            // returns false, and GetGeoidHt keeps the bilinear result.
            if (column - 1 < 0 || row - 1 < 0)
                return false;
            if (GetHtonGrid(ref v, column, row) == false)
                return false;
            if (GetHtonGrid(ref vym1, column, row - 1) == false)
                return false;
            if (GetHtonGrid(ref vyp1, column, row + 1) == false)
                return false;
            if (GetHtonGrid(ref vxp1, column + 1, row) == false)
                return false;
            if (GetHtonGrid(ref vxm1, column - 1, row) == false)
                return false;
            if (GetHtonGrid(ref vxp1ym1, column + 1, row - 1) == false)
                return false;
            if (GetHtonGrid(ref vxp1yp1, column + 1, row + 1) == false)
                return false;
            if (GetHtonGrid(ref vxm1yp1, column - 1, row + 1) == false)
                return false;
            if (GetHtonGrid(ref vxm1ym1, column - 1, row - 1) == false)
                return false;
            // Central differences over the block. With y = 0, the surface gives v, vxp1 and vxm1
            // at x = 0, 1 and -1; at x = 1 the sum is v + (vxp1 - vxm1)/2 + (vxp1 + vxm1)/2 - v.
            dzdy = (vyp1 - vym1) / 2;
            dzdx = (vxp1 - vxm1) / 2;
            d2zdxy = -(vxp1ym1 - vxp1yp1 + vxm1yp1 - vxm1ym1) / 4;
            d2zdy2 = (vyp1 + vym1) / 2 - v;
            d2zdx2 = (vxp1 + vxm1) / 2 - v;
            d3zdx2y = -(vyp1 - vym1) / 2 - (vxp1ym1 - vxp1yp1 - vxm1yp1 + vxm1ym1) / 4;
            d3zdxy2 = (vxm1 - vxp1) / 2 + (vxp1yp1 + vxp1ym1 - vxm1ym1 - vxm1yp1) / 4;
            d3zdx2y2 = v - (vyp1 + vxp1 + vym1 + vxm1) / 2 + (vxp1yp1 + vxp1ym1 + vxm1ym1 + vxm1yp1) / 4;

            ht = v + (dzdy * y) + (dzdx * x) + (d2zdxy * y * x) + (d2zdy2 * y * y) + (d2zdx2 * x * x) +
                 (d3zdx2y * y * x * x) + (d3zdxy2 * y * y * x) + (d3zdx2y2 * y * y * x * x);

            return true;

        }
     
        /// <summary>
        /// Returns false only when the grid can't be set up or the coordinates fall outside ±90
        /// latitude or ±180 longitude. Points that are off the grid or can't be read return true
        /// with HeightOutside.
        /// </summary>
        public bool GetGeoidHt(double lat, double lon, ref double ht, bool unitsinRads)
        {
            // Setup runs at most once per success. A failed setup leaves the flag false, so the
            // next call tries to open the file again.
            bool result = _areValidParams;
            if (result == false)
            {
                result = VerifyParameters();
                if (result == false)
                    return false;
                _areValidParams = true;
            }
            //    unitsinRads : whether the input numbers are in radians

            if (unitsinRads)
            {
                lat = SolvarixUnits.RadiansToDegrees(lat);	// work in degrees
                lon = SolvarixUnits.RadiansToDegrees(lon);
            }

            // first validate that the parameters are set up correctly
            if (lon > 180.0 || lon < -180.0 || lat > 90.0 || lat < -90.0)
                return false;
            // With the defaults (start 90, band -180), lat becomes 90 - lat: the north pole maps
            // to 0 and the south pole to 180.
            if (_LatBand > 0)
            {
                lat = lat - _LatStart;
            }
            else
            {
                lat = _LatStart - lat;
            }
            lon = lon - _LonStart;
            // Western longitudes wrap into the grid. For example, -10 with start 0 becomes 350.
            if (lon < 0.0)
                lon = lon + 360.0;

            if (lat < 0 || lat > System.Math.Abs(_LatBand))
            {
                ht = _HtOutside;
                return true;
            }
            if (lon > System.Math.Abs(_LonBand))
            {
                ht = _HtOutside;
                return true;
            }

            // Without interpolation the lookup reads a single node, floored or rounded by
            // CalcGridIndices.
            if (_calcType != geoidcalctype.interpolate)
            {
                int column = 0;
                int row = 0;
                CalcGridIndices(lat, lon, ref column, ref row);
                if (GetHtonGrid(ref ht, column, row) == false)
                    ht = _HtOutside;
                return true;
            }

            // The bilinear pass also serves as a range check. If its cell can't be read, the point
            // is treated as outside the grid.
            if (gbi_interpolate(lat, lon, ref ht) == false)
            {
                ht = _HtOutside;
                return true;
            }
            // The biquadratic result replaces the bilinear one when its 3x3 block is available.
            // Otherwise the bilinear value is computed again.
            if (gbc_interpolate(lat, lon, ref ht))
                return true;
            if (gbi_interpolate(lat, lon, ref ht) == false)
                ht = _HtOutside;  // the point is found, but the result is the default height
            return true;
        }

        /******************** PROPERTIES ********************/

        public string Name
        { // the name of the grid
            get { return _Name; }
            set { _Name = value; }
        }
        public string BinaryFile
        { // filename of the containing the grid heights
            get { return _BinaryFile; }
            set { _BinaryFile = value; }
        }
        public bool BinaryFileDone
        { 
            get { return _BinaryFileDone; }
            set { _BinaryFileDone = value; }
        }
        public double LonBand
        { // the distance across the longitude
            get { return _LonBand; }
            set { _LonBand = value; }
        }
        public double LatBand
        {
            get { return _LatBand; }
            set { _LatBand = value; }
        }
        public double LatStart
        { // the starting latitude
            get { return _LatStart; }
            set { _LatStart = value; }

        }
        public double LonStart
        { // the starting longitude
            get { return _LonStart; }
            set { _LonStart = value; }
        }
        public double IncrementLat
        {// the latitude grid spacing
            get { return _IncrementLat; }
            set { _IncrementLat = value; }
        }
        public double IncrementLon
        { // the longitude grid spacing
            get { return _IncrementLon; }
            set { _IncrementLon = value; }
        }
        public geoidstoragetype StoreType
        { // the storage type as defined in Core.Model.TypesAndEnums
            get { return _Storage; }
            set { _Storage = value; }

        }
        public DistUnitType Units
        { // the units that the heights are stored in (default is meters)
            get { return _Units; }
            set { _Units = value; }
        }
        public int DataPrecision
        { // 4 bytes assumes floats, while 8 bytes assumes doubles
            get { return _dataPrecision; }
            set { _dataPrecision = value; }

        }
        public double HeightOutside
        { // what the value should be if it falls outside the region bounded by lonBand and latBand
            get { return _HtOutside; }
            set { _HtOutside = value; }
        }
        #region IDisposable Support
        /// <summary>
        /// Closes the grid file if it was opened. _areValidParams stays set, so later lookups don't
        /// reopen the file.
        /// </summary>
        public void Dispose()
        {
            if (ReferenceEquals(_reader, null) == false)
                _reader.Dispose();
        }
        #endregion
    }
}
