/*
 * Shows details of the connected GNSS receiver as a scrolling list and lets the user send a
 * subscription unlock code. Receiver data arrives either from an observed DeviceInfo provider
 * through OnNext or from a fresh GetInfo call after a successful unlock. Both paths go through
 * LoadInfo, which rebuilds the shared InfoList as section headers and name/value rows and attaches
 * a new GNSSInfoAdapter to the recycler view. The adapter maps each item's Type to a view type,
 * inflates a header or a two-line row for it, and binds Name and Info by position. The optional
 * callback runs when the dialog is destroyed.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Tools;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
	using IDiagnostics = Brimeto.Solvarix.IDiagnostics.IDiagnostics;

	public class GNSSReceiverInfoDialog : InSphereDialogFragment, IObserver<DeviceInfo>
	{
		/// <summary>
		/// Leaves mCallback null, so OnDestroy invokes nothing for a dialog built this way.
		/// </summary>
		public GNSSReceiverInfoDialog()
		{
			this.mIDiagnostics = DependencyManager.Get<IDiagnostics>();
			this.iSolvarix = Model.Instance.ApplicationManager.iSolvarix;
			this.mInfo = null;
			this.mHideSubscription = false;
			this.mCallback = null;
		}

		/// <summary>
		/// The callback is kept for OnDestroy, which invokes it before the base teardown.
		/// </summary>
		public GNSSReceiverInfoDialog(DeviceInfo info, int requestCode, bool hideSubscription, Action callback)
		{
			this.mIDiagnostics = DependencyManager.Get<IDiagnostics>();
			this.iSolvarix = Model.Instance.ApplicationManager.iSolvarix;
			this.mCallback = callback;
			this.mHideSubscription = hideSubscription;
			this.mRequestCode = requestCode;
			this.mInfo = info;
		}

		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			Android.App.Dialog dialog = base.OnCreateDialog(savedInstanceState);
			// The listener gets a back reference to this fragment through OurBoss so key presses
			// on the dialog can be routed to it.
			OurOnKeyListener ourOnKeyListener = new OurOnKeyListener();
			ourOnKeyListener.OurBoss = this;
			dialog.SetOnKeyListener(ourOnKeyListener);
			return dialog;
		}

		public override void ReferenceStrings()
		{
			try
			{
				// If a view or resource lookup throws, the exception is logged as fatal and not
				// propagated, so the dialog stays open with whatever text was set.
				this.mDialog.FindViewById<TextView>(2131230975).Text = base.Resources.GetString(2131624154);
				((TextView)this.mDialog.FindViewById<SolvarixButton>(2131231519)).Text = base.Resources.GetString(2131624781);
			}
			catch (Exception ex)
			{
				this.mIDiagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Fatal);
			}
		}

		/// <summary>
		/// Does nothing unless a GNSS unit exists and is running. It also stops at the first
		/// failure: a code that is blank after trimming, or the unit rejecting the code.
		/// </summary>
		private void UnlockGPS(object s, EventArgs e)
		{
			DeviceInfo info = null;
			IGNSSUnit gnssunit = this.iSolvarix.GNSSUnit;
			if (gnssunit != null && this.iSolvarix.GNSSUnit.Running)
			{
				string unlockCode = this.mCodeTextView.Text.Trim();
				if (!(unlockCode != string.Empty))
				{
					return;
				}
				DateTime dateTime = default(DateTime);
				// The DateTime out value is discarded; only the returned flag decides whether the
				// list is refreshed.
				if (!this.iSolvarix.GNSSUnit.SendSubscriptionUnlockCode(unlockCode, out dateTime))
				{
					return;
				}
				// After an accepted code the GPS is stopped. The info is then re-read with
				// GetInfo(true) and the list is rebuilt, so the new subscription data shows.
				this.iSolvarix.GNSSUnit.StopGPS(false);
				info = this.GetNewInfo();
				this.LoadInfo(info);
			}
		}

		public override void OurOnBackPressed()
		{
			this.Dismiss();
		}

		public override void OnDestroy()
		{
			// The delegate is read once into a local so that the null check and the call use the
			// same value.
			Action action = this.mCallback;
			if (action != null)
			{
				action();
			}
			base.OnDestroy();
		}

		/// <summary>
		/// Only the latest subscription token is kept. A second Subscribe overwrites it, and
		/// Unsubscribe then disposes just the last one.
		/// </summary>
		public void Subscribe(IObservable<DeviceInfo> provider)
		{
			if (provider != null)
			{
				this.unsubscriber = provider.Subscribe(this);
			}
		}

		public void Unsubscribe()
		{
			if (this.unsubscriber != null)
			{
				this.unsubscriber.Dispose();
			}
		}

		public void OnCompleted()
		{
			this.Unsubscribe();
		}

		public void OnError(Exception ex)
		{
			// Provider errors are only logged at fatal level; the subscription token is not
			// disposed here.
			this.mIDiagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Fatal);
		}

		public void OnNext(DeviceInfo info)
		{
			// Each pushed DeviceInfo fully replaces the displayed list.
			this.LoadInfo(info);
		}

		private DeviceInfo GetNewInfo()
		{
			return this.iSolvarix.GNSSUnit.GetInfo(true);
		}

		/// <summary>
		/// InfoList is cleared first, so a null info leaves an empty list. The adapter is still
		/// recreated and attached in that case, which empties the view.
		/// </summary>
		private void LoadInfo(DeviceInfo info)
		{
			string antennaHeight = null;
			this.InfoList.Clear();
			DeviceInfo deviceInfo = info;
			if (deviceInfo != null)
			{
				this.InfoList.Add(new DeviceInfoItem
				{
					Type = 0,
					Name = base.Resources.GetString(2131624291)
				});
				this.InfoList.Add(new DeviceInfoItem
				{
					Type = 1,
					Name = base.Resources.GetString(2131624234),
					Info = info.Manufacturer
				});
				this.InfoList.Add(new DeviceInfoItem
				{
					Type = 1,
					Name = base.Resources.GetString(2131624057),
					Info = info.DeviceName
				});
				this.InfoList.Add(new DeviceInfoItem
				{
					Type = 1,
					Name = base.Resources.GetString(2131624100),
					Info = info.Firmware
				});
				this.InfoList.Add(new DeviceInfoItem
				{
					Type = 1,
					Name = base.Resources.GetString(2131624357),
					Info = info.Serial
				});
				this.InfoList.Add(new DeviceInfoItem
				{
					Type = 1,
					Name = base.Resources.GetString(2131624091),
					Info = info.Expire
				});
				// The subscriptions header and rows appear only when at least one subscription
				// exists. Each row shows start and end as short dates joined by " - ".
				if (info.Subscriptions.Count > 0)
				{
					this.InfoList.Add(new DeviceInfoItem
					{
						Type = 0,
						Name = base.Resources.GetString(2131624154)
					});
					foreach (DeviceInfo.Subscription rDistanceDisp in info.Subscriptions)
					{
						this.InfoList.Add(new DeviceInfoItem
						{
							Type = 1,
							Name = rDistanceDisp.Name,
							Info = rDistanceDisp.DateStart.ToShortDateString() + " - " + rDistanceDisp.DateEnd.ToShortDateString()
						});
					}
				}
				// The IMU section depends on the unit's supportsIMU flag, not on info. Its row
				// name prefixes the section title with "Pole Bias ".
				if (this.iSolvarix.GNSSUnit.supportsIMU)
				{
					string @string = base.Resources.GetString(2131625085);
					this.InfoList.Add(new DeviceInfoItem
					{
						Type = 0,
						Name = @string
					});
					this.InfoList.Add(new DeviceInfoItem
					{
						Type = 1,
						Name = "Pole Bias " + @string,
						Info = info.CalibrationPoleBiasExpired
					});
				}
				this.InfoList.Add(new DeviceInfoItem
				{
					Type = 0,
					Name = base.Resources.GetString(2131624640)
				});
				this.InfoList.Add(new DeviceInfoItem
				{
					Type = 1,
					Name = base.Resources.GetString(2131623945),
					Info = info.GNSS.AntennaName
				});
				// BottomOfAntennaMount is formatted in the current distance unit, and the short
				// unit label is appended after a space. For example, a formatted "1.80" with label
				// "m" gives "1.80 m".
				antennaHeight = "";
				SolvarixString.DisplayDistanceHigh(info.GNSS.BottomOfAntennaMount, out antennaHeight, Model.Instance.UnitManager.distanceunit);
				antennaHeight = string.Concat(antennaHeight, " ", SolvarixString.getunitsShort(Model.Instance.UnitManager.distanceunit));
				// The listed receiver models get a different row label for the antenna height than
				// all other models; the value string is the same in both branches.
				switch (this.iSolvarix.GNSSUnit.GPS_model())
				{
				case Brimeto.Solvarix.Storage.Core.Types.GpsModel.GPS_MOS:
				case Brimeto.Solvarix.Storage.Core.Types.GpsModel.GPS_Tempest:
				case Brimeto.Solvarix.Storage.Core.Types.GpsModel.GPS_Zephyr2:
				case Brimeto.Solvarix.Storage.Core.Types.GpsModel.GPS_ZephyrGen2:
				case Brimeto.Solvarix.Storage.Core.Types.GpsModel.GPS_ZephyrGen2_Classic:
					this.InfoList.Add(new DeviceInfoItem
					{
						Type = 1,
						Name = base.Resources.GetString(2131623947),
						Info = antennaHeight
					});
					break;
				default:
					this.InfoList.Add(new DeviceInfoItem
					{
						Type = 1,
						Name = base.Resources.GetString(2131623946),
						Info = antennaHeight
					});
					break;
				}
			}
			// A new adapter is built on every load. It stores a reference to InfoList itself, so
			// later clears of InfoList affect what it binds.
			this.mAdapter = new GNSSReceiverInfoDialog.GNSSInfoAdapter(this.InfoList);
			this.mRecyclerView.SetAdapter(this.mAdapter);
		}

		/// <summary>
		/// Holder for name/value rows: Title receives Name and Message receives Info.
		/// </summary>
		protected class GNSSInfoItemHolder : RecyclerView.ViewHolder
		{
			public TextView Title { get; private set; }

			public TextView Message { get; private set; }

			public GNSSInfoItemHolder(View itemView) : base(itemView)
			{
				this.Title = itemView.FindViewById<TextView>(16908308);
				this.Message = itemView.FindViewById<TextView>(16908309);
			}
		}

		/// <summary>
		/// Holder for section header rows, which show only Name.
		/// </summary>
		protected class GNSSInfoHeaderHolder : RecyclerView.ViewHolder
		{
			public GNSSInfoHeaderHolder(View itemView) : base(itemView)
			{
				this.Title = itemView.FindViewById<TextView>(2131231010);
			}

			public TextView Title { get; private set; }
		}

		protected class GNSSInfoAdapter : RecyclerView.Adapter
		{
			public GNSSInfoAdapter(List<DeviceInfoItem> infoList)
			{
				this.mIDiagnostics = DependencyManager.Get<IDiagnostics>();
				this.mInfoList = infoList;
			}

			public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
			{
				RecyclerView.ViewHolder result = null;
				try
				{
					// View type 1 inflates the header layout and anything else the two-line row
					// layout. If inflation throws, the error is logged and null is returned.
					if (viewType == 1)
					{
						View itemView = LayoutInflater.From(parent.Context).Inflate(2131427506, parent, false);
						result = new GNSSReceiverInfoDialog.GNSSInfoHeaderHolder(itemView);
					}
					else
					{
						View itemView2 = LayoutInflater.From(parent.Context).Inflate(17367044, parent, false);
						result = new GNSSReceiverInfoDialog.GNSSInfoItemHolder(itemView2);
					}
				}
				catch (Exception ex)
				{
					this.mIDiagnostics.GNSSDiagnostics(ex, "");
				}
				return result;
			}

			public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
			{
				// Uses AdapterPosition rather than the position argument. A value of -1
				// (RecyclerView.NO_POSITION) means the holder has no bound position, which is
				// logged and skipped.
				int adapterPosition = holder.AdapterPosition;
				if (adapterPosition == -1)
				{
					this.mIDiagnostics.CommonDiagnostics("GNSSInfoAdapter - list position not set", DiagnosticsLevel.Fatal);
					return;
				}
				int itemViewType = this.GetItemViewType(adapterPosition);
				// The view type decides the holder cast. A holder of the wrong class, or an
				// unknown view type, is left unbound.
				if (itemViewType != 1)
				{
					if (itemViewType != 2)
					{
						return;
					}
					GNSSReceiverInfoDialog.GNSSInfoItemHolder gnssinfoItemHolder = holder as GNSSReceiverInfoDialog.GNSSInfoItemHolder;
					if (gnssinfoItemHolder == null)
					{
						return;
					}
					gnssinfoItemHolder.Title.Text = this.mInfoList[adapterPosition].Name;
					gnssinfoItemHolder.Message.Text = this.mInfoList[adapterPosition].Info;
				}
				else
				{
					GNSSReceiverInfoDialog.GNSSInfoHeaderHolder gnssinfoHeaderHolder = holder as GNSSReceiverInfoDialog.GNSSInfoHeaderHolder;
					if (gnssinfoHeaderHolder == null)
					{
						return;
					}
					gnssinfoHeaderHolder.Title.Text = this.mInfoList[adapterPosition].Name;
				}
			}

			public override int GetItemViewType(int position)
			{
				// Type 0 items become view type 1 (header) and any other Type becomes view type 2
				// (row). For example, the Manufacturer item with Type 1 maps to 2.
				return (this.mInfoList[position].Type != 0) ? 2 : 1;
			}

			public override int ItemCount
			{
				get
				{
					return this.mInfoList.Count;
				}
			}

			private readonly IDiagnostics mIDiagnostics;

			protected List<DeviceInfoItem> mInfoList;
		}

		private readonly IDiagnostics mIDiagnostics;

		/// <summary>
		/// Shared between LoadInfo and the adapter, and cleared and refilled on every load.
		/// </summary>
		private List<DeviceInfoItem> InfoList = new List<DeviceInfoItem>();

		private IDisposable unsubscriber;

		private ISolvarix iSolvarix;

		private View mDialog;

		private EditText mCodeTextView;

		private Button mCloseButton;

		private LinearLayout mHeaderLayout;

		private RecyclerView mRecyclerView;

		private GNSSReceiverInfoDialog.GNSSInfoAdapter mAdapter;

		private DeviceInfo mInfo;

		private bool mHideSubscription;

		private Action mCallback;

		private int mRequestCode;

		private const int TEXT = 1;

		private const int HEADER = 2;
	}
}
