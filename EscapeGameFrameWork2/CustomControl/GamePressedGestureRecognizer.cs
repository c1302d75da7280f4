/*
 * Gesture recognizer element that only stores a bindable Command and a CommandParameter; it
 * contains no logic that invokes the command itself.
 */
using System.Windows.Input;

using Xamarin.Forms;

namespace EscapeGameFrameWork2.CustomControl
{
    public class GamePressedGestureRecognizer : Element, IGestureRecognizer
    {
        // binding用に公開プロパティで実装
        public ICommand Command
        {
            // Bindings write through SetValue directly rather than through this property, so any
            // logic added to the setter would be skipped.
            get { return (ICommand)this.GetValue(GamePressedGestureRecognizer.CommandProperty); }
            set { this.SetValue(GamePressedGestureRecognizer.CommandProperty, value); }
        }

        // Commandのプロパティ
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create("Command", typeof(ICommand), typeof(GamePressedGestureRecognizer), null, BindingMode.OneWay);

        // binding用に公開プロパティで実装
        public object CommandParameter
        {
            // CommandParameter defaults to TwoWay binding, so a bound parameter is written back to
            // its source.
            get { return this.GetValue(GamePressedGestureRecognizer.CommandParameterProperty); }
            set { this.SetValue(GamePressedGestureRecognizer.CommandParameterProperty, value); }
        }

        // CommandParameterのプロパティ
        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create("CommandParameter", typeof(object), typeof(GamePressedGestureRecognizer), null, BindingMode.TwoWay);
    }
}
