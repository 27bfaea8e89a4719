using System.Windows;

namespace NGCompositeControls
{
    /// <summary>
    /// The routed event the editors that NGDOMParser builds raise when a value changes. It bubbles,
    /// so the control hosting the NGMasterDetail catches it.
    /// </summary>
    public static class MasterDynamicEvents
    {
        public static readonly RoutedEvent PrimaryRoutedEvent = EventManager.RegisterRoutedEvent(
            "PrimaryRoutedEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MasterDynamicEvents));
    }

    /// <summary>
    /// A changed parameter value: the parameter's ID, its new value and the value before the change.
    /// </summary>
    public class NGDynamicRoutedEventArgs : RoutedEventArgs
    {
        private string _ParamID;
        private string _NewValue;
        private string _PreviousValue;

        public NGDynamicRoutedEventArgs(string paramID, string newValue, string previousValue)
            : base(MasterDynamicEvents.PrimaryRoutedEvent)
        {
            this._ParamID = paramID;
            this._NewValue = newValue;
            this._PreviousValue = previousValue;
        }

        public string ParamID
        {
            get { return this._ParamID; }
        }

        public string NewValue
        {
            get { return this._NewValue; }
        }

        public string PreviousValue
        {
            get { return this._PreviousValue; }
        }
    }
}
