// Stand-in for the Com.Tooltip binding (a tooltip bubble anchored to a view): the builder keeps the
// settings, Show marks the tooltip shown and PerformClick raises Click.
using System;
using Android.Graphics;
using Android.Views;

namespace Com.Tooltip
{
    /// <summary>
    /// Keeps the builder's settings, and Show only sets IsShowing and puts nothing on screen,
    /// unlike the library, where Show displays the bubble at the anchor view.
    /// </summary>
    public class Tooltip
    {
        private Tooltip(Builder builder)
        {
            AnchorView = builder.AnchorView;
            Text = builder.Text;
            BackgroundColor = builder.BackgroundColor;
            TextColor = builder.TextColor;
            Cancelable = builder.Cancelable;
        }

        public event EventHandler Click;

        public View AnchorView { get; }

        public string Text { get; }

        public Color BackgroundColor { get; }

        public Color TextColor { get; }

        public bool Cancelable { get; }

        public bool IsShowing { get; private set; }

        public void Show()
        {
            IsShowing = true;
        }

        public void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        public class Builder
        {
            public Builder(View anchorView)
            {
                AnchorView = anchorView;
            }

            internal View AnchorView { get; }

            internal string Text { get; private set; }

            internal Color BackgroundColor { get; private set; }

            internal Color TextColor { get; private set; }

            internal bool Cancelable { get; private set; }

            public Builder SetText(string text)
            {
                Text = text;
                return this;
            }

            public Builder SetBackgroundColor(Color color)
            {
                BackgroundColor = color;
                return this;
            }

            public Builder SetTextColor(Color color)
            {
                TextColor = color;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                Cancelable = cancelable;
                return this;
            }

            public Tooltip Build()
            {
                return new Tooltip(this);
            }
        }
    }
}
