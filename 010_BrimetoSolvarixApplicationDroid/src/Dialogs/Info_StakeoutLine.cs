/*
 * Shows a stakeout check dialog that tests the horizontal offset, and optionally the chain and
 * vertical offsets, against their limits, marks each check green or red and lets the user accept
 * or cancel. The full constructor stores the offsets, limits, a node and two callbacks.
 * OnCreateView inflates the layout, calls ShowValues to set the title and fill the rows, then
 * wires both buttons to one shared handler. OnButtonClick tells the buttons apart by their
 * ButtonFunction, runs the matching callback and then dismisses the dialog.
 */
using System;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Tools;
using Math = System.Math;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public class Info_StakeoutLine : InSphereDialogFragment
        {
            private View rootView;
            /// <summary>
            /// Short unit label appended after every formatted value; both constructors read it
            /// once, when the dialog object is built.
            /// </summary>
            private readonly string units;
            /// <summary>
            /// Never shown in the dialog; it is only handed back to acceptAction together with
            /// averaged.
            /// </summary>
            private readonly gpsnode gnssNode;

            private readonly double horizontalOffset;
            private readonly double horizontalOffsetLimit;
            private readonly bool hasChain;
            private readonly double chainOffset;
            private readonly double chainOffsetLimit;
            private readonly bool hasVerticalOffset;
            private readonly double verticalOffset;
            private readonly double verticalOffsetLimit;
            private readonly bool averaged;

            private readonly Action<gpsnode, bool> acceptAction;
            private readonly Action cancelAction;

            /// <summary>
            /// Leaves offsets, limits and flags at their defaults and both callbacks null, so a
            /// button press only dismisses. With a horizontal limit of 0, the check 0 &lt; 0 fails
            /// and the title shows the failing text.
            /// </summary>
            public Info_StakeoutLine()
            {
                units = SolvarixString.getunitsShort(Model.Instance.UnitManager.distanceunit);
            }

            public Info_StakeoutLine(
                gpsnode gnssNode,
                double horizontalOffset,
                double horizontalOffsetLimit,
                bool hasChain,
                double chainOffset,
                double chainOffsetLimit,
                bool hasVerticalOffset,
                double verticalOffset,
                double verticalOffsetLimit,
                bool averaged,
                Action<gpsnode, bool> acceptAction,
                Action cancelAction)
            {
                this.gnssNode = gnssNode;
                this.horizontalOffset = horizontalOffset;
                this.horizontalOffsetLimit = horizontalOffsetLimit;
                this.hasChain = hasChain;
                this.chainOffset = chainOffset;
                this.chainOffsetLimit = chainOffsetLimit;
                this.hasVerticalOffset = hasVerticalOffset;
                this.verticalOffset = verticalOffset;
                this.verticalOffsetLimit = verticalOffsetLimit;
                this.averaged = averaged;
                this.acceptAction = acceptAction;
                this.cancelAction = cancelAction;
                units = SolvarixString.getunitsShort(Model.Instance.UnitManager.distanceunit);
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View onCreateView = base.OnCreateView(inflater, container, savedInstanceState);
                rootView = inflater.Inflate(Resource.Layout.dialog_data_stakeoutline, container, false);
                // On a null inflation the method returns before ShowValues and before any button
                // is wired.
                if (rootView == null) return null;
                CurrentContext = rootView.Context;
                // Must run after rootView is set, because ShowValues looks up every row in it; it
                // also sets the title through Dialog.
                ShowValues();
                SolvarixButton conformButton = rootView.FindViewById<SolvarixButton>(Resource.Id.buttonconform);
                conformButton.ButtonFunction = M_buttonbarfunc.button_continue;
                // Both buttons share OnButtonClick, which separates them by the ButtonFunction
                // assigned here.
                conformButton.Click += OnButtonClick;
                SolvarixButton cancelButton = rootView.FindViewById<SolvarixButton>(Resource.Id.buttoncancel);
                cancelButton.ButtonFunction = M_buttonbarfunc.button_cancel;
                cancelButton.Click += OnButtonClick;
                return rootView;
            }

            private void ShowValues()
            {
                // The comparisons are strict, so an offset equal to its limit fails. For example,
                // an offset of -0.05 with a limit of 0.05 gives 0.05 < 0.05, which is false, so
                // the row turns red. A disabled chain or vertical check counts as passing and
                // never changes the title.
                bool goodH = Math.Abs(horizontalOffset) < horizontalOffsetLimit;
                bool goodV = !hasVerticalOffset || Math.Abs(verticalOffset) < verticalOffsetLimit;
                bool goodC = !hasChain || Math.Abs(chainOffset) < chainOffsetLimit;
                // The title uses the passing text only when every enabled check passes.
                bool good = goodH && goodV && goodC;
                if (good)
                {
                    Dialog.SetTitle(GetString(Resource.String.dialog_title_shiftok));
                }
                else
                {
                    Dialog.SetTitle(GetString(Resource.String.dialog_title_shiftnok));
                }
                var goodColor = Color.DarkGreen;
                var badColor = Color.DarkRed;

                ImageViewCompat.SetImageTintList(rootView.FindViewById<ImageView>(Resource.Id.goodIconH),
                                                 ColorStateList.ValueOf(goodH ? goodColor : badColor));
                rootView.FindViewById<TextView>(Resource.Id.val_offsetHLimit).Text
                    = FormatDistance(horizontalOffsetLimit) + " " + units;
                rootView.FindViewById<TextView>(Resource.Id.val_offsetH).Text
                    = FormatDistance(horizontalOffset) + " " + units;

                var chainIcon = rootView.FindViewById<ImageView>(Resource.Id.goodIconC);
                var chainLimit = rootView.FindViewById<TextView>(Resource.Id.val_offsetCLimit);
                // With a chain check, the icon is tinted and the limit and offset are filled in;
                // without one, its icon, limit, warning and table are all hidden.
                if (hasChain)
                {
                    ImageViewCompat.SetImageTintList(chainIcon,
                                                     ColorStateList.ValueOf(goodC ? goodColor : badColor));
                    chainLimit.Text = FormatDistance(chainOffsetLimit) + " " + units;
                    rootView.FindViewById<TextView>(Resource.Id.val_offsetC).Text
                        = FormatDistance(chainOffset) + " " + units;
                }
                else
                {
                    chainIcon.Visibility = ViewStates.Gone;
                    chainLimit.Visibility = ViewStates.Gone;
                    rootView.FindViewById<TextView>(Resource.Id.warn_C).Visibility = ViewStates.Gone;
                    rootView.FindViewById<TableLayout>(Resource.Id.table_offsetC).Visibility = ViewStates.Gone;
                }

                var verticalIcon = rootView.FindViewById<ImageView>(Resource.Id.goodIconV);
                var verticalLimit = rootView.FindViewById<TextView>(Resource.Id.val_offsetVLimit);
                // The vertical row follows the same pattern as the chain row, keyed on
                // hasVerticalOffset.
                if (hasVerticalOffset)
                {
                    ImageViewCompat.SetImageTintList(verticalIcon,
                                                     ColorStateList.ValueOf(goodV ? goodColor : badColor));
                    verticalLimit.Text = FormatDistance(verticalOffsetLimit) + " " + units;
                    rootView.FindViewById<TextView>(Resource.Id.val_offsetV).Text
                        = FormatDistance(verticalOffset) + " " + units;
                }
                else
                {
                    verticalIcon.Visibility = ViewStates.Gone;
                    verticalLimit.Visibility = ViewStates.Gone;
                    rootView.FindViewById<TextView>(Resource.Id.warn_V).Visibility = ViewStates.Gone;
                    rootView.FindViewById<TableLayout>(Resource.Id.table_offsetV).Visibility = ViewStates.Gone;
                }
            }

            /// <summary>
            /// DisplayDistance writes its result into the ref string, which starts as null. The
            /// unit is read from the model at each call, not from the units field.
            /// </summary>
            private static string FormatDistance(double value)
            {
                string text = null;
                SolvarixString.DisplayDistance(value, ref text, Model.Instance.UnitManager.distanceunit, 3);
                return text;
            }

            private void OnButtonClick(object sender, EventArgs e)
            {
                // The sender is cast to SolvarixButton without a check. Any button whose function
                // is not continue is handled as cancel.
                if (((SolvarixButton) sender).ButtonFunction == M_buttonbarfunc.button_continue)
                {
                    // The callback gets the stored node and averaged flag unchanged. The
                    // null-conditional call skips it when no callback was given.
                    acceptAction?.Invoke(gnssNode, averaged);
                }
                else
                {
                    cancelAction?.Invoke();
                }
                // Runs after either branch, so the dialog closes whether the user accepts or
                // cancels.
                Dismiss();
            }

            /// <summary>
            /// Overrides the base hook with an empty body, so this dialog refreshes no strings
            /// here.
            /// </summary>
            public override void ReferenceStrings()
            {
               
            }
        }
    }
