using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Brimeto.OBVANEX.Dialog.Droid;
using Brimeto.OBVANEX.Elements;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Solvarix.Tests.CoordinateSystem;
using Solvarix.Tests.Storage;
using Xunit;

namespace Solvarix.Tests.Android
{
    /// <summary>
    /// The GIS attribute form widgets of 002 (job H2): each field shows its element's value and writes
    /// back what the user enters; and the sketch screen (E8) saving a drawing.
    /// </summary>
    [Collection("DependencyManager")]
    public class GisFormFieldTests : IDisposable
    {
        private readonly Application _app;

        public GisFormFieldTests()
        {
            // Starts from an empty registry, so nothing left by another test in the shared
            // "DependencyManager" collection leaks in; the collection also keeps xUnit from
            // running these tests in parallel with others that use the static manager.
            DependencyManager.ResetService();
            DependencyManager.Add<Brimeto.Solvarix.IDiagnostics.IDiagnostics, RecordingDiagnostics>(InjectionType.SINGLETON);
            DependencyManager.Add<ITranslationManager, CoordinateSystemTests.IdTranslations>(InjectionType.SINGLETON);
            DependencyManager.Add<IFolderProvider, TempFolders>(InjectionType.SINGLETON);
            // The engine as the form asks it: only the open project's name.
            typeof(DependencyManager).GetMethod(nameof(DependencyManager.Add))
                .MakeGenericMethod(typeof(ISolvarix), OpenProjectEngine.Value)
                .Invoke(null, new object[] { InjectionType.SINGLETON });
            _app = (Application)Application.Context ?? new Application();
        }

        /// <summary>
        /// Clears the registrations again so the next test in the collection starts empty.
        /// </summary>
        public void Dispose() => DependencyManager.ResetService();

        /// <summary>
        /// An engine type whose ProjectName is "Parcels" and whose other members answer their
        /// type's default (built at run time: the dependency manager takes types, not instances).
        /// </summary>
        private static readonly Lazy<Type> OpenProjectEngine = new Lazy<Type>(() =>
        {
            // Lazy builds the dynamic assembly once per test run and reuses the type in every
            // constructor, instead of defining a new assembly for each test.
            var module = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("OpenProjectEngine"), AssemblyBuilderAccess.Run).DefineDynamicModule("OpenProjectEngine");
            var type = module.DefineType("OpenProjectEngine", TypeAttributes.Public | TypeAttributes.Class, typeof(object), new[] { typeof(ISolvarix) });
            // GetInterfaces on an interface returns only its inherited interfaces, so the
            // interface itself is appended so that its own members are implemented too.
            foreach (var iface in typeof(ISolvarix).GetInterfaces().Append(typeof(ISolvarix)))
                foreach (var m in iface.GetMethods())
                {
                    // Each member becomes a private explicit implementation named
                    // "Interface.Member"; DefineMethodOverride below binds it to the interface
                    // slot, because the name alone does not.
                    var method = type.DefineMethod(iface.Name + "." + m.Name, MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
                        m.ReturnType, m.GetParameters().Select(p => p.ParameterType).ToArray());
                    var il = method.GetILGenerator();
                    // The ProjectName getter returns "Parcels", the project whose media folder the
                    // drawing tests look in.
                    if (m.Name == "get_ProjectName")
                        il.Emit(OpCodes.Ldstr, "Parcels");
                    else if (m.ReturnType != typeof(void))
                        il.Emit(OpCodes.Ldloc, il.DeclareLocal(m.ReturnType));
                    il.Emit(OpCodes.Ret);
                    type.DefineMethodOverride(method, m);
                }
            return type.CreateType();
        });

