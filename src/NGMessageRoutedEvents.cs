namespace NGDialogs
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Controls.Primitives;
    using NGSolutionGlobals;

    /// <summary>
    /// NGMessageRoutedEventArgs is a class to use when publishing an event from anywhere in 
    /// the NGDialogs group of dialogs.  An example may be a "MessaseYesNo" dialog, raising an
    /// event that the user acknowledged the dialog by ckicking Yes or No, or 
    /// severing the message by clicking Cancel.
    /// </summary>
    public class NGMessageRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Defaults to Undefined so that a handler can tell when no action was set.
        /// </summary>
        public GlobalEnumerations.MessageActionType Action = GlobalEnumerations.MessageActionType.Undefined;
    }


    /// <summary>
    /// NGMessageRoutedEvents is a (part) class used to publish the NGMessageRoutedEvent
    /// when the user acknowledges a message.  This event bubbles up the element tree.
    /// </summary>
    public class NGMessageRoutedEvents : System.Windows.UIElement
    {
        /// <summary>
        /// NGMessageRoutedEvent is the event instance that is registered with the
        /// EventManager for routing.
        /// </summary>
        public static readonly RoutedEvent NGMessageRoutedEvent = EventManager.RegisterRoutedEvent("NGMessageRouted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(NGMessageRoutedEvents));

        /// <summary>
        /// Provides a mechanism for other objects that may be hosting the NGDialogs group of 
        /// dialogs to connect to the event.
        /// </summary>
        public event RoutedEventHandler NGMessageRouted
        {
            // Forwards to AddHandler and RemoveHandler so the CLR event and the routed event share
            // one handler list.
            add { AddHandler(NGMessageRoutedEvent, value); }
            remove { RemoveHandler(NGMessageRoutedEvent, value); }
        }
    }
}
