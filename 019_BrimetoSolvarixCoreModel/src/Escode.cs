/*
 * Holds the editing state for one feature being captured under an EscodeDefinition: its own
 * definition instance, the current graphic type and point code, the list of placed points and an
 * undo/redo history list. The constructor derives validity, the remaining node count and whether
 * the shape closes from the definition. Most other members are thin accessors over the definition
 * or the private fields. The undo and redo steps do not touch the points list. Instead they edit
 * the node list of the matching temporary graphic held by the host interface, under a lock on that
 * list, and then ask the host to redraw the map in detail.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Escode;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model
{
    public partial class escode
    {
        /// <summary>
        /// Stays -1 until the constructor assigns uniq; the write-only SetUniqueID can overwrite it
        /// afterwards.
        /// </summary>
        int _uniqueID = -1;

        readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;

        protected ISolvarix intface;
        protected IStore store;

        /// <summary>
        /// A new instance built from the constructor's def argument, so the FeatureType setter
        /// changes this object and not the one passed in.
        /// </summary>
        public EscodeDefinition definition;
        string _currentPointCode = "";
        int _previousGFXindex = -1;
        public bool usepolymix = true;

        /// <summary>
        /// Starts true only for Area features. The constructor assigns the field directly, so the
        /// Point check in the CloseOnEnd setter does not apply to that first value.
        /// </summary>
        bool _closeOnEnd;

        bool _inFreehand = false;
        IGraphicsFactory graphicFactory;
        object lockObj;
        GisRecordModel _gisRecordModel;
        EscodeType _currentGraphic;
        public bool extend_close;
        //use nodes or graphics
        public int extend_gfx = -1;

        //follow this node list
        public int extend_node = -1;
        public bool extend_isend = true;

        bool _isValid = true;
        bool _isStarted;
        bool _allowRedo;
        /// <summary>
        /// -1 until the constructor fills it from GetRemainingNodesforGFx for the default graphic.
        /// </summary>
        int _remainingNodes = -1;
        int _redoGFXindex = -1;
        int _undoIndex = -1;
        /// <summary>
        /// Kept apart from PointsPlaced, which always reads the live count of ThePointsList;
        /// nothing in this file keeps the two equal.
        /// </summary>
        int _mem_pointsPlaced = 0;

        List<escodepoint> _pointsList = new List<escodepoint>();
        List<escodeURrecord> _historyList = new List<escodeURrecord>();

        /// <summary>
        /// Initializes a new instance of the <see cref="escode"/> class.
        /// </summary>
        public escode(ISolvarix iface, IGraphicsFactory graphicFactory, EscodeDefinition def, int uniq)
        {
            diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();

            this.intface = iface;
            this.store = intface.Store;
            this.graphicFactory = graphicFactory;
            _uniqueID = uniq;
            // CurrentPointCode is taken from the argument def rather than from this new
            // definition.
            this.definition = new EscodeDefinition(def);
            this.CurrentPointCode = def.DefaultPointCode;
            // A DefaultGraphic of UnKnown marks the escode invalid, but construction still
            // continues. CurrentGraphic must be set before the next line, because the remaining
            // node count is computed from it.
            this.Valid = this.definition.DefaultGraphic != EscodeType.UnKnown;
            this.CurrentGraphic = this.definition.DefaultGraphic;
            this.RemainingNodes = this.GetRemainingNodesforGFx(CurrentGraphic);
            _closeOnEnd = this.definition.FeatureType == EscodeFeature.Area;
        }

        protected string GetTrlText(string lookup)
        {
            // Without a host interface, the lookup key itself is returned as the text,
            // untranslated.
            if (intface != null)
            {
                return intface.GetTranText(lookup);
            }
            else
            {
                return lookup;
            }
        }

        #region specification getters and setters

        //public accessors for all private members
        public int PointsPlaced
        {
            get
            {
                // Derived on every read from the current ThePointsList, so replacing the list
                // through its setter changes this count at once.
                return this.ThePointsList.Count;
            }
        }

        public int UniqueID
        {
            get { return this._uniqueID; }
        }

        public string Name
        {
            get { return this.definition.Name; }
        }

        public string LayerName
        {
            get { return this.definition.LayerName; }
        }

        public string GISname
        {
            get { return this.definition.GISname; }
        }

        public bool HasGIS
        {
            // Compares only against the empty string, unlike GISanytime, which uses
            // string.IsNullOrEmpty.
            get { return this.definition.GISname != ""; }
        }

        public EscodeType DefaultGraphic
        {
            get { return this.definition.DefaultGraphic; }
        }

        public double CircleRadius
        {
            get { return this.definition.CircleRadius; }
        }

        public string SymbolName
        {
            get { return this.definition.SymbolName; }
        }

        public double SymbolHeight
        {
            get { return this.definition.SymbolHeight; }
        }

        public double SymbolWidth
        {
            get { return this.definition.SymbolWidth; }
        }

        public double SymbolRotation
        {
            get { return this.definition.SymbolRotation; }
        }

        public bool SymbolDimsValid
        {
            get { return this.definition.SymbolDimsValid; }
        }

        public bool CircleRadValid
        {
            get { return this.definition.CircleRadValid; }
        }

        public bool RectHeightValid
        {
            get { return this.definition.RectangleHeightValid; }
        }

        public double RectangleHeight
        {
            get { return this.definition.RectangleHeight; }
        }

        public string CurrentPointCode
        {
            get { return this._currentPointCode; }
            set { this._currentPointCode = value; }
        }

        public int PreviousGFXindex
        {
            get { return this._previousGFXindex; }
            set { this._previousGFXindex = value; }
        }

        public bool InFreehand
        {
            get { return this._inFreehand; }
            set { this._inFreehand = value; }
        }

        public GisRecordModel GisRecordModel
        {
            get { return _gisRecordModel; }
            set { _gisRecordModel = value; }
        }

        public EscodeFeature FeatureType
        {
            get { return this.definition.FeatureType; }

            set { this.definition.FeatureType = value; }
        }

        public EscodeType CurrentGraphic
        {
            get { return this._currentGraphic; }

            set { this._currentGraphic = value; }
        }

        public bool CloseOnEnd
        {
            get { return this._closeOnEnd; }

            set
            {
                // For a Point feature, the inner test gives 1, the middle conditional turns that
                // into 0, and 0 == 0 forces false. For Line or Area, the inner test gives 0, the
                // middle gives 1, and the value is stored as passed. Point features therefore can
                // never be set to close on end.
                if ((((this.FeatureType == EscodeFeature.Point) ? 1 : 0) != 0 ? 0 : 1) == 0)
                {
                    this._closeOnEnd = false;
                }
                else
                {
                    this._closeOnEnd = value;
                }
            }
        }

        public bool Valid
        {
            get { return this._isValid; }

            set { this._isValid = value; }
        }

        public bool Started
        {
            get { return this._isStarted; }

            set { this._isStarted = value; }
        }

        public bool AllowRedo
        {
            get { return this._allowRedo; }

            set { this._allowRedo = value; }
        }

        public int RemainingNodes
        {
            get { return this._remainingNodes; }

            set { this._remainingNodes = value; }
        }

        public int RedoGFXindex
        {
            get { return this._redoGFXindex; }

            set { this._redoGFXindex = value; }
        }

        public int UndoIndex
        {
            get { return this._undoIndex; }

            set { this._undoIndex = value; }
        }

        public int Mem_PointsPlaced
        {
            get { return this._mem_pointsPlaced; }

            set { this._mem_pointsPlaced = value; }
        }

        public List<escodepoint> ThePointsList
        {
            get { return this._pointsList; }

            set { this._pointsList = value; }
        }

        public List<escodeURrecord> TheHistoryList
        {
            get { return this._historyList; }

            set { this._historyList = value; }
        }

        public int SetUniqueID
        {
            set { this._uniqueID = value; }
        }

        #endregion

        #region radio/other stuff

        /// <summary>
		/// bullseye button was pressed
		/// </summary>
		public void GISanytime()
        {
            // Point features get a toast signal and stop. A feature with no GIS name returns
            // silently. Otherwise the host is asked for GIS input for the still-incomplete
            // feature.
            if (this.FeatureType == EscodeFeature.Point)
            {
                this.intface.SendGeneralSignal(this, GeneralSignal.ToastNotForPoints);
                return;
            }

            if (string.IsNullOrEmpty(this.GISname))
            {
                return;
            }

            this.intface.SendGISforIncompleteFeaturRequest(this, this.GISname);
        }

        public void AddNodeIndex(escodepoint escpnt)
        {
            // Appends to whichever list ThePointsList currently holds; nothing checks for
            // duplicates.
            this.ThePointsList.Add(escpnt);
        }

        public void ClearNodeIndices()
        {
            this.ThePointsList.Clear();
        }

        public void ClearRangeOfNodeIndices(int index, int count)
        {
            // Uses List.RemoveRange, so an index or count outside the list throws rather than
            // clamping.
            this.ThePointsList.RemoveRange(index, count);
        }

        #endregion

        #region body user interaction

        public double GetCircleRadFromUser()
        {
            // Returns the constant 2 regardless of the definition's CircleRadius or
            // CircleRadValid.
            return 2;
        }

        #endregion

        #region undo/redo interface

        /// <summary>
        /// Undo removes the last node from the temporary graphic whose position matches the
        /// worker's current escode index. It works only for multi-node graphic types and always
        /// ends with a detailed redraw once those checks pass.
        /// </summary>
        public void onestepback()
        {
            graphics graphics = null;
            List<graphics> list = this.intface.LastSavedTemporaryElements;
            if (list == null)
            {
                return;
            }

            // The lock is taken on the list fetched here; a null LastSavedTemporaryElements
            // returns before the lock is taken.
            lock (list)
            {
                EscodeType graphic;
                // With no points placed yet, the current graphic decides whether stepping back is
                // allowed. This differs from onestepforward, which returns when no points are
                // placed.
                if (this.PointsPlaced > 0)
                {
                    graphic = ThePointsList[0].Graphic;
                }
                else
                {
                    graphic = CurrentGraphic;
                }

                // Only these four graphic types build their shape node by node; circles, symbols
                // and the other types leave this method without changing anything.
                switch (graphic)
                {
                    case EscodeType.MultiPolygon:
                    case EscodeType.MultiLine:
                    case EscodeType.PolyLine:
                    case EscodeType.Freehand:
                        break;

                    default:
                        return;
                }

                // The host property is read again here, not the list variable that was locked, so
                // an empty list also ends the call here.
                if (this.intface.LastSavedTemporaryElements == null || this.intface.LastSavedTemporaryElements.Count <= 0)
                {
                    return;
                }

                // FindIndexForEscodeIndex maps the worker's escode index to a position in the
                // temporary element list; a result of -1 or below means no match, and the method
                // returns without redrawing.
                int index = FindIndexForEscodeIndex(this.intface.EscodeWorker.EscodeIndex);
                if (index <= -1)
                {
                    return;
                }

                // Out-of-range positions skip the edit but still redraw. For example, with 3
                // temporary elements, index 3 fails 3 <= 2, nothing is removed, and the map is
                // redrawn anyway.
                if (index <= this.intface.LastSavedTemporaryElements.Count - 1)
                {
                    graphics = this.intface.LastSavedTemporaryElements[index];
                    // A graphic with no nodes is left unchanged, so repeated undo stops at an
                    // empty node list.
                    if (graphics != null && graphics.nodes.Count > 0)
                    {
                        graphics.nodes.RemoveAt(graphics.nodes.Count - 1);
                    }
                }

                intface.RedrawMap(RedrawMapMode.InDetail);
            }
        }

        /// <summary>
        /// Redo appends the given node index to the same matched temporary graphic. It follows the
        /// same lock, type, lookup and redraw steps as onestepback.
        /// </summary>
        public void onestepforward(int redonodeindex)
        {
            graphics graphics = null;
            List<graphics> list = this.intface.LastSavedTemporaryElements;
            if (list == null)
            {
                return;
            }

            lock (list)
            {
                // Unlike onestepback, this method does not fall back to CurrentGraphic when no
                // points are placed; it simply returns.
                if (this.PointsPlaced <= 0)
                {
                    return;
                }

                switch (ThePointsList[0].Graphic)
                {
                    case EscodeType.MultiPolygon:
                    case EscodeType.MultiLine:
                    case EscodeType.PolyLine:
                    case EscodeType.Freehand:
                        break;

                    default:
                        return;
                }

                if (this.intface.LastSavedTemporaryElements == null || this.intface.LastSavedTemporaryElements.Count <= 0)
                {
                    return;
                }

                int index = FindIndexForEscodeIndex(this.intface.EscodeWorker.EscodeIndex);
                if (index <= -1)
                {
                    return;
                }

                if (index <= this.intface.LastSavedTemporaryElements.Count - 1)
                {
                    graphics = this.intface.LastSavedTemporaryElements[index];
                    if (graphics != null)
                    {
                        // Appended without any range or duplicate check; the caller supplies the
                        // node index that the matching undo removed.
                        graphics.nodes.Add(redonodeindex);
                    }
                }

                intface.RedrawMap(RedrawMapMode.InDetail);
            }
        }

        #endregion
    }
}
