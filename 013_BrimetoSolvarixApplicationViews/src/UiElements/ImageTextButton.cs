/*
 * Shows an image above a small label and runs Command when the view is tapped. It listens to the
 * command's CanExecuteChanged, and after each change of the command or its parameter it sets
 * IsEnabled and dims the view to 0.4 opacity when the command can't run.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Brimeto.Solvarix.Application.Views.UiElements
{
    /// <summary>
    /// A button of an image above its text. A tap runs Command; the button is dimmed while the
    /// command can't run.
    /// </summary>
    public class ImageTextButton : ContentView
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(ImageTextButton), null,
                propertyChanged: (b, o, n) => ((ImageTextButton)b)._image.Source = (ImageSource)n);

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(ImageTextButton), null,
                propertyChanged: (b, o, n) => ((ImageTextButton)b)._label.Text = (string)n);

        /// <summary>
        /// The old and new commands are both passed on, so the CanExecuteChanged subscription can
        /// move from one to the other.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ImageTextButton), null,
                propertyChanged: (b, o, n) => ((ImageTextButton)b).OnCommandChanged((ICommand)o, (ICommand)n));

        /// <summary>
        /// A new parameter can change CanExecute's answer, so the enabled state is checked again.
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(ImageTextButton), null,
                propertyChanged: (b, o, n) => ((ImageTextButton)b).UpdateEnabled());

        private readonly Image _image = new Image { HeightRequest = 32, HorizontalOptions = LayoutOptions.Center };
        private readonly Label _label = new Label { HorizontalTextAlignment = TextAlignment.Center, FontSize = 12 };

        public ImageTextButton()
        {
            Content = new StackLayout { Spacing = 2, Padding = 4, Children = { _image, _label } };
            var tap = new TapGestureRecognizer();
            // The gesture covers the whole view, image and label alike.
            tap.Tapped += (s, e) => Click();
            GestureRecognizers.Add(tap);
        }

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public void Click()
        {
            // The command is read once, so the check and the run use the same instance. CanExecute
            // is asked again here because Click is public and can be called while the view is
            // disabled.
            var command = Command;
            if (command != null && command.CanExecute(CommandParameter))
            {
                command.Execute(CommandParameter);
            }
        }

        private void OnCommandChanged(ICommand oldCommand, ICommand newCommand)
        {
            if (oldCommand != null)
            {
                // Unhooking the old command stops its events from changing this button after it
                // has been replaced.
                oldCommand.CanExecuteChanged -= OnCanExecuteChanged;
            }
            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += OnCanExecuteChanged;
            }
            UpdateEnabled();
        }

        private void OnCanExecuteChanged(object sender, System.EventArgs e)
        {
            UpdateEnabled();
        }

        private void UpdateEnabled()
        {
            // Without a command the button stays enabled at full opacity, and a tap then does
            // nothing.
            var enabled = Command == null || Command.CanExecute(CommandParameter);
            IsEnabled = enabled;
            Opacity = enabled ? 1.0 : 0.4;
        }
    }
}
