/*
 * Provides an Android dialog for adding, copying or editing one feature-code definition, working
 * directly on the EscodeDefinition object the caller hands in. Before showing it, the caller sets
 * Mode, OriginalEscodeDefinition, EscodeDefinition and RefreshHandler. OnCreateView finds the
 * controls, wires their handlers and fills them through RefreshView. Each picker button opens a
 * RadioBox. The chosen index comes back on the solvarix GeneralSignalPlusEvent, which is
 * subscribed between OnStart and OnStop and forwarded to the main thread. There it is routed by
 * signal to a Select method, which changes the definition and calls RefreshView again. OK
 * validates the name and group, creates a missing group, then adds or updates the feature in the
 * store before dismissing and calling RefreshHandler.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Escode;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid.Dialogs {
    public partial class IFeatureEditDialog : InSphereDialogFragment {
        /// <summary>
        /// Reports exceptions raised while a picker result is applied, and records an event after a
        /// successful save.
        /// </summary>
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
        private readonly IToastManager toastManager;
        /// <summary>
        /// Supplies every Store list the pickers show and the event that carries picker results
        /// back to this dialog.
        /// </summary>
        private readonly ISolvarix solvarix;
        /// <summary>
        /// Picks the dialog title in OnCreateView, and decides whether OK adds a new feature model
        /// or updates an existing one.
        /// </summary>
        private iFeatureACEmode mode;
        /// <summary>
        /// The definition as it was before editing. In Edit mode it and its group name tell
        /// UpdateFeatureModel which entry to replace. In Copy mode the new name must differ from
        /// its name.
        /// </summary>
        private EscodeDefinition originalEscodeDefinition;
        /// <summary>
        /// The working definition that every handler changes in place. OnCreateView creates an
        /// empty one when the caller supplied none.
        /// </summary>
        private EscodeDefinition escodeDefinition;
        /// <summary>
        /// Invoked with true only after OK has saved and dismissed the dialog.
        /// </summary>
        private Action<bool>      refreshHandler;
        private View              rootView;
        private Button groupButton;
        private Button geometryButton;
        private Button gisButton;
        private Button graphicButton;
        private Button layerButton;
        private Button styleButton;
        private Button areaStyleButton;
        private EditText          nameEditText;
        private EditText          defaultPointCodeEditText;
        private EditText          heightEditText;
        private EditText          widthEditText;
        private EditText          rotationEditText;
        private TextView          widthLabelTextView;
        private TextView          heightLabelTextView;
        private TextView          rotationLabelTextView;
        private TextView          styleLabelTextView;
        private TextView          styleCaptionTextView;
        private TextView          styleValueTextView;
        private TextView          areaStyleLabelTextView;
        private RelativeLayout    styleLayout;
        private RelativeLayout    areaStyleLayout;

        /// <summary>
        /// The getters of these four properties are private, so outside code can only set them.
        /// Mode has to be set before the view is built, because OnCreateView reads it to choose the
        /// title.
        /// </summary>
        public iFeatureACEmode Mode {
            private get { return mode; }
            set { mode = value; }
        }

        public EscodeDefinition OriginalEscodeDefinition {
            private get { return originalEscodeDefinition; }
            set { originalEscodeDefinition = value; }
        }

        public EscodeDefinition EscodeDefinition {
            private get { return escodeDefinition; }
            set { escodeDefinition = value; }
        }

        public Action<bool> RefreshHandler {
            private get { return refreshHandler; }
            set { refreshHandler = value; }
        }

        /// <summary>
        /// Lists every EscodeFeature value in enum order. HandleGeneralSignal casts the chosen
        /// index straight back to EscodeFeature, so the two line up only while each member's value
        /// equals its position in this list.
        /// </summary>
        private List<EscodeFeature> FeatureTypes => new List<EscodeFeature>((EscodeFeature[])Enum.GetValues(typeof(EscodeFeature)));

        /// <summary>
        /// Builds the store's group names with one extra entry appended last. SelectGroup treats
        /// that last index as a request to type a new group. With no groups in the store the list
        /// holds only that entry, and OnGroupButtonClick goes straight to text entry.
        /// </summary>
        private List<string> GroupNames {
            get {
                var names = solvarix.Store.FeatureGroupModelList.Select(model => model.Name).ToList();
                // This entry must stay last, because SelectGroup identifies it by index + 1 ==
                // Count.
                names.Add(Resources.GetString(2131625322));
                return names;
            }
        }

        /// <summary>
        /// Shows only the GIS definitions whose GeometryType matches the current feature type,
        /// compared exactly and case-sensitively. For example, a Line feature keeps only models
        /// with GeometryType "Linear Group", while a feature type outside the three cases keeps
        /// every model.
        /// </summary>
        private List<string> GisNames {
            get {
                string geometryType = null;
                switch (EscodeDefinition.FeatureType)
                {
                case EscodeFeature.Point:
                    geometryType = "Symbol";
                    break;
                case EscodeFeature.Line:
                    geometryType = "Linear Group";
                    break;
                case EscodeFeature.Area:
                    geometryType = "Area Group";
                    break;
                }
                IEnumerable<GisDefinitionModel> models = solvarix.Store.GisDefinitionModelList;
                if (!string.IsNullOrEmpty(geometryType))
                    models = models.Where(model => string.Equals(geometryType, model.GeometryType));
                List<string> names = models.Select(model => model.Name).ToList();
                // Index 0 is reserved. SelectGis maps it to an empty GIS name, and RefreshView
                // shows it whenever GISname is empty.
                names.Insert(0, Resources.GetString(2131625325));
                return names;
            }
        }

        /// <summary>
        /// Matches GraphicTypes position for position, so an index chosen from these labels maps
        /// back through GraphicTypes[index].
        /// </summary>
        private List<string> GraphicTypeNames => GraphicTypes.Select(GetGraphicTypeText).ToList();

        /// <summary>
        /// Returns the graphic types allowed for the current feature type. Area gets the Line set
        /// without Line itself, and any other feature type gets only NoGraphic. ChangeFeatureType
        /// relies on this list to detect a graphic type left over from the old feature type.
        /// </summary>
        private List<EscodeType> GraphicTypes {
            get {
                switch (EscodeDefinition.FeatureType)
                {
                case EscodeFeature.Point:
                    return new List<EscodeType>
                           {
                               EscodeType.Point, EscodeType.Symbol1, EscodeType.Symbol2, EscodeType.Text
                           };
                case EscodeFeature.Line:
                    return new List<EscodeType>
                           {
                               EscodeType.Arc, EscodeType.Circle1, EscodeType.Circle2, EscodeType.Circle3,
                               EscodeType.Line, EscodeType.Curve, EscodeType.PolyLine,
                               EscodeType.Rectangle2, EscodeType.Rectangle3
                           };
                case EscodeFeature.Area:
                    return new List<EscodeType>
                           {
                               EscodeType.Arc, EscodeType.Circle1, EscodeType.Circle2, EscodeType.Circle3,
                               EscodeType.Curve, EscodeType.PolyLine, EscodeType.Rectangle2,
                               EscodeType.Rectangle3
                           };
                default:
                    return new List<EscodeType>
                           {
                               EscodeType.NoGraphic
                           };
                }
            }
        }

        /// <summary>
        /// Holds layer names as the store keeps them. The definition stores a layer as "@@" plus
        /// the lowercased name, so comparisons against these names strip "@" and ignore case.
        /// </summary>
        private List<string> LayerNames {
            get {
                return
                    solvarix.Store.LayerModelList.Select(model => model.Name).ToList();
            }
        }

        /// <summary>
        /// Includes a style when its name starts with "P_" (case-sensitive) or when it is a
        /// StylePointModel, in store order. The list is rebuilt on every access, and the picker
        /// index only makes sense against this same list.
        /// </summary>
        private List<string> PointStyleNames {
            get {
                var names = new List<string>();
                names.AddRange(from style in solvarix.Store.StyleModelList
                               where style.Name.StartsWith("P_") ||
                                     style is StylePointModel
                               select style.Name);
                return names;
            }
        }

        private List<string> LineStyleNames {
            get {
                var names = new List<string>();
                names.AddRange(from style in solvarix.Store.StyleModelList
                               where style.Name.StartsWith("L_") ||
                                     style is StylePolyLineModel
                               select style.Name);
                return names;
            }
        }

        /// <summary>
        /// Selects styles named with "A_" or typed as StyleAreaModel. SelectAreaStyle indexes into
        /// this same list.
        /// </summary>
        private List<string> AreaStyleNames {
            get {
                return (from style in solvarix.Store.StyleModelList
                        where style.Name.StartsWith("A_") ||
                              style is StyleAreaModel
                        select style.Name).ToList();
            }
        }

        /// <summary>
        /// Selects styles named with "T_" or typed as StyleTextModel, for Text graphics.
        /// </summary>
        private List<string> TextStyleNames {
            get {
                return (from style in solvarix.Store.StyleModelList
                        where style.Name.StartsWith("T_") ||
                              style is StyleTextModel
                        select style.Name).ToList();
            }
        }

        private List<string> SymbolNames {
            get {
                return solvarix.Store.SymbolModelList.Select(symbol => symbol.Name).ToList();
            }
        }

        /// <summary>
        /// Resolves the diagnostics and toast services from DependencyManager and takes solvarix
        /// from the global model instance. Nearly every list property and handler goes through
        /// these read-only fields.
        /// </summary>
        public IFeatureEditDialog () {
            diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics> ();
            toastManager = DependencyManager.Get<Brimeto.Solvarix.Interfaces.IToastManager> ();
            solvarix = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix;
        }

        public override void ReferenceStrings ()
        {
        }

        /// <summary>
        /// Subscribing here and removing the handler in OnStop keeps the two balanced over repeated
        /// start and stop cycles, so the handler is attached at most once and picker results arrive
        /// only while the dialog is started.
        /// </summary>
        public override void OnStart ()
        {
            base.OnStart ();
            solvarix.GeneralSignalPlusEvent += OnGeneralSignalPlus;
        }

        public override void OnStop ()
        {
            base.OnStop ();
            solvarix.GeneralSignalPlusEvent -= OnGeneralSignalPlus;
        }

        /// <summary>
        /// Attaches a key listener that gets a reference back to this dialog through OurBoss.
        /// </summary>
        public override Android.App.Dialog OnCreateDialog (Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);
            var keyListener = new OurOnKeyListener
                     {
                         OurBoss = this
                     };

            dialog.SetOnKeyListener(keyListener);
            return dialog;
        }

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            // Any mode other than the three listed leaves the title as it is.
            switch (Mode) {
            case iFeatureACEmode.Add:
                Dialog.SetTitle (Resources.GetString (2131624639));
                break;
            case iFeatureACEmode.Copy:
                Dialog.SetTitle (Resources.GetString (2131624742));
                break;
            case iFeatureACEmode.Edit:
                Dialog.SetTitle (Resources.GetString (2131624746));
                break;
            }
            // The base view is replaced at once by the inflated layout. Only the inflated view is
            // searched for controls and returned.
            rootView = base.OnCreateView (inflater, container, savedInstanceState);
            rootView = inflater.Inflate (2131427420, container, false);

            groupButton = rootView.FindViewById<Button> (2131231813);
            geometryButton   = rootView.FindViewById<Button>(2131231814);
            gisButton   = rootView.FindViewById<Button>(2131231811);
            graphicButton = rootView.FindViewById<Button> (2131231810);
            layerButton  = rootView.FindViewById<Button>(2131231812);
            styleButton = rootView.FindViewById<Button>(2131231815);
            areaStyleButton  = rootView.FindViewById<Button>(2131231809);
            nameEditText = rootView.FindViewById<EditText> (2131231819);
            defaultPointCodeEditText = rootView.FindViewById<EditText> (2131231817);
            heightEditText = rootView.FindViewById<EditText> (2131231818);
            widthEditText = rootView.FindViewById<EditText> (2131231821);
            rotationEditText = rootView.FindViewById<EditText> (2131231820);
            widthLabelTextView = rootView.FindViewById<TextView> (2131231827);
            heightLabelTextView = rootView.FindViewById<TextView> (2131231828);
            rotationLabelTextView = rootView.FindViewById<TextView> (2131231829);
            styleLabelTextView = rootView.FindViewById<TextView> (2131231836);
            styleCaptionTextView = rootView.FindViewById<TextView> (2131231807);
            styleValueTextView = rootView.FindViewById<TextView> (2131231808);
            areaStyleLabelTextView = rootView.FindViewById<TextView>(2131231806);
            styleLayout = rootView.FindViewById<RelativeLayout> (2131231823);
            areaStyleLayout = rootView.FindViewById<RelativeLayout>(2131231822);
            groupButton.Click += OnGroupButtonClick;
            geometryButton.Click   += OnGeometryButtonClick;
            gisButton.Click   += OnGisButtonClick;
            graphicButton.Click += OnGraphicButtonClick;
            layerButton.Click    += OnLayerButtonClick;
            styleButton.Click   += OnStyleButtonClick;
            areaStyleButton.Click  += OnAreaStyleButtonClick;
            // These TextChanged handlers are wired before RefreshView runs. The texts RefreshView
            // sets therefore fire them, and they write the shown values back into
            // EscodeDefinition.
            nameEditText.TextChanged += OnNameTextChanged;
            defaultPointCodeEditText.TextChanged  += OnDefaultPointCodeTextChanged;
            heightEditText.TextChanged  += OnHeightTextChanged;
            widthEditText.TextChanged  += OnWidthTextChanged;
            rotationEditText.TextChanged  += OnRotationTextChanged;
            rootView.FindViewById<Button> (2131231825).Click += OnOkClick;
            rootView.FindViewById<Button> (2131231816).Click += OnCancelClick;
            // Must run before RefreshView, because RefreshView and the TextChanged handlers it
            // triggers dereference EscodeDefinition.
            if (EscodeDefinition == null)
                EscodeDefinition = new EscodeDefinition ();
            RefreshView ();
            return rootView;
        }

        /// <summary>
        /// Preselects the current GIS name by exact match. An empty or unknown GISname matches
        /// nothing and falls back to index 0, the reserved entry. The RadioBox receives the signal
        /// that later brings the chosen index to HandleGeneralSignal.
        /// </summary>
        private void OnGisButtonClick (object sender, EventArgs args) {
            var names = GisNames;
            if (names.Count <= 0)
                return;
            var index = names.FindIndex (new Predicate<string> (IsCurrentGis));
            if (index < 0)
                index = 0;
            var radioBox = new RadioBox (Activity, Resources.GetString (2131625314), names, index,
                                   GeneralSignalPlus.RadioBoxGisSelection);
        }

        private void OnGeometryButtonClick (object sender, EventArgs args) {
            // The preselected index is the current feature type's position in enum order, and 0
            // when it is absent.
            var index = FeatureTypes.FindIndex (new Predicate<EscodeFeature> (IsCurrentFeatureType));
            if (index < 0)
                index = 0;
            var names = FeatureTypes.Select (GetFeatureTypeText).ToList ();
            var radioBox = new RadioBox (Activity, Resources.GetString (2131625311), names, index,
                                   GeneralSignalPlus.RadioBoxGeometrySelection);
        }

        private void OnGraphicButtonClick (object sender, EventArgs args) {
            // Looks the current graphic type up in the list for the current feature type. A type
            // from another feature type's list is not found and falls back to the first entry.
            var index = GraphicTypes.FindIndex (new Predicate<EscodeType> (IsCurrentGraphicType));
            if (index < 0)
                index = 0;
            var radioBox = new RadioBox (Activity, Resources.GetString (2131625313), GraphicTypeNames, index,
                                   GeneralSignalPlus.RadioBoxGraphicSelection);
        }

        /// <summary>
        /// With no layers nothing happens. With exactly one, the button only shows that name and no
        /// picker opens; EscodeDefinition.LayerName is not changed on this path.
        /// </summary>
        private void OnLayerButtonClick (object sender, EventArgs args) {
            if (LayerNames.Count <= 0)
                return;
            if (LayerNames.Count == 1)
            {
                if (layerButton != null)
                    layerButton.SetText(LayerNames [0], TextView.BufferType.Normal);
                return;
            }
            var index = LayerNames.FindIndex (new Predicate<string> (IsCurrentLayer));
            if (index < 0)
                index = 0;
            var radioBox = new RadioBox (Activity, Resources.GetString (2131625316), LayerNames, index,
                                   GeneralSignalPlus.RadioBoxLayerSelection);
        }

        private void OnStyleButtonClick (object sender, EventArgs args) {
            string title;
            List<string> styleNames;
            // Chooses the list by graphic type. Text uses text styles; the listed line-like types
            // plus NoGraphic and Linear use line styles; everything else, including Point, Symbol1
            // and Symbol2, uses point styles.
            switch (EscodeDefinition.DefaultGraphic)
            {
            case EscodeType.Text:
                title = Resources.GetString(2131625323);
                styleNames = TextStyleNames;
                break;
            case EscodeType.Line:
            case EscodeType.PolyLine:
            case EscodeType.Curve:
            case EscodeType.Arc:
            case EscodeType.Circle1:
            case EscodeType.Circle2:
            case EscodeType.Circle3:
            case EscodeType.Rectangle2:
            case EscodeType.Rectangle3:
            case EscodeType.NoGraphic:
            case EscodeType.Linear:
                title = Resources.GetString(2131625317);
                styleNames = LineStyleNames;
                break;
            default:
                title = Resources.GetString(2131625318);
                styleNames = PointStyleNames;
                break;
            }
            var styleName = EscodeDefinition.StyleName;
            // Strips every "@" from the stored name and compares ignoring case. For example,
            // "@@p_tree" preselects "P_Tree", and no match falls back to index 0.
            var index = styleNames.FindIndex(name => string.Equals(name, styleName.Replace("@", ""),
                                                                     StringComparison.InvariantCultureIgnoreCase));
            if (index < 0)
                index = 0;
            var radioBox = new RadioBox(Activity, title, styleNames, index, GeneralSignalPlus.RadioBoxStyleSelection);
        }

        private void OnAreaStyleButtonClick (object sender, EventArgs args) {
            var title = Resources.GetString (2131625309);
            var styleNames = AreaStyleNames;
            var areaStyleName = EscodeDefinition.AreaStyleName;
            // Works like the style lookup but against AreaStyleName and the area style list.
            // SelectAreaStyle reads its result.
            var index = styleNames.FindIndex (name => string.Equals (name, areaStyleName.Replace ("@", ""),
                                                                      StringComparison.InvariantCultureIgnoreCase));
            if (index < 0)
                index = 0;
            var radioBox = new RadioBox (Activity, title, styleNames, index, GeneralSignalPlus.RadioBoxAreaStyleSelection);
        }

        private void OnGroupButtonClick (object sender, EventArgs args) {
            if (GroupNames.Count <= 0)
                return;
            // A count of 1 means the store has no groups and the list holds only the appended
            // entry, so a text keypad opens and reports to OnNewGroupEntered.
            if (GroupNames.Count == 1) {
                var transaction = ParentFragmentManager.BeginTransaction ();
                new keypad_text (Resources.GetString (2131625339), "",
                                 OnNewGroupEntered).Show (transaction, "keypad_text_dialog");
                return;
            }
            var index = GroupNames.FindIndex (new Predicate<string> (IsCurrentGroup));
            if (index < 0)
                index = 0;
            var radioBox =
                new RadioBox (Activity, Resources.GetString (2131624965), GroupNames, index,
                              GeneralSignalPlus.RadioBoxGroupSelection);
        }

        /// <summary>
        /// The event can be raised off the UI thread. BeginInvokeOnMainThread queues the handling
        /// onto the main thread, where the view updates in the Select methods have to run.
        /// </summary>
        private void OnGeneralSignalPlus (object sender, GeneralSignalPlusEventArgs args) {
            MainThread.BeginInvokeOnMainThread (() => HandleGeneralSignal (args));
        }

        private void HandleGeneralSignal (GeneralSignalPlusEventArgs args) {
            // Signals whose data is not a RadioBoxResult are ignored, as are signals that match no
            // case below.
            if (!(args.data is RadioBoxResult result))
                return;
            // An exception while applying a choice, such as an index outside a list that changed
            // since the picker opened, is logged at High level rather than thrown out of the
            // main-thread callback.
            try {
                switch (args.Signal) {
                case GeneralSignalPlus.RadioBoxGroupSelection:
                    SelectGroup (result.selindex);
                    break;
                case GeneralSignalPlus.RadioBoxGisSelection:
                    SelectGis (result.selindex);
                    break;
                case GeneralSignalPlus.RadioBoxLayerSelection:
                    SelectLayer (result.selindex);
                    break;
                case GeneralSignalPlus.RadioBoxGeometrySelection:
                    // Valid only because the geometry picker listed FeatureTypes in enum order.
                    ChangeFeatureType ((EscodeFeature) result.selindex);
                    break;
                case GeneralSignalPlus.RadioBoxGraphicSelection:
                    SelectGraphicType (result.selindex);
                    break;
                case GeneralSignalPlus.RadioBoxStyleSelection:
                    SelectStyle (result.selindex);
                    break;
                case GeneralSignalPlus.RadioBoxAreaStyleSelection:
                    SelectAreaStyle (result.selindex);
                    break;
                }
            }
            catch (Exception exception) {
                diagnostics.CommonDiagnostics (exception, "", DiagnosticsLevel.High);
            }
        }

        private void ChangeFeatureType (EscodeFeature featureType) {
            // Choosing the current feature type again changes nothing and skips the refresh.
            if (featureType == EscodeDefinition.FeatureType)
                return;
            EscodeDefinition.FeatureType = featureType;
            var graphicType = EscodeDefinition.DefaultGraphic;
            // Changing the feature type can leave a graphic type that belongs to the old type. In
            // that case a default is substituted: Point for a point, Arc (the first of the list) for a
            // linear or area feature. GraphicTypes is read after FeatureType has been assigned, so it reflects
            // the new type.
            if (!GraphicTypes.Contains(graphicType))
                graphicType = EscodeType.NoGraphic;
            // For example, switching a Point feature with Symbol1 to Line: Symbol1 is not in the
            // Line list, so it becomes NoGraphic and then Arc. Only the Point case also calls
            // IFE_ChangeFeatureType; Line and Area rely on the direct assignment above.
            switch (featureType)
            {
            case EscodeFeature.Point:
                EscodeDefinition.IFE_ChangeFeatureType(EscodeFeature.Point);
                if (graphicType == EscodeType.NoGraphic)
                    EscodeDefinition.IFE_ChangeDefGraphicType(EscodeType.Point);
                break;
            case EscodeFeature.Line:
            case EscodeFeature.Area:
                if (graphicType == EscodeType.NoGraphic)
                    EscodeDefinition.IFE_ChangeDefGraphicType(EscodeType.Arc);
                break;
            }
            RefreshView ();
        }

        private void SelectGroup (int index) {
            // The last index is the appended entry from GroupNames. It opens the text keypad
            // instead of picking an existing group.
            if (index + 1 == GroupNames.Count) {
                var transaction = ParentFragmentManager.BeginTransaction ();
                new keypad_text (Resources.GetString (2131625339), "",
                                 OnNewGroupEntered).Show (transaction, "keypad_text_dialog");
                return;
            }
            EscodeDefinition.GroupName = GroupNames [index];
            RefreshView ();
        }

        private void SelectGis (int index) {
            var gisName = GisNames [index];
            // Index 0 clears the GIS name. Other names are stored exactly as listed, with no "@@"
            // prefix, unlike layers and styles.
            EscodeDefinition.IFE_ChangeGISName(index == 0 ? "" : gisName);
            RefreshView ();
        }

        private void SelectGraphicType (int index) {
            var graphicType = GraphicTypes [index];
            EscodeDefinition.IFE_ChangeDefGraphicType (graphicType);
            // After the graphic type changes, the symbol is taken again from the current style
            // when that style is a point style, so Symbol1 or Symbol2 pick up that style's symbol.
            UpdateStyleSymbol (EscodeDefinition.StyleName.Replace ("@", ""));
            RefreshView ();
        }

        private void SelectLayer (int index) {
            // Layers are stored in the "@@" plus lowercase form; for example, "Roads" becomes
            // "@@roads".
            var layerName = "@@" + LayerNames [index].ToLowerInvariant();
            EscodeDefinition.IFE_ChangeLayerName(layerName);
            RefreshView ();
        }

        private void SelectStyle (int index) {
            // The style list chosen here must match the one OnStyleButtonClick showed, because the
            // index refers to that list. Text uses text styles, Point, Symbol1 and Symbol2
            // use point styles, and all other types use line styles, as RefreshView shows them.
            switch (EscodeDefinition.DefaultGraphic)
            {
            case EscodeType.Point:
            case EscodeType.Symbol1:
            case EscodeType.Symbol2:
                ApplyStyle(index, PointStyleNames);
                break;
            case EscodeType.Text:
                ApplyStyle(index, TextStyleNames);
                break;
            default:
                ApplyStyle(index, LineStyleNames);
                break;
            }
        }

        private void ApplyStyle (int index, List<string> styleNames) {
            if (styleNames == null || index < 0 || index >= styleNames.Count)
                return;
            var styleName = styleNames [index];
            UpdateStyleSymbol (styleName);
            EscodeDefinition.IFE_ChangeStyleName ("@@" + styleName.ToLowerInvariant ());
            RefreshView ();
        }

        private void SelectAreaStyle (int index) {
            // The area style list is read again here. An index beyond its current length is
            // dropped without change.
            if (index < 0 || index >= AreaStyleNames.Count)
                return;

            var areaStyleName = "@@" + AreaStyleNames [index].ToLowerInvariant ();
            EscodeDefinition.IFE_ChangeAreaStyleName (areaStyleName);
            RefreshView ();
        }

        /// <summary>
        /// Handles text typed for a new group. Only an OK result carrying a string is used. Leading
        /// and trailing spaces (not other whitespace) are trimmed, and an empty result is dropped.
        /// </summary>
        private void OnNewGroupEntered (DialogResult result, object data) {
            if (result != DialogResult.OK)
                return;
            if (!(data is string groupName))
                return;
            groupName = groupName.TrimStart (' ').TrimEnd (' ');
            if (string.IsNullOrEmpty (groupName))
                return;
            // Rejects a name equal to a reserved resource string, ignoring case, and shows the
            // same toast used for a duplicate group.
            if (string.Equals (groupName, Resources.GetString (2131624096),
                               StringComparison.InvariantCultureIgnoreCase)) {
                toastManager.ShowToastShort (Resources.GetString (2131625338),
                                    ToastType.Info);
                return;
            }
            // Duplicate check that ignores case. If "Trees" exists, typing " trees " trims to
            // "trees", matches, shows the toast and leaves GroupName unchanged.
            var existingGroup =
                solvarix.Store.FeatureGroupModelList.FirstOrDefault (model => string.Equals (model.Name, groupName, StringComparison.InvariantCultureIgnoreCase));
            string existingName;
            if (existingGroup == null)
                existingName = null;
            else
                existingName = existingGroup.Name;
            if (!string.IsNullOrEmpty (existingName)) {
                toastManager.ShowToastShort (Resources.GetString (2131625338),
                                    ToastType.Info);
                return;
            }
            // Only the definition's group name changes here. The group model itself is created in
            // OnOkClick if it still does not exist at save time.
            EscodeDefinition.GroupName = groupName;

            RefreshView ();
        }

        private void RefreshView () {
            // Returns without work until OnCreateView has found the controls, and while there is
            // no definition.
            if (nameEditText == null)
                return;
            if (EscodeDefinition == null)
                return;
            nameEditText.SetText (EscodeDefinition.VisibleName,
                        TextView.BufferType.Editable);
            defaultPointCodeEditText.SetText (EscodeDefinition.DefaultPointCode,
                       TextView.BufferType.Editable);
            groupButton.SetText (EscodeDefinition.GroupName,
                        TextView.BufferType.Normal);
            var featureTypeText = GetFeatureTypeText (EscodeDefinition.FeatureType);
            geometryButton.SetText (featureTypeText, TextView.BufferType.Normal);
            // An empty GIS name shows the reserved first entry of GisNames.
            if (string.IsNullOrEmpty (EscodeDefinition.GISname))
                gisButton.SetText (GisNames [0],
                            TextView.BufferType.Normal);
            else
                gisButton.SetText (EscodeDefinition.GISname,
                            TextView.BufferType.Normal);
            // Shows the layer matching the stored name. Failing that, it shows a layer named
            // "default", ignoring case. If neither exists the button text is set to null.
            var layerName = LayerNames.FirstOrDefault (MatchesLayerName);
            if (string.IsNullOrEmpty (layerName))
                layerName = LayerNames.FirstOrDefault (name => string.Equals (name, "default",
                                                                              StringComparison.InvariantCultureIgnoreCase));

            layerButton.SetText (layerName, TextView.BufferType.Normal);
            graphicButton.SetText (GetGraphicTypeText (EscodeDefinition.DefaultGraphic),
                        TextView.BufferType.Normal);
            // Each graphic type decides which size fields appear, along with their labels and
            // initial values. Setting the text here fires the TextChanged handlers, which write
            // the shown values back into EscodeDefinition. For Circle1, the rotation field shows and
            // edits SafeCircleRadius.
            switch (EscodeDefinition.DefaultGraphic) {
            case EscodeType.Point:
                // Point shows the GIS button but no size fields. The caption names the style's
                // point style rather than its symbol.
                ConfigureSizeFields (true, " ", " ", " ", false, false,
                   false, 0.0, 0.0, 0.0);
                ShowPointStyle (false);
                break;
            case EscodeType.Text:
                // Text hides the GIS button and shows height and rotation, filled from the symbol
                // height and rotation.
                ConfigureSizeFields (false, " ", Resources.GetString (2131625315),
                   Resources.GetString (2131625320), false, true, true, 0.0,
                   EscodeDefinition.SafeSymbolHeight, EscodeDefinition.SafeSymbolRotation);
                ShowTextStyle ();
                break;
            case EscodeType.Symbol1:
                ConfigureSizeFields (true, Resources.GetString (2131625324),
                   Resources.GetString (2131625315),
                   Resources.GetString (2131625320), true, true, true,
                   EscodeDefinition.SafeSymbolWidth, EscodeDefinition.SafeSymbolHeight,
                   EscodeDefinition.SafeSymbolRotation);
                ShowPointStyle (true);
                break;
            case EscodeType.Symbol2:
                // Symbol2 shows no size fields. The caption names the point style's symbol.
                ConfigureSizeFields (true, " ", " ", " ", false, false,
                   false, 0.0, 0.0, 0.0);
                ShowPointStyle (true);
                break;
            case EscodeType.Circle1:
                ConfigureSizeFields (true, " ", " ", Resources.GetString (2131625319), false,
                   false, true, 0.0, 0.0, EscodeDefinition.SafeCircleRadius);
                ShowLineStyle ();
                break;
            case EscodeType.Rectangle2:
                // Rectangle2 shows only the height field, filled from SafeSymbolHeight.
                ConfigureSizeFields (true, " ", Resources.GetString (2131625315),
                   " ", false, true, false, 0.0,
                   EscodeDefinition.SafeSymbolHeight, 0.0);
                ShowLineStyle ();
                break;
            default:
                // Every other graphic type shows the GIS button, no size fields, and the line
                // style row.
                ConfigureSizeFields (true, " ", " ", " ", false, false,
                   false, 0.0, 0.0, 0.0);
                ShowLineStyle ();
                break;
            }
        }

        /// <summary>
        /// Returns null for a feature type outside the three cases, which leaves the geometry
        /// button without text.
        /// </summary>
        private string GetFeatureTypeText (EscodeFeature featureType) {
            switch (featureType) {
            case EscodeFeature.Point:
                return Resources.GetString (2131624728);
            case EscodeFeature.Line:
                return Resources.GetString (2131624729);
            case EscodeFeature.Area:
                return Resources.GetString (2131624722);
            default:
                return null;
            }
        }

        private string GetGraphicTypeText (EscodeType graphicType) {
            switch (graphicType) {
            case EscodeType.Point:
                return Resources.GetString (2131624728);
            case EscodeType.Symbol1:
                return Resources.GetString (2131624734);
            case EscodeType.Symbol2:
                return Resources.GetString (2131624735);
            case EscodeType.Text:
                return Resources.GetString (2131624736);
            case EscodeType.Arc:
                return Resources.GetString (2131624721);
            case EscodeType.Circle1:
                return Resources.GetString (2131624723);
            case EscodeType.Circle2:
                return Resources.GetString (2131624724);
            case EscodeType.Circle3:
                return Resources.GetString (2131624725);
            case EscodeType.Curve:
                return Resources.GetString (2131624726);
            case EscodeType.Line:
                return Resources.GetString (2131624727);
            case EscodeType.PolyLine:
                return Resources.GetString (2131624729);
            case EscodeType.Rectangle2:
                return Resources.GetString (2131624731);
            case EscodeType.Rectangle3:
                return Resources.GetString (2131624732);
            // Any type not listed, such as NoGraphic, gets the same resource string that GisNames
            // places at index 0.
            default:
                return Resources.GetString (2131625325);
            }
        }

        /// <summary>
        /// Hidden controls use Invisible, so they keep their layout space. A value is written only
        /// when its field is shown, so a hidden field keeps its old text and its TextChanged
        /// handler does not fire from here.
        /// </summary>
        private void ConfigureSizeFields (bool showGisButton, string widthLabel, string heightLabel, string rotationLabel,
                                          bool showWidth, bool showHeight, bool showRotation,
                                          double width, double height, double rotation) {
            gisButton.Visibility = showGisButton ? ViewStates.Visible : ViewStates.Invisible;
            widthLabelTextView.SetText (widthLabel, TextView.BufferType.Normal);
            widthLabelTextView.Visibility = showWidth ? ViewStates.Visible : ViewStates.Invisible;
            widthEditText.Visibility = showWidth ? ViewStates.Visible : ViewStates.Invisible;
            if (showWidth)
                widthEditText.SetText (width.ToString (CultureInfo.InvariantCulture), TextView.BufferType.Editable);
            heightLabelTextView.SetText (heightLabel, TextView.BufferType.Normal);
            heightLabelTextView.Visibility = showHeight ? ViewStates.Visible : ViewStates.Invisible;
            heightEditText.Visibility = showHeight ? ViewStates.Visible : ViewStates.Invisible;
            if (showHeight)
                heightEditText.SetText (height.ToString (CultureInfo.InvariantCulture), TextView.BufferType.Editable);
            rotationLabelTextView.SetText (rotationLabel, TextView.BufferType.Normal);
            rotationLabelTextView.Visibility = showRotation ? ViewStates.Visible : ViewStates.Invisible;
            rotationEditText.Visibility = showRotation ? ViewStates.Visible : ViewStates.Invisible;
            if (showRotation)
                rotationEditText.SetText (rotation.ToString (CultureInfo.InvariantCulture), TextView.BufferType.Editable);
        }

        private void HideStyleRow () {
            styleLabelTextView.Visibility = ViewStates.Invisible;
            styleButton.Visibility = ViewStates.Invisible;
            styleLayout.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Gone removes the caption row from the layout entirely, unlike the Invisible used for the
        /// style row.
        /// </summary>
        private void HideStyleCaption () {
            styleCaptionTextView.Visibility = ViewStates.Gone;
            styleValueTextView.Visibility = ViewStates.Gone;
        }

        private void ShowAreaStyleRow () {
            areaStyleLabelTextView.Visibility = ViewStates.Visible;
            areaStyleButton.Visibility = ViewStates.Visible;
            areaStyleLayout.Visibility = ViewStates.Visible;
        }

        private void ShowStyleCaption () {
            styleCaptionTextView.Visibility = ViewStates.Visible;
            styleValueTextView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Fills the caption under the style button. A name starting with "p_", ignoring case, is
        /// looked up among styles. If it is a StylePointModel, the caption shows its SymbolName or
        /// PointStyle, or "default" when that is empty. Other names are looked up in
        /// StylePointDrawModelList.
        /// </summary>
        private void ShowPointStyleName (string caption, bool useSymbolName) {
            var value = string.Empty;
            // For example, "@@p_tree" becomes "p_tree". If style P_Tree has an empty SymbolName
            // and useSymbolName is true, the value shown is "default".
            var styleName = EscodeDefinition.StyleName.Replace ("@", "");
            if (styleName.ToLower ().StartsWith ("p_")) {
                var style = solvarix.Store.StyleModelList.FirstOrDefault (model => model.Name.Equals (styleName, StringComparison.CurrentCultureIgnoreCase));
                if (style != null) {
                    var pointStyle = style as StylePointModel;
                    if (pointStyle != null) {
                        if (useSymbolName) {
                            value = pointStyle.SymbolName;
                            if (string.IsNullOrEmpty (value))
                                value = "default";
                        }
                        else {
                            value = pointStyle.PointStyle;
                            if (string.IsNullOrEmpty (value))
                                value = "default";
                        }
                    }
                }
            }
            else {
                var drawStyle = solvarix.Store.StylePointDrawModelList.FirstOrDefault (model => model.Name.Equals (styleName, StringComparison.CurrentCultureIgnoreCase));
                if (drawStyle != null) {
                    if (!styleName.Equals (drawStyle.Name, StringComparison.CurrentCultureIgnoreCase))
                        value = drawStyle.Name;
                }
            }
            // With no value the caption stays hidden, because ShowPointStyle hid it before calling
            // this method.
            if (string.IsNullOrEmpty (value))
                return;
            // A null caption, which is what ShowPointStyle passes, falls back to a resource label.
            // A colon is appended when the caption is shown.
            if (string.IsNullOrEmpty (caption))
                caption = Resources.GetString (2131625321);
            ShowStyleCaption ();
            styleCaptionTextView.SetText (caption + ":", TextView.BufferType.Normal);
            styleValueTextView.SetText (value, TextView.BufferType.Normal);
        }

        private void ShowStyleRow () {
            styleLabelTextView.Visibility = ViewStates.Visible;
            styleButton.Visibility = ViewStates.Visible;
            styleLayout.Visibility = ViewStates.Visible;
        }

        // Point graphics choose from the point styles; the caption below names the style's
        // symbol (useSymbolName) or point style.
        private void ShowPointStyle (bool useSymbolName) {
            ShowStyleRow ();
            // The caption is hidden first, so ShowPointStyleName makes it visible only when it has
            // a value to show.
            HideStyleCaption ();
            styleLabelTextView.SetText (Resources.GetString (Resource.String.iF2_PtStyle), TextView.BufferType.Normal);
            // The button shows the point style whose name matches the stored one, ignoring "@" and
            // case. With no match it is set to null.
            styleButton.SetText (PointStyleNames.FirstOrDefault (IsCurrentPointStyle), TextView.BufferType.Normal);
            ShowPointStyleName (null, useSymbolName);
        }

        // Line graphics choose from the line styles; an area also gets its area style row.
        private void ShowLineStyle () {
            ShowStyleRow ();
            HideStyleCaption ();
            styleLabelTextView.SetText (Resources.GetString (Resource.String.iF2_LineStyle), TextView.BufferType.Normal);
            styleButton.SetText (LineStyleNames.FirstOrDefault (IsCurrentLineStyle), TextView.BufferType.Normal);
            // Only this branch shows the area style row. Otherwise the three area controls are set
            // to Gone and take no space.
            if (EscodeDefinition.DefaultGraphic == EscodeType.Area) {
                ShowAreaStyle ();
            }
            else {
                areaStyleLabelTextView.Visibility = ViewStates.Gone;
                areaStyleButton.Visibility = ViewStates.Gone;
                areaStyleLayout.Visibility = ViewStates.Gone;
            }
        }

        // A point style ("p_" prefix) brings its symbol along; other styles leave the symbol as
        // it is.
        private void UpdateStyleSymbol (string styleName) {
            if (!styleName.ToLower ().StartsWith ("p_"))
                return;
            // The lookup ignores case under the current culture. A style that is not a
            // StylePointModel becomes null through the cast, and a missing or empty SymbolName
            // leaves the symbol unchanged.
            var pointStyle = solvarix.Store.StyleModelList.FirstOrDefault (model => model.Name.Equals (styleName, StringComparison.CurrentCultureIgnoreCase)) as StylePointModel;
            if (pointStyle != null && !string.IsNullOrEmpty (pointStyle.SymbolName))
                EscodeDefinition.IFE_ChangeSymbolName (pointStyle.SymbolName);
        }

        private void ShowTextStyle () {
            // Shows the style row and sets its label and the button to the matching text style.
            // Caption and area row visibility are left as they were.
            ShowStyleRow ();
            var label = Resources.GetString (2131624390);
            styleLabelTextView.SetText (label, TextView.BufferType.Normal);
            var textStyle = TextStyleNames.FirstOrDefault (IsCurrentTextStyle);
            styleButton.SetText (textStyle, TextView.BufferType.Normal);
        }

        private void ShowAreaStyle () {
            // Makes the caption views visible but clears their text, so they take space without
            // showing anything.
            ShowStyleCaption ();
            ShowAreaStyleRow ();
            var label = Resources.GetString (2131625309);
            areaStyleLabelTextView.SetText (label, TextView.BufferType.Normal);
            var areaStyle = AreaStyleNames.FirstOrDefault (IsCurrentAreaStyle);
            areaStyleButton.SetText (areaStyle, TextView.BufferType.Normal);
            styleCaptionTextView.SetText ("", TextView.BufferType.Normal);
            styleValueTextView.SetText ("", TextView.BufferType.Normal);
        }

        /// <summary>
        /// Runs on every keystroke and when RefreshView sets the text. Only spaces at the ends are
        /// removed; for example, "  Oak " is stored as "Oak".
        /// </summary>
        private void OnNameTextChanged (object sender, TextChangedEventArgs args) {
            var name = nameEditText.Text;
            if (name != null)
                name = name.TrimStart (' ');
            if (name != null)
                name = name.TrimEnd (' ');
            EscodeDefinition.IFE_ChangeName (name);
        }

        private void OnDefaultPointCodeTextChanged (object sender, TextChangedEventArgs args) {
            var pointCode = defaultPointCodeEditText.Text;
            // A null text is stored as an empty code. Spaces are kept.
            if (pointCode == null)
                pointCode = string.Empty;
            EscodeDefinition.IFE_ChangeDefaultPointCode (pointCode);
        }

        /// <summary>
        /// Treats both ',' and '.' as separators. When more than one is present, it removes the
        /// final character, which is the newly typed separator when typing happens at the end; for
        /// example, "1.5." becomes "1.5" and "1,5." becomes "1,5".
        /// </summary>
        private string RemoveExtraDecimalSeparator (string text) {
            if (string.IsNullOrEmpty (text))
                return text;
            Func<char, bool> isSeparator = character => character == ',' || character == '.';
            if (text.Count (isSeparator) > 1)
                return text.Remove (text.Length - 1, 1);
            return text;
        }

        private void OnWidthTextChanged (object sender, TextChangedEventArgs args) {
            var cleanedText = RemoveExtraDecimalSeparator (widthEditText.Text);
            // Writing the cleaned text back fires this handler again. The second pass finds one
            // separator and leaves the text alone, so it goes only one level deep. SetSelection
            // keeps the cursor at the end.
            if (!cleanedText.Equals (widthEditText.Text)) {
                widthEditText.Text = cleanedText;
                widthEditText.SetSelection (cleanedText.Length);
            }

            // When ConvertToDouble reports failure, the width stored is 1.0 rather than the
            // unparsed text. For example, "2.5" stores 2.5.
            if (!Brimeto.Solvarix.StringExtension.SolvarixStringExtension.ConvertToDouble (widthEditText.Text, out var width))
                width = 1.0;
            EscodeDefinition.IFE_ChangeSymbolWd (width);
        }

        private void OnHeightTextChanged (object sender, TextChangedEventArgs args) {
            var cleanedText = RemoveExtraDecimalSeparator (heightEditText.Text);
            if (!cleanedText.Equals (heightEditText.Text)) {
                heightEditText.Text = cleanedText;
                heightEditText.SetSelection (cleanedText.Length);
            }

            // Same cleaning and write-back as width; a failed conversion stores a height of 1.0.
            if (!Brimeto.Solvarix.StringExtension.SolvarixStringExtension.ConvertToDouble (heightEditText.Text, out var height))
                height = 1.0;
            EscodeDefinition.IFE_ChangeSymbolHt (height);
        }

        private void OnRotationTextChanged (object sender, TextChangedEventArgs args) {
            var cleanedText = RemoveExtraDecimalSeparator (rotationEditText.Text);
            if (!cleanedText.Equals (rotationEditText.Text)) {
                rotationEditText.Text = cleanedText;
                rotationEditText.SetSelection (cleanedText.Length);
            }

            // A failed conversion stores 0.0 rather than 1.0. The value goes to IFE_ChangeRotRad
            // whichever field label is shown.
            if (!Brimeto.Solvarix.StringExtension.SolvarixStringExtension.ConvertToDouble (rotationEditText.Text, out var rotation))
                rotation = 0.0;
            EscodeDefinition.IFE_ChangeRotRad (rotation);
        }

        /// <summary>
        /// Validates in this order: name present, group present, and in Copy mode a name different
        /// from the original. Each failure shows an alert and leaves the dialog open without
        /// saving.
        /// </summary>
        private void OnOkClick (object sender, EventArgs args) {
            var nameMissing = string.IsNullOrEmpty(EscodeDefinition.Name);
            if (nameMissing) {
                ShowAlert (Resources.GetString (2131625335),
                    Resources.GetString (2131625331));
                return;
            }

            var groupMissing = string.IsNullOrEmpty (EscodeDefinition.GroupName);
            if (groupMissing) {
                ShowAlert (Resources.GetString (2131625335),
                    Resources.GetString (2131625337));
                return;
            }

            var original = OriginalEscodeDefinition;
            if (original != null && Mode == iFeatureACEmode.Copy) {
                var name = EscodeDefinition.Name;
                var originalDefinition = OriginalEscodeDefinition;
                string originalName;
                if (originalDefinition == null)
                    originalName = null;
                else
                    originalName = originalDefinition.Name;
                // Compares exactly and case-sensitively, so copying "Oak" as "oak" passes. On
                // failure it shows the same message as a missing name.
                if (string.Equals (name, originalName)) {
                    ShowAlert (Resources.GetString (2131625335),
                        Resources.GetString (2131625331));
                    return;
                }
            }

            // The group match here is exact and case-sensitive, unlike the duplicate check in
            // OnNewGroupEntered. A missing group model is added before the feature is stored under
            // it.
            var groupExists = solvarix.Store.FeatureGroupModelList.Any (IsCurrentGroupModel);
            if (!groupExists)
                solvarix.Store.AddFeatureGroupModel (EscodeDefinition.GroupName);
            switch (Mode) {
            case iFeatureACEmode.Add:
            case iFeatureACEmode.Copy:
                solvarix.Store.AddFeatureModel (EscodeDefinition.GroupName,
                    EscodeDefinition);
                break;
            case iFeatureACEmode.Edit:
                // Passes the original group name and definition so the store can find the entry
                // being replaced. The ?. access yields null when no original was supplied.
                solvarix.Store.UpdateFeatureModel (OriginalEscodeDefinition?.GroupName,
                    OriginalEscodeDefinition, EscodeDefinition.GroupName,
                    EscodeDefinition);
                break;
            }

            // Dismisses before RefreshHandler runs, and the diagnostic event includes the mode.
            Dismiss ();
            var handler = RefreshHandler;
            if (handler != null)
                handler (true);
            diagnostics.CommonEvent ("iFeatureEditDialog: iFeature " + Mode,
                            null);
        }

        /// <summary>
        /// Closes without writing anything to the store.
        /// </summary>
        private void OnCancelClick (object sender, EventArgs args) {
            Dismiss ();
        }

        private void OnChoiceAlertResult (int button, ChoiceAlertID alertId, object data) {
            // Cancels only for button 1 of a NameNotAvailable_PromptForNew alert. ShowAlert passes
            // ChoiceAlertID.None, so its alerts always leave the dialog open.
            if (button != 1 || alertId != ChoiceAlertID.NameNotAvailable_PromptForNew)
                return;
            OnCancelClick (this, new EventArgs ());
        }

        /// <summary>
        /// Builds a one-button ChoiceAlert whose result goes to OnChoiceAlertResult.
        /// </summary>
        private void ShowAlert (string title, string message) {
            var buttons = new List<string> (1);
            buttons.Add (Resources.GetString (2131624758));
            var alert = new ChoiceAlert (Activity, title, message, buttons, OnChoiceAlertResult, ChoiceAlertID.None, null);
        }

        private bool IsCurrentGis (string gisName) => string.Equals (gisName, EscodeDefinition.GISname);

        private bool IsCurrentFeatureType (EscodeFeature featureType) => EscodeDefinition.FeatureType == featureType;

        private bool IsCurrentGraphicType (EscodeType graphicType) => graphicType == EscodeDefinition.DefaultGraphic;

        private bool IsCurrentLayer (string layerName) {
            return string.Equals (layerName, EscodeDefinition.LayerName.Replace ("@", ""),
                                  StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Compares exactly and case-sensitively against the stored group name.
        /// </summary>
        private bool IsCurrentGroup (string groupName) => string.Equals (EscodeDefinition.GroupName, groupName);

        private bool MatchesLayerName (string layerName) {
            return string.Equals (layerName, EscodeDefinition.LayerName.Replace ("@", ""),
                                  StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// The point, text and line checks below all compare against StyleName in the same way,
        /// stripping "@" and ignoring case. Only the list they are applied to differs.
        /// </summary>
        private bool IsCurrentPointStyle (string styleName) {
            return string.Equals (styleName, EscodeDefinition.StyleName.Replace ("@", ""),
                                  StringComparison.InvariantCultureIgnoreCase);
        }

        private bool IsCurrentTextStyle (string styleName) {
            return string.Equals (styleName, EscodeDefinition.StyleName.Replace ("@", ""),
                                  StringComparison.InvariantCultureIgnoreCase);
        }

        private bool IsCurrentLineStyle (string styleName) {
            return string.Equals (styleName, EscodeDefinition.StyleName.Replace ("@", ""),
                                  StringComparison.InvariantCultureIgnoreCase);
        }

        private bool IsCurrentAreaStyle (string styleName) {
            return string.Equals (styleName, EscodeDefinition.AreaStyleName.Replace ("@", ""),
                                  StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Used by OnOkClick. The match is exact, so a group differing only in case counts as
        /// missing and is added.
        /// </summary>
        private bool IsCurrentGroupModel (FeatureGroupModel groupModel) => string.Equals (EscodeDefinition.GroupName, groupModel.Name);
    }
}
