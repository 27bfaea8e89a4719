namespace NGSolutionGlobals
{
    using System.Windows;

    /// <summary>
    /// NGDialogsRoutedEventSource is what a hosted dialog hands back: which dialog it is, what the
    /// user did, and the result object (null when there is none).
    /// </summary>
    public class NGDialogsRoutedEventSource
    {
        private GlobalEnumerations.LoadDialogType _DialogType;
        private GlobalEnumerations.ConfigDialogAction _DialogAction;
        private object _ReturnObject;

        public NGDialogsRoutedEventSource(GlobalEnumerations.LoadDialogType DialogType, GlobalEnumerations.ConfigDialogAction DialogAction)
            : this(DialogType, DialogAction, null)
        {
        }

        public NGDialogsRoutedEventSource(GlobalEnumerations.LoadDialogType DialogType, GlobalEnumerations.ConfigDialogAction DialogAction, object ReturnObject)
        {
            this._DialogType = DialogType;
            this._DialogAction = DialogAction;
            this._ReturnObject = ReturnObject;
        }

        public GlobalEnumerations.LoadDialogType DialogType
        {
            get { return this._DialogType; }
        }

        public GlobalEnumerations.ConfigDialogAction DialogAction
        {
            get { return this._DialogAction; }
        }

        public object ReturnObject
        {
            get { return this._ReturnObject; }
        }
    }

    /// <summary>
    /// NGDialogsRoutedEventArgs carries an NGDialogsRoutedEventSource up to the host of a dialog.
    /// </summary>
    public class NGDialogsRoutedEventArgs : RoutedEventArgs
    {
        private NGDialogsRoutedEventSource _NGDialogReturnObject;

        public NGDialogsRoutedEventSource NGDialogReturnObject
        {
            get { return this._NGDialogReturnObject; }
            set { this._NGDialogReturnObject = value; }
        }
    }

    /// <summary>
    /// NGDialogsRoutedEvents registers the NGDialogsRoutedEvent that hosted dialogs raise when
    /// the user closes, saves or cancels them. This event bubbles up the element tree.
    /// </summary>
    public class NGDialogsRoutedEvents : System.Windows.UIElement
    {
        /// <summary>
        /// NGDialogsRoutedEvent is the event instance that is registered with the EventManager
        /// for routing.
        /// </summary>
        public static readonly RoutedEvent NGDialogsRoutedEvent = EventManager.RegisterRoutedEvent("NGDialogsRouted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(NGDialogsRoutedEvents));
    }
}
