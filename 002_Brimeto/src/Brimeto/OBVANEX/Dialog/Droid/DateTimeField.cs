/*
 * Lets the user edit a date-time element through two chained Android dialogs: a click opens a date
 * picker, and picking a date stores it and opens a 24-hour time picker. Both dialogs share the
 * _backNavigation flag, which their key handler rewrites on each key press so that a Back press
 * stops the pending set callbacks. The date step keeps the stored time of day, and the time step
 * keeps the stored date.
 */
using System;
using Android.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Content;
using Android.OS;
using Android.Util;
using Brimeto.OBVANEX.Elements;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public class DateTimeField : StringField
    {
        public DateTimeField(Elements.Element element) : base(element)
        {
            this.LayoutId = 8;
            this.StringElement.ShowChoiceIndicator = true;
            this.Selectable = true;
        }

        private DateTimeElement DateElement => Element as DateTimeElement;
        /// <summary>
        /// True once the last key press in either picker was Back; it is cleared on each new click
        /// so that an earlier cancel does not block the next edit.
        /// </summary>
        private bool _backNavigation;

        protected override void OnClicked()
        {
            this._backNavigation = false;

            if (this._context == null)
            {
                Log.Warn(nameof(DateTimeElement), "No Context for Edit");
                return;
            }

            DateTime? currentValue = this.DateElement.DateTimeValue;
            DateTime date = (currentValue != null ? currentValue.Value : DateTime.Now);

            // Android counts months from zero, so a stored March (3) is passed as 2.
            DatePickerDialog datePicker = new DatePickerDialog(_context, SetDate, date.Year, date.Month - 1, date.Day);

            // Bounds apply only when both are set, and a single bound is ignored.
            if (this.DateElement.DateTimeMaximum != null && this.DateElement.DateTimeMinimum != null)
            {
                datePicker.DatePicker.MinDate = GetMaxMinMilliseconds(this.DateElement.DateTimeMinimum.Value);
                datePicker.DatePicker.MaxDate = GetMaxMinMilliseconds(this.DateElement.DateTimeMaximum.Value);
            }

            datePicker.KeyPress += HandleSoftKey;


            datePicker.Show();
        }

        private void SetDate(object sender, DatePickerDialog.DateSetEventArgs a)
        {
            if (_backNavigation)
            {
                return;
            }

            int minute = 0;
            int hour = 0;

            int sec = 0;
            DateTime? currentValue = this.DateElement.DateTimeValue;
            DateTime date = (currentValue != null ? currentValue.Value : DateTime.Now);

            // Keeps the existing time of day, so with no stored value the chosen date is stored at
            // midnight.
            if (this.DateElement.DateTimeValue != null)
            {
                date = this.DateElement.DateTimeValue.Value;
                minute = date.Minute;
                hour = date.Hour;
                sec = date.Second;
            }

            this.DateElement.DateTimeValue = new DateTime(a.Date.Year, a.Date.Month, a.Date.Day, hour, minute, sec);

            currentValue = this.DateElement.DateTimeValue;
            date = (currentValue != null ? currentValue.Value : DateTime.Now);

            TimePickerDialog timePicker = new TimePickerDialog(_context, SetTime, date.Hour, date.Minute, true);

            timePicker.KeyPress += HandleSoftKey;
            timePicker.SetTitle(string.Empty);
            timePicker.Show();
        }

        private void SetTime(object sender, TimePickerDialog.TimeSetEventArgs args)
        {
            if (_backNavigation)
            {
                return;
            }

            // These fallbacks are used only when no value is stored, and seconds are always reset
            // to zero.
            int day = 1;
            int month = 1;
            int year = 2000;

            if (this.DateElement.DateTimeValue != null)
            {
                DateTime date = this.DateElement.DateTimeValue.Value;
                day = date.Day;
                month = date.Month;
                year = date.Year;
            }

            this.DateElement.DateTimeValue = new DateTime(year, month, day, args.HourOfDay, args.Minute, 0);
        }

        private void HandleSoftKey(object sender, DialogKeyEventArgs args)
        {
            // Every key press rewrites the flag, so any key other than Back clears it.
            this._backNavigation = args.KeyCode == Keycode.Back;

            // if you don't do this then the action doesn't go to the 'parent' dialog (platform design)
            args.Handled = false;
            
        }
        /// <summary>
        /// Gives milliseconds since 1970-01-01, the unit that DatePicker bounds take, with no
        /// time-zone adjustment; for example, one day after that point gives 86,400,000.
        /// </summary>
        protected long GetMaxMinMilliseconds(DateTime time) => (long)(time - new DateTime(1970, 1, 1)).TotalMilliseconds;
    }
}
