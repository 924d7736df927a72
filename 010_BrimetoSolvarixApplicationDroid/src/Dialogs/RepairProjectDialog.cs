/*
 * Fragment dialog that tells the user a project has errors and offers Repair or Cancel, naming the
 * project in quotes. It cannot be cancelled from outside its buttons, and it closes itself when
 * paused. Repair runs the caller's callback with the project's file-log model on a background
 * task, then closes. Failures during setup are logged to diagnostics as critical.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.Droid.Views;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Storage.FileLogging;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Application.Droid.Dialogs;

public class RepairProjectDialog : InSphereDialogFragment
{
	private readonly IDiagnostics.IDiagnostics _diagnostics;
	private View _rootView;
	private const string Tag2 = "RepairProjectDialog ";
	/// <summary>
	/// Null with the first two constructors; then Repair returns at once and Cancel leaves the
	/// dialog open.
	/// </summary>
	private readonly System.Action<ProjectFileLogModel>? _projectInformationCallBack;
	/// <summary>
	/// Set only by the callback constructor; ReferenceStrings reads its ProjectName and Repair
	/// hands it to the callback.
	/// </summary>
	private readonly ProjectFileLogModel _projectFileLogModel;
	
	public RepairProjectDialog()
	{
		_diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
	}
	
	public RepairProjectDialog( IDiagnostics.IDiagnostics diagnostics)
	{
		_diagnostics = diagnostics;
	}
	
	public RepairProjectDialog(System.Action<ProjectFileLogModel> callback,
	ProjectFileLogModel projectFileLogModel):this(DependencyManager.Get<IDiagnostics.IDiagnostics>())
	{
		_projectInformationCallBack = callback;
		_projectFileLogModel = projectFileLogModel;
	}
	
	public override Dialog OnCreateDialog( Bundle? savedInstanceState )
	{
		var dialog = base.OnCreateDialog(savedInstanceState);
		try
		{
			//simulate a system-modal dialog 
			var onKeyListener = new OurOnKeyListener { OurBoss = this };
			dialog.SetOnKeyListener(onKeyListener);
		}
		catch( System.Exception ex )
		{
			// On failure the dialog is still returned, only without the key listener.
			_diagnostics.CommonDiagnostics(ex, "RepairProjectDialog OnCreateDialog", DiagnosticsLevel.Critical);
		}

		return dialog;
	}
	
	public override View OnCreateView( LayoutInflater inflater, ViewGroup container, Bundle? savedInstanceState )
	{
		base.OnCreateView(inflater,container,savedInstanceState);
		// Inflate the layout for this fragment
		_rootView = inflater.Inflate(Resource.Layout.RepairProjectLayout, container, false);
				
		// Both buttons share Button_Click, and their ButtonFunction value tells them apart.
		var butview = _rootView.FindViewById<SolvarixButton>(Resource.Id.SolvarixButton_CancelBtn);
		butview.ButtonFunction = M_buttonbarfunc.ALERT_CANCEL;
		butview.Click += Button_Click;
		butview = _rootView.FindViewById<SolvarixButton>(Resource.Id.SolvarixButton_OKBtn);
		butview.ButtonFunction = M_buttonbarfunc.ALERT_OK;
		butview.Click += Button_Click;

		// Dialog already exists here because a DialogFragment creates it in OnCreateDialog before
		// OnCreateView.
		Dialog.SetTitle(Resources.GetString(Resource.String.es_PROJECT_ERROR_TITLE));

		// Back presses and outside touches no longer close it, so only the buttons or OnPause do.
		Cancelable = false;
		return _rootView;
	}
		
	public override void OnPause()
	{
		Dismiss();
		base.OnPause();
	}

	private string Quote( string s ) {
			// Example: Site A becomes "Site A".
			return '\"' + s + "\"";
	}

	public override void ReferenceStrings()
	{
		try
		{
			var compView = _rootView.FindViewById<TextView>(Resource.Id.AlertTitle);
			compView.Text = string.Format(this.Resources.GetString(Resource.String.es_PROJECT_ERRORS_DESCRIPTION), Quote(_projectFileLogModel.ProjectName));

			// OK button
			var btn = _rootView.FindViewById<SolvarixButton>(Resource.Id.SolvarixButton_OKBtn);
			btn.Text = Resources.GetString(Resource.String.s_btn_Repair);


			// CANCEL button
			btn = _rootView.FindViewById<SolvarixButton>(Resource.Id.SolvarixButton_CancelBtn);
			btn.Text = Resources.GetString(Resource.String.s_btn_Cancel);
			
			var summaryView = _rootView.FindViewById<EditText>(Resource.Id.DescriptionEditText);
			// Hides the edit field and error text, leaving only the description and the two
			// buttons.
			summaryView.Visibility = ViewStates.Gone;
			
			var errorMessageView = _rootView.FindViewById<TextView>(Resource.Id.ErrorMessageTextView);
			errorMessageView.Visibility = ViewStates.Gone;
		}
		catch (System.Exception ex)
		{
			_diagnostics.CommonDiagnostics(ex, "RepairProjectDialog ReferenceStrings", DiagnosticsLevel.Critical);
		}
	}
		
	private void Button_Click( object? sender, System.EventArgs e )
	{
		var button = ( SolvarixButton )sender!;
		var buttonbarfunc = button.ButtonFunction;
		switch (buttonbarfunc) {

			case M_buttonbarfunc.ALERT_CANCEL:

				// Without a callback, Cancel does nothing and the dialog stays open.
				if( ( _projectInformationCallBack != null ) )
				{
					Dismiss();
				}

				break;

			case M_buttonbarfunc.ALERT_OK:

				try
				{
					// The callback then runs on a thread-pool thread, not the UI thread, and
					// Dismiss does not wait for it; exceptions thrown inside Repair stay in the
					// task rather than reaching this catch.
					System.Threading.Tasks.Task.Run(Repair);

					Dismiss();

				}
				catch( System.Exception ex )
				{
					_diagnostics.CommonDiagnostics(ex, base.Tag + "Button_Click", DiagnosticsLevel.Critical);
				}

				break;
			default:
				break;
		}
	}
	
	private void Repair()
	{
		// Read once into a local so the null check and the call see the same delegate.
		var cb = _projectInformationCallBack;
		if( cb == null )
		{
			return;
		}

		cb(_projectFileLogModel);
	}
	
}