        /// <summary>
        /// Searches depth-first in pre-order: the root is tested before its children, and the first
        /// match in child order wins. It returns null when nothing matches, so a wrong text at a
        /// call site surfaces as a NullReferenceException.
        /// </summary>
        private static T Find<T>(View root, Func<T, bool> match) where T : View
        {
            if (root is T t && match(t))
                return t;
            if (root is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                {
                    var found = Find(group.GetChildAt(i), match);
                    if (found != null)
                        return found;
                }
            return null;
        }

        /// <summary>
        /// Picks the latest dialog of type T in Dialog.Showing; Enumerable.Last throws
        /// InvalidOperationException if no such dialog has been shown.
        /// </summary>
        private static T Last<T>() where T : Dialog => Dialog.Showing.OfType<T>().Last();

        /// <summary>
        /// An empty FragmentActivity subclass gives ActivityHost.Start a concrete type to create
        /// that offers SupportFragmentManager for hosting the form fragment.
        /// </summary>
        public class FormHost : AndroidX.Fragment.App.FragmentActivity
        {
        }

        [Fact]
        public void FormShowsTheTextValueAndStoresTheTypedTextOnDone()
        {
            var looper = global::Android.OS.Looper.MainLooper;
            // Starting the activity, committing the fragment and adding elements each run on the
            // main looper so that each step is finished before the next one uses its result.
            looper.RunAndWait(() => ActivityHost.Start(_app, new Intent(_app, typeof(FormHost)), -1, null));
            var form = new DialogListFragment();
            looper.RunAndWait(() => ((FormHost)ActivityHost.Current).SupportFragmentManager.BeginTransaction().Add(global::Android.Resource.Id.Content, form, "form").Commit());
            var species = new EntryElement("Tree", "Species", "Oak");
            var height = new EntryElement("Tree", "Height", "12");
            looper.RunAndWait(() => form.AddElements(new List<Element> { species, height }));

            var field = (EntryField)form.Fields.Single(f => f.Element == species);
            Assert.Equal("Oak", field.EditText.Text);
            // The fields are chained in the order the elements were added, so the Species field's
            // next field is the Height field.
            Assert.Same(form.Fields.Single(f => f.Element == height), field.NextField);

            looper.RunAndWait(() =>
            {
                field.EditText.Text = "Beech";
                // Pressing Done after changing the text is what writes "Beech" back into the
                // element.
                field.EditText.OnEditorAction(ImeAction.Done);
            });
            Assert.Equal("Beech", species.Value);

            // The reverse direction: setting the element's value updates the text box, so the
            // binding runs both ways.
            looper.RunAndWait(() => species.Value = "Ash");
            Assert.Equal("Ash", field.EditText.Text);
        }

        [Fact]
        public void NumberFieldBringsAnEntryOutsideItsRangeToTheLimit()
        {
            var element = new EntryElement("Tree", "Height", "12")
            {
                EntryType = EntryElement.Type.Numeric, AllowDecimalNumbers = true, RangeFrom = 0, RangeTo = 40, NumberFormat = "0.0"
            };
            var field = new EntryField(element) { DialogListFragment = new DialogListFragment() };
            field.CreateView(_app);

            field.EditText.Text = "55";
            field.CheckTextValue();
            // 55 lies above RangeTo 40, so it is brought down to 40 and shown in the "0.0" format
            // as "40.0".
            Assert.Equal("40.0", field.EditText.Text);
        }

        [Fact]
        public void NumberFieldReadsTheDecimalCommaOfACommaCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            // CurrentCulture is process-wide for this thread, so it is restored in finally to keep
            // other tests on their own culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var element = new EntryElement("Tree", "Height", "12")
                {
                    EntryType = EntryElement.Type.Numeric, AllowDecimalNumbers = true, RangeFrom = 0, RangeTo = 10
                };
                var field = new EntryField(element) { DialogListFragment = new DialogListFragment() };
                field.CreateView(_app);

                field.EditText.Text = "2,5";
                field.CheckTextValue();
                // With de-DE the comma is the decimal separator, so "2,5" reads as 2.5, which lies
                // within 0 to 10, and the text stays unchanged.
                Assert.Equal("2,5", field.EditText.Text);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ListFieldStoresTheChoiceTakenInItsDialog()
        {
            var element = new ListElement("Surface", "Gravel", new List<string> { "Asphalt", "Gravel", "Grass" });
            var field = new ListField(element) { DialogListFragment = new DialogListFragment() };
            field.CreateView(_app);
            var changed = 0;
            field.SelectedItemChanged += (s, e) => changed++;

            // RaiseClick opens the choice dialog, and the field's current value "Gravel" is shown
            // checked.
            element.RaiseClick();
            var dialog = Last<AlertDialog>();
            var gravel = Find<CheckedTextView>(dialog.View, c => c.Text == "Gravel");
            Assert.True(gravel.Checked);

            Find<CheckedTextView>(dialog.View, c => c.Text == "Grass").PerformClick();
            Assert.Equal("Grass", element.StringValue);
            // A single tap stores the choice, raises SelectedItemChanged exactly once and closes
            // the dialog.
            Assert.Equal(1, changed);
            Assert.False(dialog.IsShowing);
        }

        [Fact]
        public void MultiSelectListFieldStoresTheCheckedChoicesOnOk()
        {
            // Starts with no value; in multi-select mode nothing is stored until the positive
            // button is pressed.
            var element = new ListElement("Use", null, new List<string> { "Road", "Path", "Yard" }) { AllowMultiSelect = true };
            var field = new ListField(element) { DialogListFragment = new DialogListFragment() };
            field.CreateView(_app);

            element.RaiseClick();
            var dialog = Last<AlertDialog>();
            Find<CheckedTextView>(dialog.View, c => c.Text == "Road").PerformClick();
            Find<CheckedTextView>(dialog.View, c => c.Text == "Yard").PerformClick();
            dialog.GetButton(DialogInterface.ButtonPositive).PerformClick();

            // The stored value is the checked items in list order: Road and Yard, with Path
            // skipped.
            Assert.Equal(new object[] { "Road", "Yard" }, (IEnumerable<object>)element.Value);
        }

        [Fact]
        public void DateFieldStoresTheDateAndTimePicked()
        {
            var element = new DateTimeElement("Visited", new DateTime(2024, 3, 1, 9, 0, 0), "yyyy-MM-dd HH:mm", null, null, true);
            var field = new DateTimeField(element) { DialogListFragment = new DialogListFragment() };
            field.CreateView(_app);

            element.RaiseClick();
            var datePicker = Last<DatePickerDialog>();
            // The date picker's month is zero-based, as in Android, so month 4 is May and the
            // expected date is 2024-05-17; setting the date then opens the time picker taken
            // below.
            datePicker.UpdateDate(2024, 4, 17);
            datePicker.PerformDateSet();
            var timePicker = Last<TimePickerDialog>();
            timePicker.UpdateTime(14, 30);
            timePicker.PerformTimeSet();

            Assert.Equal(new DateTime(2024, 5, 17, 14, 30, 0), element.DateTimeValue);
        }

        [Fact]
        public void YesNoFieldShowsTheAnswerAndStoresTheOneTapped()
        {
            var element = new YesNoElement("Damaged") { BooleanValue = true };
            var field = new YesNoField(element) { DialogListFragment = new DialogListFragment() };
            field.CreateView(_app);
            var yes = Find<RadioButton>(field.View, r => r.Text == "Yes");
            var no = Find<RadioButton>(field.View, r => r.Text == "No");
            Assert.True(yes.Checked);

            no.PerformClick();
            Assert.False(element.BooleanValue);
        }

        [Fact]
        public void PhotoFieldReportsTheTappedPictureAndAddsANewOne()
        {
            // These sizes are static, so setting them here also affects any later test that builds
            // an image grid.
            ImageField.ImageGridViewColumnWidth = 44;
            ImageField.ImageGridViewRowHeight = 44;
            var element = new ImageElement("Photos", new List<ImageElementItem> { new ImageElementItem("front.jpg") }, true);
            var field = new ImageField(element) { DialogListFragment = new DialogListFragment() };
            field.CreateView(_app);
            int? tapped = null;
            element.ImageItemClick += (s, index) => tapped = index;
            var added = 0;
            element.Clicked += (s, e) => added++;
            var grid = Find<GridView>(field.View, g => true);

            // Tapping cell 0, the one existing picture, reports index 0 and makes that item the
            // selected one.
            grid.PerformItemClick(null, 0, 0);
            Assert.Equal(0, tapped);
            Assert.Same(element.Items[0], field.SelectedItem);

            // The last cell is the new-photo cell; the taken photo is then added to the element.
            grid.PerformItemClick(null, 1, 1);
            Assert.Equal(1, added);
            field.AddOrUpdateItem(new ImageElementItem("back.jpg"));
            // The new picture is added after the existing one rather than replacing it.
            Assert.Equal(new[] { "front.jpg", "back.jpg" }, element.Items.Select(i => i.FileName));
        }

        [Fact]
        public void BarcodeFieldShowsTheCodeAndTakesAScannedOne()
        {
            var element = new BarcodeElement("Asset tag", new List<string> { "A-100" }, false);
            var field = new BarcodeField(element) { DialogListFragment = new DialogListFragment() };
            field.CreateView(_app);
            // The first EditText in the field holds the single stored code.
            var text = Find<EditText>(field.View, e => true);
            Assert.Equal("A-100", text.Text);
            int? tapped = null;
            element.BarcodeItemClick += (s, index) => tapped = index;

            // Tapping the text reports the index of the code it shows.
            text.PerformClick();
            Assert.Equal(0, tapped);

            // With this element, adding a scanned code leaves only that code in Items.
            field.AddOrUpdateItem("A-200");
            Assert.Equal(new[] { "A-200" }, element.Items);
        }

        [Fact]
        public void BarcodeFieldStoresTheTypedCodeCutToItsMaximumLength()
        {
            var element = new BarcodeElement("Asset tag", new List<string> { "A-1" }, false) { MaxLength = 5 };
            var field = new BarcodeField(element) { DialogListFragment = new DialogListFragment() };
            field.CreateView(_app);
            var text = Find<EditText>(field.View, e => true);

            text.Text = "A-10";
            // Every text change is written to Items at once, without an explicit done step.
            Assert.Equal(new[] { "A-10" }, element.Items);

            // A paste three characters past the limit is cut back to the limit at once.
            text.Text = "A-10wxyz";
            // "A-10wxyz" has 8 characters, and with MaxLength 5 only "A-10w" is kept, both in the
            // box and in Items.
            Assert.Equal("A-10w", text.Text);
            Assert.Equal(new[] { "A-10w" }, element.Items);
        }

        [Fact]
        public void SignaturePadSavesTheSignatureWithItsThumbnail()
        {
            var looper = global::Android.OS.Looper.MainLooper;
            looper.RunAndWait(() => ActivityHost.Start(_app, new Intent(_app, typeof(Caller)), -1, null));
            Caller caller = null;
            looper.RunAndWait(() => caller = (Caller)ActivityHost.Current);
            // The request code is passed so that the caller can check that the result belongs to
            // the signature request.
            looper.RunAndWait(() => caller.StartActivityForResult(DrawActivity.CreateIntent(null), DrawActivity.Signature_Draw_Request));
            // Lets the activity start and the fragment commit that were posted by the previous
            // step run before the fragment is looked up.
            looper.RunAndWait(() => { });
            looper.RunAndWait(() =>
            {
                var root = ((DrawActivity)ActivityHost.Current).SupportFragmentManager.FindFragmentByTag("drawFragment").View;
                var pad = Find<DrawView>(root, v => true);
                // Giving the pad a 400 by 150 frame means the touch points below lie inside it.
                pad.Layout(0, 0, 400, 150);
                // A Down, Move and Up sequence draws one stroke, so the pad has something to save
                // when OK is pressed.
                pad.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 30, 100, 0));
                pad.DispatchTouchEvent(MotionEvent.Obtain(0, 10, MotionEventActions.Move, 150, 60, 0));
                pad.DispatchTouchEvent(MotionEvent.Obtain(0, 20, MotionEventActions.Up, 300, 110, 0));
                Find<Button>(root, b => b.Text == "_gl_OK").PerformClick();
            });
            // Lets the result delivery that was posted after the draw activity finished reach
            // Caller before the asserts read its fields.
            looper.RunAndWait(() => { });

