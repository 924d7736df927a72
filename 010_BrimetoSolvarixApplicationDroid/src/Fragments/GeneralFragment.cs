/*
 * Builds the Android general-settings screen, where the user picks the language, distance unit and
 * angle unit, toggles the start-up wizard, opens the button bar configuration and sees license
 * names. OnCreateView inflates the layout, fills the spinners from the culture list and fixed unit
 * lists, shows the stored choices, and only then attaches the selection handlers. Each handler
 * writes the choice to the shared Model singleton and stores it through config. Spinner positions
 * are the shared contract: FillSpinners, SelectUnits and the selection handlers all index the same
 * orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.Widget;
using Android.OS;
using System.Globalization;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.Resources;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model;
using DrawerLayout = AndroidX.DrawerLayout.Widget.DrawerLayout;
using Android.Views;
using System.Resources;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Application.Droid;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Diagnostics;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
	public partial class GeneralFragment : SolvarixPropertyFragment
	{
		/// <summary>
		/// Services are resolved once from DependencyManager in the constructor and used for the
		/// fragment's lifetime.
		/// </summary>
		private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
		private readonly ITranslationManager translationManager;
		private readonly ICoordinateSystemManager coordinateSystemManager;
		private readonly IRepositoryManager repositoryManager;
		private readonly IBrimetoLicensingV2 licensing;
		private readonly INavigationManager navigationManager;

		private View view;
		private Spinner languageSpinner;
		private Spinner coordinateSystemSpinner;
		private Spinner distanceUnitSpinner;
		private Spinner angleUnitSpinner;
		/// <summary>
		/// Order matters: index i here is item i of the language spinner, so SelectLanguage and
		/// OnLanguageSelected translate positions through this list.
		/// </summary>
		private readonly List<System.Globalization.CultureInfo> cultures;
		private CheckBox autoStartWizardCheckBox;
		private SolvarixButton buttonFunctionsButton;
		private SolvarixButton updateDataButton;
		private TextView licenseTitleLabel;
		private TextView appTitleLabel;
		/// <summary>
		/// Set by OnProjectsSynchronization once the repository reports a false synchronization
		/// state.
		/// </summary>
		private bool synchronizationFinished;

		/// <summary>
		/// Default constructor
		/// </summary>
		public GeneralFragment()
		{
			diagnostics = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
			licensing = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<IBrimetoLicensingV2>();
			coordinateSystemManager = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<ICoordinateSystemManager>();
			translationManager = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<ITranslationManager>();
			repositoryManager = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<IRepositoryManager>();
			navigationManager = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<INavigationManager>();
			try
			{
				// The list is created empty here and filled later by LoadCultures during
				// OnCreateView.
				cultures = new List<CultureInfo>();
			}
			catch (Exception ex)
			{
				diagnostics.CommonDiagnostics(ex, "");
			}
		}

		/// <summary>
		/// Responsible to build the fragment view
		/// </summary>
		/// <param name="inflater"></param>
		/// <param name="container"></param>
		/// <param name="savedInstanceState"></param>
		/// <returns></returns>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			try
			{
				base.OnCreateView(inflater, container, savedInstanceState);

				// Inflated with attachToRoot false, so the fragment machinery adds the returned
				// view to the container itself.
				view = inflater.Inflate(Brimeto.Solvarix.Application.Droid.Resource.Layout.GeneralSettings, container, false);

				// A null layout is turned into an exception so the outer catch logs it and the
				// method returns null instead of failing on the FindViewById calls below.
				if (view == null)
					throw new NullReferenceException();
				diagnostics.CommonDiagnostics("Fragment", "General started");

				languageSpinner = view.FindViewById<Spinner>(Resource.Id.General_SP_Language);
				coordinateSystemSpinner = view.FindViewById<Spinner>(Resource.Id.General_SP_Coordinate_System);
				distanceUnitSpinner = view.FindViewById<Spinner>(Resource.Id.General_SP_Distance_Units);
				angleUnitSpinner = view.FindViewById<Spinner>(Resource.Id.General_SP_Angle_Units);
				// Order is required: cultures must exist before FillSpinners builds the language
				// adapter, and the adapters must exist before the Select methods set positions.
				LoadCultures();
				FillSpinners();
				SelectLanguage();
				SelectUnits();
				HideCoordinateSystem();

				// The handlers are attached after the stored selections are shown, so only the
				// user's choices are stored.
				languageSpinner.ItemSelected += OnLanguageSelected;
				distanceUnitSpinner.ItemSelected += OnDistanceUnitSelected;
				angleUnitSpinner.ItemSelected += OnAngleUnitSelected;

				autoStartWizardCheckBox = view.FindViewById<CheckBox>(Resource.Id.General_CB_AutoStartWizard);
				if (autoStartWizardCheckBox is not null)
				{
					// The checkbox starts from the model's current value; the click handler keeps
					// the model and stored config in step.
					autoStartWizardCheckBox.Checked = Model.Instance.ApplicationManager.wizardOnStartup;
					autoStartWizardCheckBox.Click += OnAutoStartWizardClick;
				}


				// The image and the button-functions button both open the same button bar
				// configuration page.
				ImageView btnWhatsNew = view.FindViewById<ImageView>(Resource.Id.General_IMV_WhatsNew);
				if (btnWhatsNew != null)
				{
					btnWhatsNew.Click += ShowButtonBarConfiguration;
				}




				buttonFunctionsButton = view.FindViewById<SolvarixButton>(Resource.Id.General_BTN_ButtonFunctions);
				if (buttonFunctionsButton != null)
				{
					// ButtonFunction is set before Click is wired, assigning each SolvarixButton
					// its role from M_buttonbarfunc.
					buttonFunctionsButton.ButtonFunction = M_buttonbarfunc.settings;
					buttonFunctionsButton.Click += ShowButtonBarConfiguration;
				}
				updateDataButton = view.FindViewById<SolvarixButton>(Resource.Id.General_BTN_UpdateData);
				if (updateDataButton != null)
				{
					updateDataButton.ButtonFunction = M_buttonbarfunc.updateData;
					updateDataButton.Click += OnUpdateDataClick;
				}
				LinearLayout lilayout = view.FindViewById<LinearLayout>(Resource.Id.ABOUT_licensestack);
				if (lilayout != null)
				{

					// License names are shown only for the Brimeto licensing type when the flavor
					// is not Dual; in every other case the whole stack is hidden.
					if (licensing.LicensingType == LicensingType.LicenseServer && licensing.LicenseFlavor != Brimeto.Solvarix.TypesAndEnums.LicensingFlavor.Dual)
					{

						lilayout.Visibility = ViewStates.Visible;
						// A failure reading either license name is logged here and leaves the
						// stack visible with whatever labels were already set.
						try
						{
							licenseTitleLabel = view.FindViewById<TextView>(Resource.Id.licensetitlelabel);
							if (licenseTitleLabel != null)
							{
								licenseTitleLabel.Text = licensing.SolvarixLicenseInfo.LicenseName;

							}

							appTitleLabel = view.FindViewById<TextView>(Resource.Id.apptitlelabel);
							if (appTitleLabel != null)
							{
								appTitleLabel.Text = licensing.CatalystLicenseInfo.LicenseName;
							}

						}
						catch (Exception ex)
						{
							diagnostics.CommonDiagnostics(ex, "GeneralFragment");
						}


					}
					else
					{
						// Gone, not Invisible, so the hidden stack takes no layout space.
						lilayout.Visibility = ViewStates.Gone;
					}
				}
			}
			catch (Exception exc)
			{
				// Any failure above is logged and the partly built view is still returned; steps
				// after the failure point are skipped, including handler wiring if it had not run
				// yet.
				diagnostics.CommonDiagnostics(exc);
			}
			return view;
		}

		/// <summary>
		/// Both overrides are left empty, so refreshing strings or returning to this screen runs no
		/// extra step here.
		/// </summary>
		public override void ReferenceStrings()
		{
		}
		public override void BackToScreen()
		{

		}

		/// <summary>
		/// Selects the current language in the language spinner control
		/// </summary>
		private void SelectLanguage()
		{

			CultureInfo fallback = default(CultureInfo);
			try
			{
				CultureInfo current = SolvarixStringDB.Culture;

				// Counts the cultures before the current one, giving its index; if it is absent
				// the count equals cultures.Count, e.g. 12 cultures and no match gives 12.
				int position = cultures.TakeWhile((culture) => !culture.Equals(current)).Count();

				// The spinner holds one item per culture, so a position at or past its count means
				// the current culture is not offered and a fallback is chosen.
				if (position >= languageSpinner.Count)
				{
					if (current.Name.StartsWith("zh"))
					{
						string chineseName;
						// Simplified script for mainland and Singapore names: "zh-CN" and "zh-SG"
						// give zh-CHS, while "zh-TW" or "zh-HK" give zh-CHT.
						if (current.Name.ToLower().EndsWith("cn") || current.Name.ToLower().EndsWith("sg"))
							chineseName = "zh-CHS";
						else
							chineseName = "zh-CHT";
						// FirstOrDefault yields null when no culture of that exact name exists.
						fallback = (from culture in CultureInfo.GetCultures(CultureTypes.AllCultures)
									where culture.Name.Equals(chineseName)
									select culture).FirstOrDefault();
					}
					else
						fallback = (from culture in CultureInfo.GetCultures(CultureTypes.AllCultures)
									where culture.EnglishName == "English"
									select culture).FirstOrDefault();

					// The fallback's position is looked up in the same list that filled the
					// spinner; IndexOf returns -1 when the fallback is not in it.
					position = cultures.IndexOf(fallback);
				}

				languageSpinner.SetSelection(position);
			}
			catch (Exception exc)
			{
				diagnostics.CommonDiagnostics(exc);
			}
		}
		/// <summary>
		/// Selects the current distance unit and angle unit in their spinner controls
		/// </summary>
		private void SelectUnits()
		{
			try
			{
				Brimeto.Solvarix.Core.Model.TypesAndEnums.UnitManager unitManager = Model.Instance.UnitManager;
				// Unknown unit values fall to the default case and keep position 0, the first
				// spinner item.
				int selection = 0;
				DistUnitType distanceUnit = unitManager.distanceunit;
				switch (distanceUnit)
				{
					case DistUnitType.METRES:
						selection = 0;
						break;

					case DistUnitType.CENTIMETERS:
						selection = 1;
						break;

					case DistUnitType.FEET:
						selection = 2;
						break;

					default:
						break;
				}


				distanceUnitSpinner.SetSelection(selection);

				// Reset so an unmatched angle unit also lands on position 0 rather than the
				// distance position.
				selection = 0;
				Brimeto.Solvarix.Mathematics.Types.angleunittype angleUnit = unitManager.angleunit;
				switch (angleUnit)
				{
					case angleunittype.DECIMALDEGREE:
						selection = 0;
						break;

					case angleunittype.degreeMinute:
						selection = 1;
						break;

					case angleunittype.DMS:
						selection = 2;
						break;

					default:
						break;
				}


				angleUnitSpinner.SetSelection(selection);
			}
			catch (Exception exc)
			{
				diagnostics.CommonDiagnostics(exc);
			}
		}
		/// <summary>
		/// Applies the chosen language; positions follow the cultures list the spinner was filled from.
		/// </summary>
		private void OnLanguageSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			// Bounds are checked because the event position is only meaningful inside the culture
			// list the adapter was built from.
			if (e.Position >= 0 && e.Position < cultures.Count)
				translationManager.SetLanguageConfiguration(cultures[e.Position]);
		}

		/// <summary>
		/// Stores the chosen distance unit under the key ModelSerialiser loads it from; positions
		/// follow the distance list in FillSpinners: metres, centimetres, feet.
		/// </summary>
		private void OnDistanceUnitSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			// Array order must stay identical to the distanceUnits list in FillSpinners and the
			// switch in SelectUnits; position 2 maps to FEET.
			DistUnitType[] units = { DistUnitType.METRES, DistUnitType.CENTIMETERS, DistUnitType.FEET };
			if (e.Position < 0 || e.Position >= units.Length)
				return;
			Model.Instance.UnitManager.distanceunit = units[e.Position];
			// The enum is stored as its integer value, so reordering DistUnitType members would
			// change what stored numbers mean.
			config.UpdateEntry(ConfigurationKeyEnum.DistanceUnit.ToString(), (int)Model.Instance.UnitManager.distanceunit);
		}

		/// <summary>
		/// Stores the chosen angle unit; positions follow the angle list in FillSpinners: decimal
		/// degrees, degree-minute, degree-minute-second.
		/// </summary>
		private void OnAngleUnitSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			angleunittype[] units = { angleunittype.DECIMALDEGREE, angleunittype.degreeMinute, angleunittype.DMS };
			if (e.Position < 0 || e.Position >= units.Length)
				return;
			Model.Instance.UnitManager.angleunit = units[e.Position];
			// Stored as an integer, like the distance unit, under the AngleUnit key name.
			config.UpdateEntry(ConfigurationKeyEnum.AngleUnit.ToString(), (int)Model.Instance.UnitManager.angleunit);
		}

		private void OnAutoStartWizardClick(object sender, EventArgs e)
		{
			// Click fires after the checkbox toggles, so Checked already holds the new state that
			// is copied to the model and config.
			Model.Instance.ApplicationManager.wizardOnStartup = autoStartWizardCheckBox.Checked;
			config.UpdateEntry("ShowAtStartup_Wizard", Model.Instance.ApplicationManager.wizardOnStartup);
		}

		/// <summary>
		/// Collects the cultures that have translated resources
		/// </summary>
		private void LoadCultures()
		{
			try
			{
				// Keeps only non-invariant cultures that have their own resource set; tryParents
				// false stops a culture counting through a parent culture's resources.
				foreach (CultureInfo culture in
					CultureInfo.GetCultures(CultureTypes.AllCultures).ToList().Where((candidate) => !candidate.Equals(CultureInfo.InvariantCulture)).
					Select((candidate) => new { Culture = candidate, Set = SolvarixStringDB.ResourceManager.GetResourceSet(candidate, true, false) }).
					Where((entry) => entry.Set != null).Select((entry) => entry.Culture).ToList())
				{

					// Names are lower-cased so the prefix checks below match regardless of case.
					string name = culture.Name.ToLower();
					if (name.StartsWith("az"))
						continue;
					if (name.StartsWith("bg"))
						continue;
					if (name.StartsWith("da"))
						continue;

					// Cultures are appended in GetCultures order, which becomes the spinner
					// display order.
					cultures.Add(culture);
				}
			}
			catch (Exception exc)
			{
				diagnostics.CommonDiagnostics(exc);
			}
		}

		/// <summary>
		/// Fills the language, angle unit and distance unit spinners
		/// </summary>
		private void FillSpinners()
		{
			try
			{

				// Without a context no adapter can be built; the exception is logged below and all
				// three spinners are left without adapters.
				if (view?.Context is null)
					throw new NullReferenceException();
				// Each language is shown by its native name, e.g. a German culture appears as
				// "Deutsch".
				ArrayAdapter languageAdapter = new(view.Context, Android.Resource.Layout.SimpleSpinnerItem, cultures.Select((culture) => culture.NativeName).ToList());

				((Spinner)languageSpinner).Adapter = languageAdapter;

				// Order decimal degrees, degree-minute, degree-minute-second must match the angle
				// arrays in SelectUnits and OnAngleUnitSelected.
				List<string> angleUnits = new() { Resources.GetString(Resource.String.UNIT_DD), Resources.GetString(Resource.String.UNIT_DD_MM),
					Resources.GetString(Resource.String.UNIT_DD_MM_SS)};
				ArrayAdapter angleAdapter = new(view.Context, Android.Resource.Layout.SimpleSpinnerItem, angleUnits);
				((Spinner)angleUnitSpinner).Adapter = angleAdapter;


				// Order metres, centimetres, feet must match OnDistanceUnitSelected and
				// SelectUnits.
				List<string> distanceUnits = new()
				{
					Resources.GetString(Resource.String.UNIT_M),
					Resources.GetString(Resource.String.UNIT_CM),
					Resources.GetString(Resource.String.UNIT_FF),
				};
				ArrayAdapter distanceAdapter = new(view.Context, Android.Resource.Layout.SimpleSpinnerItem, distanceUnits);
				((Spinner)distanceUnitSpinner).Adapter = distanceAdapter;
			}
			catch (Exception exc)
			{
				diagnostics.CommonDiagnostics(exc);
			}
		}

		/// <summary>
		/// Hides the coordinate system selection and its label
		/// </summary>
		private void HideCoordinateSystem()
		{

			// Relies on the view field set in OnCreateView; both the spinner and its label are
			// hidden if present.
			Spinner spinner = coordinateSystemSpinner;

			if (spinner != null)
				coordinateSystemSpinner.Visibility = ViewStates.Gone;

			TextView textview = view.FindViewById<TextView>(Resource.Id.General_TV_Coordinate_System);
			if (textview != null)
				textview.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Launches the button bar configuration page
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ShowButtonBarConfiguration(object sender, EventArgs e)
		{
			navigationManager.ShowButtonBarConfigurationPage();

		}

		/// <summary>
		/// Returns to the map view and recreates the UI, or goes back when not hosted by the main activity
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnUpdateDataClick(object sender, EventArgs e)
		{
			try
			{
				// Exact type comparison, so a subclass of MainActivity takes the OnBackPressed
				// path instead.
				if (Activity.GetType() == typeof(MainActivity))
					((MainActivity)Activity).ShowMapViewAndRecreateUI();
				else
					Activity.OnBackPressed();
			}
			catch (System.Exception exc)
			{
				diagnostics.CommonDiagnostics(exc);
			}
		}
		/// <summary>
		/// Stops listening to the project synchronization and marks it finished
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnProjectsSynchronization(object sender, bool e)
		{
			// A true argument is ignored and the subscription stays in place.
			if (e)
				return;

			// The handler detaches itself, so it acts only once per subscription.
			repositoryManager.SolvarixProjectsSynchronization -= OnProjectsSynchronization;


			synchronizationFinished = true;
		}
	}
}
