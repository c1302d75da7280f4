/*
 * Gesture recognizer element mirroring the pressed recognizer: a bindable Command and
 * CommandParameter, with no invoking logic of its own.
 */
using System.Windows.Input;

using Xamarin.Forms;

namespace EscapeGameFrameWork2.CustomControl
{
    public class GameReleasedGestureRecognizer : Element, IGestureRecognizer
    {
        public ICommand Command
        {
            get { return (ICommand)this.GetValue(GameReleasedGestureRecognizer.CommandProperty); }
            set { this.SetValue(GameReleasedGestureRecognizer.CommandProperty, value); }
        }

        /// <summary>
        /// Registered under the name Command with a OneWay default binding, matching the CLR
        /// property above.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create("Command", typeof(ICommand), typeof(GameReleasedGestureRecognizer), null, BindingMode.OneWay);

        public object CommandParameter
        {
            get { return this.GetValue(GameReleasedGestureRecognizer.CommandParameterProperty); }
            set { this.SetValue(GameReleasedGestureRecognizer.CommandParameterProperty, value); }
        }

        /// <summary>
        /// Defaults to TwoWay binding, so a bound CommandParameter is written back to its source.
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create("CommandParameter", typeof(object), typeof(GameReleasedGestureRecognizer), null, BindingMode.TwoWay);
    }
}
