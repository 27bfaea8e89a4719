/*
 * A WPF user control that shows a heading and a body. It keeps a plain-text copy of both for the
 * Copy button and raises the shared NG message routed event with Delete when Cancel is clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using static NGSolutionGlobals.GlobalEnumerations;

namespace NGDialogs
{
    public partial class MessageGenericWhatIsthis : UserControl
    {
       /// <summary>
       /// Plain-text form of the shown message, built once in the constructor.
       /// </summary>
       string copyMessage = "";

       public MessageGenericWhatIsthis(string Heading, string Body)
       {
           InitializeComponent();

           spnMsgHeading.Inlines.Clear();

           // An empty heading clears the whole heading span and leaves the heading out of the copy
           // text. For example, Heading "Info" and Body "X" give "Info", two newlines, then "X".
           if(Heading == "")
           {
               spnMsgHeadingAll.Inlines.Clear();
           }
           else
           {
               spnMsgHeading.Inlines.Add(Heading);
               copyMessage = copyMessage + Heading + Environment.NewLine + Environment.NewLine;
           }

           copyMessage = copyMessage + Body;

           spnMsgBody.Inlines.Clear();
           spnMsgBody.Inlines.Add(Body);
       } 

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            RaiseNGMessageDialogRoutedEvent(MessageActionType.Delete);
        }

        private void RaiseNGMessageDialogRoutedEvent(MessageActionType action)
        {
            NGMessageRoutedEventArgs newEventArgs = new NGMessageRoutedEventArgs();
            newEventArgs.Action = action;
            newEventArgs.RoutedEvent = NGMessageRoutedEvents.NGMessageRoutedEvent;
            RaiseEvent(newEventArgs);
        }

        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            // Copies the text built in the constructor, not the live contents of the spans.
            Clipboard.SetText(copyMessage);
        }
    }
}
