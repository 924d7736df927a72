/*
 * Switches the main button bar between modes. Each mode loads its list of button definitions,
 * resets the scroll position and redraws the button images. CreateMainList stores the chosen list
 * and fills _currentMain with one index per entry, so it runs before SetMainButtonImages in every
 * mode setter. The collect and modal modes also refresh the satellite button while GNSS is on. The
 * helpers clear or extend the parallel button and container lists and wrap a view in a styled
 * container.
 */
namespace Brimeto.Solvarix.Application.Droid
{
	using System;
	using System.Collections.Generic;

    using Android.Views;
    using Android.Widget;

    using AndroidX.Core.Content;

    using Brimeto.Solvarix.Application.GUI.Droid;
	using Brimeto.Solvarix.Application.GUI.Droid.Helper;
	using Brimeto.Solvarix.Application.Droid.Activities;
	using Brimeto.Solvarix.Application.Droid.Fragments;
	using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
	using Brimeto.Solvarix.Core.Model.Provider;
	using Brimeto.Solvarix.Core.Model.TypesAndEnums;
	using Brimeto.Solvarix.Storage.Core.Types;

	public partial class MainActivity :
			SolvarixActivity,
			System.IObserver<GNSSPositionData>,
			System.IObserver<GNSSSatelliteData>,
			MapViewFragment.MainActivityCallback,
			DisplayFragment.MainActivityCallback,
			TolerancesFragment.MainActivityCallback,
			ApplicationFragment.MainActivityCallback,
			GNSSFragment.MainActivityCallback
    {
		/// <summary>
		/// Clears both lists together so buttons and containers stay index-aligned; a null list is
		/// skipped.
		/// </summary>
		private void ClearMainButtons()
		{
			if (MainButtons != null)
				MainButtons.Clear();

			if (MainButtonContainers != null)
				MainButtonContainers.Clear();
		}

		/// <summary>
		/// Appends the button and its container at the same position in the two parallel lists.
		/// </summary>
		private void AddMainButtons(SolvarixButton btn, RelativeLayout container)
		{
			if (MainButtons != null)
				MainButtons.Add(btn);

			if (MainButtonContainers != null)
				MainButtonContainers.Add(container);
		}

		public void CreateMainList(List<MainButtonContent> defined)
		{
			// Cleared before the null check so that a null list leaves no stale indices; a list of
			// three entries yields indices 0, 1 and 2.
			_currentMain.Clear();
			_currentMainList = defined;
			if (defined == null)
				return;

			for (var i = 0; i < defined.Count; ++i)
			{
				_currentMain.Add(i);
			}
		}


		public void SetMainNoMode()
		{
			CreateMainList(null);
			MainScrollPos = 0;
			SetMainButtonImages();
		}

		public void SetMainHome123Mode()
		{
			CreateMainList(MainHome123);

			MainScrollPos = 0;
			SetMainButtonImages();
		}

		public void SetMainConstrStartMode()
		{
			CreateMainList(MainConstrStart);

			MainScrollPos = 0;
			SetMainButtonImages();
		}

		public void SetMainCollectMode()
		{
			CreateMainList(MainCollect);

			MainScrollPos = 0;

			SetMainButtonImages();

			// With GNSS off, the satellite button and the collect latch are left as the redraw set
			// them.
			if (_intaface.GNSS_ON == false)
			{
				return;
			}

			ChangeSatButton(_intaface.SatCount, false, ovalsattype.notsignif);

			// Only these three collection modes go on to the latch check; any other mode returns
			// here.
			switch (_intaface.GNSSUnit.Mode)
			{
				case CollectionMode.LowLatency:
				case CollectionMode.Rate2Hz:
				case CollectionMode.Rate1Hz:
					break;
				default:
					return;
			}

			if (_intaface.IsGNSSContinuousTimerRunning())
			{
				// Latches the collect button to match a continuous collection timer that is still
				// running.
				_intaface.Send_LatchButton_Event(M_buttonbarfunc.FP_Collect, true);
			}
		}

		public void SetMainModalMode()
		{
			CreateMainList(MainModal);

			MainScrollPos = 0;
			SetMainButtonImages();

			if (_intaface.GNSS_ON)
			{
				ChangeSatButton(_intaface.SatCount, false, ovalsattype.notsignif);
			}
		}

		private RelativeLayout SetMainButtonContainer(View viewToAdd)
		{
            RelativeLayout container = new RelativeLayout(this);
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
            // A 1 dp right margin, converted to pixels, separates adjacent buttons.
            layoutParams.SetMargins(0, 0, ScalingAndroid.DpToPx(1), 0);
            container.LayoutParameters = layoutParams;
            container.Background = ContextCompat.GetDrawable(this, Resource.Drawable.ButtonSelectorMain);

            if (viewToAdd != null)
            {
                container.AddView(viewToAdd);
            }

            container.RequestLayout();

            return container;
		}


	}
}
