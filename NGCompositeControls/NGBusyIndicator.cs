/*
 * Shows a dashed ring that spins while work runs: StartAnimation makes the control visible and
 * starts an endless one-second turn from 0 to 360 degrees on the ring's rotation, and
 * StopAnimation removes that animation and hides the control again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace NGCompositeControls
{
    /// <summary>
    /// A turning ring shown while work is under way; hidden until StartAnimation.
    /// </summary>
    public class NGBusyIndicator : UserControl
    {
        private RotateTransform _Rotation = new RotateTransform();

        public NGBusyIndicator()
        {
            Ellipse ring = new Ellipse();
            ring.Stroke = SystemColors.HighlightBrush;
            ring.StrokeThickness = 3;
            // The dashes make the turning visible; a solid ring would look still.
            ring.StrokeDashArray = new DoubleCollection(new double[] { 4, 2 });
            ring.RenderTransformOrigin = new Point(0.5, 0.5);
            ring.RenderTransform = this._Rotation;

            this.Content = ring;
            this.Visibility = Visibility.Hidden;
        }

        public void StartAnimation()
        {
            DoubleAnimation turn = new DoubleAnimation(0, 360, new Duration(TimeSpan.FromSeconds(1)));
            turn.RepeatBehavior = RepeatBehavior.Forever;

            this.Visibility = Visibility.Visible;
            this._Rotation.BeginAnimation(RotateTransform.AngleProperty, turn);
        }

        public void StopAnimation()
        {
            // Passing null removes the animation, so the angle falls back to its base value of 0.
            this._Rotation.BeginAnimation(RotateTransform.AngleProperty, null);
            this.Visibility = Visibility.Hidden;
        }
    }
}
