namespace NGSolutionGlobals
{
    using System.Windows;

    /// <summary>
    /// NGGlobalActionsRoutedEventArgs carries an application-wide action asked for from inside a
    /// dialog, such as checking for updates.
    /// </summary>
    public class NGGlobalActionsRoutedEventArgs : RoutedEventArgs
    {
        private GlobalEnumerations.GlobalActions _ConfigMenuAction;

        public GlobalEnumerations.GlobalActions ConfigMenuAction
        {
            get { return this._ConfigMenuAction; }
            set { this._ConfigMenuAction = value; }
        }
    }

    /// <summary>
    /// NGGlobalActionsRoutedEvents registers the NGActionRoutedEvent. This event bubbles up the
    /// element tree, so any ancestor can handle the action.
    /// </summary>
    public class NGGlobalActionsRoutedEvents : System.Windows.UIElement
    {
        /// <summary>
        /// NGActionRoutedEvent is the event instance that is registered with the EventManager for
        /// routing.
        /// </summary>
        public static readonly RoutedEvent NGActionRoutedEvent = EventManager.RegisterRoutedEvent("NGActionRouted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(NGGlobalActionsRoutedEvents));
    }
}