            Assert.Equal(DrawActivity.Signature_Draw_Request, caller.ResultRequest);
            Assert.Equal(Result.Ok, caller.ResultCode);
            var media = DependencyManager.Get<IFolderProvider>().GetProjectMediaFolder("Parcels");
            var fileName = caller.ResultData.GetStringExtra("filename");
            Assert.True(File.Exists(Path.Combine(media, fileName)));
            // Exactly one thumbnail is expected in Thumbnails, named after the saved file's base
            // name followed by "-" and a suffix.
            Assert.Single(Directory.GetFiles(Path.Combine(media, "Thumbnails"), Path.GetFileNameWithoutExtension(fileName) + "-*"));
        }

        /// <summary>
        /// Records the last result it receives so the tests can assert on it after the looper has
        /// run.
        /// </summary>
        public class Caller : Activity
        {
            public int ResultRequest;
            public Result ResultCode;
            public Intent ResultData;

            protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
            {
                ResultRequest = requestCode;
                ResultCode = resultCode;
                ResultData = data;
            }
        }

        [Fact]
        public void SketchScreenSavesTheDrawingIntoTheProjectMediaFolder()
        {
            var looper = global::Android.OS.Looper.MainLooper;
            looper.RunAndWait(() => ActivityHost.Start(_app, new Intent(_app, typeof(Caller)), -1, null));
            Caller caller = null;
            looper.RunAndWait(() => caller = (Caller)ActivityHost.Current);
            // A null argument is passed to LaunchWithResult, and the sketch is still expected to
            // be saved under the "Parcels" project's media folder.
            looper.RunAndWait(() => Draw_SkActivity.LaunchWithResult(caller, null));

            // Lets the sketch activity start before its fragment view is searched for.
            looper.RunAndWait(() => { });
            looper.RunAndWait(() =>
            {
                var sketch = (Draw_SkActivity)ActivityHost.Current;
                var root = sketch.SupportFragmentManager.FindFragmentByTag("drawFragment").View;
                var pad = Find<Draw_SkView>(root, v => true);
                pad.Layout(0, 0, 300, 300);
                pad.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 20, 20, 0));
                pad.DispatchTouchEvent(MotionEvent.Obtain(0, 10, MotionEventActions.Move, 120, 80, 0));
                pad.DispatchTouchEvent(MotionEvent.Obtain(0, 20, MotionEventActions.Up, 200, 160, 0));
                Find<Button>(root, b => b.Text == "_gl_OK").PerformClick();
            });
            looper.RunAndWait(() => { });

            Assert.Equal(Draw_SkActivity.Sketch_Draw_Request, caller.ResultRequest);
            Assert.Equal(Result.Ok, caller.ResultCode);
            // The isDrawn flag defaults to false when it is absent, so this passes only if the
            // sketch activity reported a drawing.
            Assert.True(caller.ResultData.GetBooleanExtra("isDrawn", false));
            var fileName = caller.ResultData.GetStringExtra("filename");
            var saved = Path.Combine(DependencyManager.Get<IFolderProvider>().GetProjectMediaFolder("Parcels"), fileName);
            Assert.True(File.Exists(saved));
            // Checks that the file exists and is not empty.
            Assert.True(new FileInfo(saved).Length > 0);
        }
    }
}
