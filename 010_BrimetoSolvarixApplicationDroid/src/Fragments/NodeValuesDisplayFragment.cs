/*
 * An Android fragment that shows one stored node's values as form elements and writes edited
 * values back to the store. The subclass sets the node index in its constructor and fills
 * `_elements` in `OnCreate` before calling the base `OnCreate`. `OnResume` then hands those
 * elements to the child list fragment and locks fields based on dependencies, calibration
 * membership, `pnr_index` and point type. `SaveChanges` walks the same elements by their
 * `InputFieldTypes` tag and sends each changed value to `PointManagement`, comparing against the
 * display strings and numbers captured when the elements were built.
 */
using Android.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Tools;
using Brimeto.OBVANEX.Dialog.Droid;
using Brimeto.OBVANEX.Elements;
using Xamarin.Essentials;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    /// <summary>
    /// Base form for node values. Derived classes must set `_nodeIdx` and fill `_elements` before
    /// `OnResume` runs, because both `OnResume` and `SaveChanges` iterate `_elements` without
    /// building it.
    /// </summary>
    public class NodeValuesDisplayFragment : SolvarixFragment
    {
        protected readonly IDiagnostics.IDiagnostics _diagnostics;
        protected readonly ICoordinateSystemManager _coordinateSystemManager;
        protected readonly ISolvarix _solvarix;
        public View _view = null;
        protected List<Element> _elements;
        protected int _nodeIdx = -1;
        /// <summary>
        /// The strings captured at creation (`pnr`, `code`, `alt` and the others) are the baseline
        /// that `SaveChanges` compares entered text against to decide whether anything changed.
        /// </summary>
        protected string pnr = string.Empty;
        protected string code = string.Empty;
        protected Core.Model.TypesAndEnums.coord coordinate = Brimeto.Solvarix.Core.Model.TypesAndEnums.coord.Invalid;
        protected string alt = string.Empty;
        protected string northing = string.Empty;
        protected string easting = string.Empty;
        protected string type = string.Empty;
        protected DateTime dateTime = DateTime.MinValue;
        protected IStore _store;
        protected PointType PointType;
        protected freenode freeNode;
        /// <summary>
        /// Antenna height in metres that `SaveChanges` compares the converted entry against, using
        /// a 0.001 tolerance.
        /// </summary>
        protected double antht;
        private List<Field> fields = new List<Field>();

        public NodeValuesDisplayFragment()
        {
            // Services are resolved once at construction, and `_store` is taken from `_solvarix`
            // here, so the subclass can read node data in `OnCreate`.
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
            _solvarix = DependencyManager.Get<ISolvarix>();
            _store = _solvarix.Store;
        }

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _diagnostics.CommonDiagnostics("Edit node: start", DiagnosticsLevel.Debug);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // The base view is kept as a fallback: if inflating the layout throws, the error is
            // logged and the base result is returned instead.
            _view = base.OnCreateView(inflater, container, savedInstanceState);
            try
            {
                _view = inflater.Inflate(Resource.Layout.nodevalues_display123, container, false);
            }
            catch (Exception e)
            {
                _diagnostics.CommonDiagnostics(e, "NodeValuesDisplayFragment.OnCreateView", DiagnosticsLevel.Debug);
            }
            return _view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // The elements must be registered with the child list fragment before the lock rules
            // below run, because `Fields` is read from that fragment afterwards.
            DialogListFragment.AddElements(_elements);
            List<int> pointsLinkedToNodeId = new List<int>();
            // Collects the points that depend on this node. A node that is part of a calibration
            // is added itself, so its antenna height and height get locked as well.
            _store.ListAllDependencies(_nodeIdx, ref pointsLinkedToNodeId, false);
            if (_store.IndexInCalibration(_nodeIdx))
            {
                pointsLinkedToNodeId.Add(_nodeIdx);
            }
            // `node` may be null when the index has no free node. In that case the point number
            // and code stay editable.
            freenode node = _store.GetAnyFreenode(_nodeIdx);
            foreach (var element in _elements)
            {
                if (element != null && element.Tag != null)
                {
                    switch ((InputFieldTypes)element.Tag)
                    {
                        // Coordinates, type and date are always display-only on this form.
                        case InputFieldTypes.Easting:
                        case InputFieldTypes.Northing:
                        case InputFieldTypes.Type:
                        case InputFieldTypes.DateTime:
                            {
                                element.ReadOnly = true; break;
                            }
                        case InputFieldTypes.Code:
                        case InputFieldTypes.Pointnumber:
                            {
                                // Point number and code are locked only when the node exists and
                                // has `pnr_index` -1. The `break` runs in either case, so no
                                // fall-through happens.
                                if (node != null && node.pnr_index == -1)
                                    element.ReadOnly = true; break;
                            }
                    }

                    // When anything depends on the node, or the node belongs to a calibration,
                    // antenna height and altitude are locked. A warning toast is sent once for
                    // each such element, so two locked fields produce two notifications.
                    if (pointsLinkedToNodeId != null && pointsLinkedToNodeId.Count > 0)
                    {
                        switch ((InputFieldTypes)element.Tag)
                        {
                            case InputFieldTypes.AntennaHeight:
                            case InputFieldTypes.Altitude:
                                {
                                    _solvarix.SendNotification(Resources.GetString(Resource.String.enableEditing), ToastType.Warning);
                                    element.ReadOnly = true;
                                }
                                break;
                        }
                    }
                    // Altitude stays editable only for free nodes. Every other point type gets it
                    // locked, even when nothing depends on the node.
                    if (PointType != PointType.FreeNode)
                    {
                        if ((InputFieldTypes)element.Tag == InputFieldTypes.Altitude)
                        {
                            element.ReadOnly = true;
                        }
                    }
                }
            }
            fields = DialogListFragment.Fields;
            // The private overload walks nested group fields recursively. Leaf fields are visited
            // but nothing is done with them.
            fields?.ForEach(OnResume);
        }

        public override void OnPause()
        {
            base.OnPause();
            // Null-conditional because the child list fragment may not be found while the fragment
            // is being paused.
            DialogListFragment?.Fields?.ForEach(OnPause);
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Saves the changed done to the SolvaRix Store NodeRecord values
        /// </summary>
        /// <returns>True if all changes are saved</returns>
        public bool SaveChanges()
        {
            // Commits the value still being edited in the focused field into its element, so the
            // loop below reads the latest text.
            DialogListFragment.SaveAndClearFocusedField();

            _diagnostics.CommonDiagnostics("Edit node: save", DiagnosticsLevel.Debug);

            // Iterate over all fields (Solvarix Store function is using for the saveing process)
            foreach (Element element in _elements)
            {
                if (element == null || element.Tag == null)
                    continue;

                // Check the fields tag (tag is set to differ the field type)
                switch ((InputFieldTypes)element.Tag)
                {
                    // Save the point number
                    case InputFieldTypes.Pointnumber:
                        // Each case has its own try/catch. A failure is logged and the loop moves
                        // on, so later fields are still saved and the method can still return
                        // true.
                        try
                        {
                            string enteredPointNumber = element.Value as string;
                            if (enteredPointNumber != null)
                            {
                                // The plain string comparison against `pnr` means only changed
                                // text reaches the store. Entering the same number again skips the
                                // rename and the redraw.
                                if (!enteredPointNumber.Equals(pnr))
                                {
                                    // Store the changes in the SolvaRix Store
                                    if (_store.PointManagement.EditPointNumber(enteredPointNumber, _nodeIdx) == EditdataValues.OK)
                                    {
                                        Model.Instance.ApplicationManager.iSolvarix.RedrawNode(_nodeIdx);
                                    }
                                    else
                                    {
                                        // A rejected rename stops the whole save at once. Elements
                                        // after the point number in `_elements` are not written,
                                        // and the caller gets false.
                                        _solvarix.SendNotification(Resources.GetString(Resource.String.InUse), ToastType.Warning);
                                        return false;
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            _diagnostics.CommonDiagnostics(e, "", DiagnosticsLevel.Debug);
                        }
                        break;
                    // Save the code
                    case InputFieldTypes.Code:
                        try
                        {
                            // Value history is saved on a background task and not awaited, so the
                            // store update below does not wait for it.
                            EntryElement? field = element as EntryElement;
                            if (field != null)
                                Task.Run(field.SaveValueToHistory);

                            string enteredCode = element.Value as string;
                            if (enteredCode != null)
                            {
                                if (!enteredCode.Equals(code))
                                {
                                    // The code is passed as a one-item notes list, the shape
                                    // `EditPointCodeAndNotes` takes.
                                    List<string> notesList = new List<string>();
                                    notesList.Add(enteredCode);

                                    // Store the changes in the SolvaRix Store
                                    _store.PointManagement.EditPointCodeAndNotes(notesList, _nodeIdx);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            _diagnostics.CommonDiagnostics(e, "", DiagnosticsLevel.Debug);
                        }
                        break;
                    // Save the antenna height of the point
                    case InputFieldTypes.AntennaHeight:
                        try
                        {
                            EntryElement? field = element as EntryElement;
                            if (field != null)
                                Task.Run(field.SaveValueToHistory);

                            string enteredAnth = element.Value as string;
                            if (enteredAnth != null)
                            {
                                double antennaHeight;
                                // The entry is parsed and then converted from the application
                                // distance unit to metres, so the comparison with `antht` is made
                                // in metres.
                                enteredAnth.ConvertToDouble(out antennaHeight);
                                antennaHeight = Core.Tools.SolvarixUnits.ConvertToMetres(antennaHeight,
                                    Model.Instance.UnitManager.distanceunit);

                                // Changes of 0.001 m or less are ignored. For example, 1.5005
                                // against 1.5 differs by 0.0005 and is not saved, while 1.502 is.
                                if (Math.Abs(antht - antennaHeight) > 0.001)
                                {
                                    _store.PointManagement.EditGPSAntenna(antennaHeight, _nodeIdx);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            _diagnostics.CommonDiagnostics(e, "", DiagnosticsLevel.Debug);
                        }
                        break;
                    // Save the altitude of the point
                    case InputFieldTypes.Altitude:
                        try
                        {
                            string enteredAlt = element.Value as string;
                            if (enteredAlt != null)
                            {
                                // Altitude is compared as text with the 3-decimal display string.
                                // Typing "12.3" where "12.300" was shown counts as a change and is
                                // saved, even though the value is the same.
                                if (!enteredAlt.Equals(alt))
                                {
                                    double enteredAltitude;
                                    enteredAlt.ConvertToDouble(out enteredAltitude);
                                    // Altitude uses the coordinate system's vertical unit rather
                                    // than the distance unit used for antenna height, matching how
                                    // it was formatted for display.
                                    enteredAltitude = Core.Tools.SolvarixUnits.ConvertToMetres(enteredAltitude,
                                        _coordinateSystemManager.crsVerticallUnit);

                                    // Store the changes in the SolvaRix Store
                                    _store.PointManagement.EditPointAltitude(enteredAltitude, _nodeIdx);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            _diagnostics.CommonDiagnostics(e, "", DiagnosticsLevel.Debug);
                        }
                        break;
                }
            }
            return true;
        }
        /// <summary>
        /// Looked up by id on every access, so it yields null if the child fragment with id `dlf`
        /// is not present or is of another type.
        /// </summary>
        private DialogListFragment? DialogListFragment =>
           ChildFragmentManager.FindFragmentById(Resource.Id.dlf) as DialogListFragment;

        private void OnPause(Field v)
        {
            if (v is GroupField g)
            {
                g.ChildFields.ForEach(OnPause);
            }
        }
        private void OnResume(Field v)
        {
            if (v is GroupField g)
            {
                g.ChildFields.ForEach(OnResume);
            }
        }
    }
    /// <summary>
    /// Form for a single node chosen by store index, which fills `_elements` with point number,
    /// code, coordinates, type and date.
    /// </summary>
    public class NodeValuesDisplayFragmentFreeNode : NodeValuesDisplayFragment
    {
        public NodeValuesDisplayFragmentFreeNode(int index) : base()
        {
            // Set before `OnCreate`, which reads the store at this index to build the elements.
            _nodeIdx = index;
        }

        public override void OnCreate(Android.OS.Bundle bundle)
        {
            try
            {
                // Starts as an empty list, so an invalid index or an exception below leaves a form
                // with no elements rather than a null list.
                _elements = new List<Element>();
                if (_store.IsValidNodeIndex(_nodeIdx))
                {
                    pnr = _store.GetPointDataFromNodeIndexOrResectionFixed(_nodeIdx, true, false);
                    code = _store.GetPointDataFromNodeIndexOrResectionFixed(_nodeIdx, false, false);
                    coordinate = _store.coordAtIndex(_nodeIdx);
                    // Formats the coordinate into `easting`, `northing` and `alt` with 3 decimals
                    // in the coordinate system's units. `SaveChanges` later compares against this
                    // altitude string.
                    SolvarixString.DisplayCoordinates(coordinate, _coordinateSystemManager.crsHorizontalUnit,
                            _coordinateSystemManager.crsVerticallUnit, 3, ref easting, ref northing, ref alt);
                    type = SolvarixString.getnodename(coordinate.type);
                    freeNode = _store.GetAnyFreenode(_nodeIdx);
                    // The point type comes from the free node's `mytype`. `OnResume` uses it to
                    // decide whether altitude is editable.
                    PointType = (PointType)freeNode.mytype;
                    dateTime = freeNode.datetime();

                    Element[] elements =
                    {
                        new EntryElement("NodeRecord", Resources.GetString(Resource.String.field_POINT_NO), pnr)
                        {
                            // Each element's `Tag` carries its `InputFieldTypes` value. The
                            // switches in `OnResume` and `SaveChanges` dispatch on these tags, and
                            // elements without a tag are skipped.
                            Tag = InputFieldTypes.Pointnumber,
                            MaxLength = 255
                        },
                        new EntryElement("NodeRecord", Resources.GetString(Resource.String.CODE_TITLE), code)
                        {
                            Tag = InputFieldTypes.Code,
                            MaxLength = 255,
                            ColumnName = "NodeCode"
                        },
                        new EntryElement("NodeRecord", Resources.GetString(Resource.String.easting), easting)
                        {
                            Tag = InputFieldTypes.Easting,
                            EntryType = EntryElement.Type.Double
                        },
                        new EntryElement("NodeRecord", Resources.GetString(Resource.String.field_NORTHING), northing)
                        {
                            Tag = InputFieldTypes.Northing,
                            EntryType = EntryElement.Type.Double
                        },
                        new EntryElement("NodeRecord", Resources.GetString(Resource.String.field_ALTITUDE), alt)
                        {
                            Tag = InputFieldTypes.Altitude,
                            EntryType = EntryElement.Type.Double
                        },
                        new EntryElement("NodeRecord", Resources.GetString(Resource.String.TYPE_TITLE), type)
                        {
                            Tag = InputFieldTypes.Type,
                            EntryType = EntryElement.Type.Double
                        },
                        new DateTimeElement(Resources.GetString(Resource.String.field_DATE_UPPER_CASE), dateTime, string.Empty, null, null, false)
                        {
                            Tag = InputFieldTypes.DateTime,
                        },
                    };
                    _elements = elements.ToList();
                }
            }
            catch (Exception e)
            {
                _diagnostics.CommonDiagnostics(e, "", DiagnosticsLevel.Debug);
            }
            // Called after the elements are built, and also after a logged failure, so the base
            // lifecycle always runs.
            base.OnCreate(bundle);
        }
    }
}
