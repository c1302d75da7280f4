using System.Linq;

using Xamarin.Forms;

using EscapeGameFrameWork2.Event;

namespace EscapeGameFrameWork2.CustomControl
{
    public class GameTouchEffect : RoutingEffect
    {
        // Event to Invoke on Forms Element from each platform's Effect
        public event GameTouchActionEventHandler TouchAction;

        /// <summary>
        /// The string is the resolution-group and effect ID that the platform effects must register
        /// under; if it does not match, no events arrive.
        /// </summary>
        public GameTouchEffect() : base("XamarinDocs.TouchEffect")
        { }

        // Whether to send events to container
        public bool Capture
        {
            get;
            set;
        }

        // Call by each platform Effect
        public void OnTouchAction(Element element, Event.GameTouchActionEventArgs args)
        {
            this.TouchAction?.Invoke(element, args);
        }
    }
}
