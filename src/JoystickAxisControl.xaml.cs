/*
 * A WPF control that shows one joystick axis assignment as a horizontal bar. It lets the user
 * adjust the deadzone, the center point, the left and right margins, a response-curve exponent and
 * the detents, using the mouse wheel or by dragging. Every edit is written back into
 * myDefinition.assignedAxis or myDefinition.detents, and profile.configChanged is set. Values
 * convert between device units and pixels by the ratio axisBackGround.Width / deviceMax, and each
 * handler applies the inverse of the formula the constructor used to place a marker.
 * HandleAxisValue moves the live position marker. Clicks toggle a selection that is reported
 * through OnSelect and OnDeSelect. Drags share the start point, and wheel input is routed by
 * currentControl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TormeLia
{
    public partial class JoystickAxisControl
    {
        /// <summary>
        /// Both delegates carry the axis definition to subscribers whenever MainBorder_MouseDown
        /// toggles the selection on or off.
        /// </summary>
        public delegate void ControlSelected(GlobalAxis _args);
        public delegate void ControlDeSelected(GlobalAxis _args);
        public event ControlSelected OnSelect;
        public event ControlDeSelected OnDeSelect;
        /// <summary>
        /// Shared profile. Every edit sets its configChanged flag, and its AxisPanelCollapsed and
        /// AxisPanelTreeViewMode flags suppress live position updates.
        /// </summary>
        Definitions profile = Definitions.Instance;
        public GlobalAxis myDefinition;
        /// <summary>
        /// Copied from the assigned axis at construction. deviceMax is the divisor in every
        /// pixel/device conversion, so a zero here makes widths and positions infinite or NaN.
        /// </summary>
        double deviceMin, deviceMax, deviceCenter;
        public TreeViewItem tvItem;
        private bool deviceAttached;
        /// <summary>
        /// Last value accepted by HandleAxisValue. A right-click on the bar uses it as the center
        /// of the new detent, not the click position.
        /// </summary>
        private int currentRawValue;
        public string ActionString = "";

        /// <summary>
        /// When no device is attached, the background turns coral and the checkboxes are disabled.
        /// Most mouse handlers below also return early on !deviceAttached, so the control becomes
        /// display-only.
        /// </summary>
        public JoystickAxisControl(GlobalAxis axcfg, bool deviceAttached)
        {
            InitializeComponent();
            Loaded += JoystickAxisControl_Loaded;

            this.deviceAttached = deviceAttached;
            if (!deviceAttached)
            {
                MainBorder.Background = new SolidColorBrush(Colors.LightCoral);
                cbReverse.IsEnabled = false;
                cbSmooth.IsEnabled = false;
            }

            myDefinition = axcfg;
            cbReverse.IsChecked = axcfg.assignedAxis.reversed;

            // A non-empty definition label wins. Otherwise the axis label is used, or, when a
            // virtual key is assigned, the key name prefixed by arrows for the trigger direction;
            // in that case the reverse and smooth boxes are hidden.
            if (axcfg.Label != null && axcfg.Label.Length > 0)
            {
                ActionString = axcfg.Label;
            }
            else
            {
                ActionString = axcfg.assignedAxis.Label;
                if (axcfg.assignedAxis.HasVirtualKey())
                {
                    ActionString = axcfg.assignedAxis.AssignedVirtualKey;
                    // A triggerDir outside these three cases leaves the key name without a prefix.
                    switch (axcfg.assignedAxis.triggerDir)
                    {
                        case TRIGGER_DIRECTION.BOTH: ActionString = "↓↑ " + ActionString; break;
                        case TRIGGER_DIRECTION.UP: ActionString = "↑ " + ActionString; break;
                        case TRIGGER_DIRECTION.DOWN: ActionString = "↓ " + ActionString; break;
                    }
                    cbReverse.Visibility = Visibility.Collapsed;
                    cbSmooth.Visibility = Visibility.Collapsed;
                }
            }

            lbAxis.Text = ActionString;

            // map onto device
            deviceMin = axcfg.assignedAxis.deviceMin;
            deviceMax = axcfg.assignedAxis.deviceMax;
            deviceCenter = axcfg.assignedAxis.deviceCenter;
            // Deadzone in device units becomes pixels. For example, deadzone 1000 on a 200 px bar
            // with deviceMax 65535 gives about 3.05 px.
            axisDeadzone.Width = myDefinition.assignedAxis.deadzone * axisBackGround.Width / deviceMax;
            centerPoint.Width = 10;
            centerPoint.Height = 10;

            {
                // Each marker sits at the canvas left edge minus half the 10 px marker width, plus
                // its value scaled to the bar. For example, leftEdge 60, width 200 and center
                // 32767 of 65535 gives 60 - 5 + 100 = about 155.
                leftMargin.Margin = new Thickness(leftEdge - centerPoint.Width / 2 + myDefinition.assignedAxis.leftMargin / deviceMax * axisBackGround.Width, bottomEdge + 1, 0, 0);
                // The right margin is measured from the bar's right end, because the bar width is
                // added before the stored value. A rightMargin of 0 sits at that end, and moving
                // it left produces negative values.
                rightMargin.Margin = new Thickness(leftEdge - centerPoint.Width / 2 + axisBackGround.Width + myDefinition.assignedAxis.rightMargin * axisBackGround.Width / deviceMax, bottomEdge + 1, 0, 0);
                centerPoint.Margin = new Thickness(leftEdge - centerPoint.Width / 2 + myDefinition.assignedAxis.deviceCenter * axisBackGround.Width / deviceMax, topEdge - (centerPoint.Height + 1), 0, 0);
                // The marker's left margin plus half its width gives the marker's midpoint.
                // Subtracting half the deadzone width centers the deadzone band under the center
                // marker.
                double z = centerPoint.Margin.Left + halfTriangle - axisDeadzone.Width / 2;
                axisDeadzone.Margin = new Thickness(z, topEdge, 0, 0);
            }

            // The curve preview is drawn only when the stored curve flag is on; otherwise its
            // canvas is collapsed.
            cbSmooth.IsChecked = axcfg.assignedAxis.curve;
            if (cbSmooth.IsChecked.Value)
            {
                PaintResponseCurve();
                cvResponse.Visibility = Visibility.Visible;
            }
            else
            {
                cvResponse.Visibility = Visibility.Collapsed;
            }
            // Stored detents are painted whether or not a device is attached.
            PaintDetents();
        }

        /// <summary>
        /// Runs once the control is loaded and applies the compact layout if the shared profile
        /// currently asks for it.
        /// </summary>
        private void JoystickAxisControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (profile.AxisPanelCollapsed)
            {
                SetCompactView();
            }
        }

        /// <summary>
        /// Each wheel notch moves the right marker one pixel, kept between the center marker's
        /// midpoint and the canvas right edge. The pixel position is converted back with the
        /// inverse of the constructor formula, and Convert.ToInt32 rounds the stored value to a
        /// whole device unit.
        /// </summary>
        private void rightMargin_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!deviceAttached) return;
            double z = rightMargin.Margin.Left;
            if (e.Delta > 0)
            {
                if (z < rightEdge - centerPoint.Width / 2) z++;
            }
            else
            {
                if (z > centerEdge + centerPoint.Width / 2) z--;
            }
            rightMargin.Margin = new Thickness(z, bottomEdge + 1, 0, 0);
            myDefinition.assignedAxis.rightMargin =
                Convert.ToInt32((deviceMax * (z - axisBackGround.Width - midTriangle) / axisBackGround.Width));
            profile.configChanged = true;
        }
        /// <summary>
        /// Same scheme as the right margin, but the marker is kept between the canvas left edge and
        /// the center marker's midpoint. midTriangle is the pixel offset that corresponds to device
        /// value 0.
        /// </summary>
        private void leftMargin_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!deviceAttached) return;
            double z = leftMargin.Margin.Left;
            if (e.Delta > 0)
            {
                if (z < centerEdge - centerPoint.Width / 2) z++;
            }
            else
            {
                if (z > leftEdge - centerPoint.Width / 2) z--;
            }
            leftMargin.Margin = new Thickness(z, bottomEdge + 1, 0, 0);
            myDefinition.assignedAxis.leftMargin =
                Convert.ToInt32((deviceMax * (z - midTriangle) / axisBackGround.Width));
            profile.configChanged = true;
        }
        /// <summary>
        /// The deadzone changes by one pixel per notch, staying between 1 px and the bar width. It
        /// is then re-centred on the center marker, so it grows or shrinks equally on both sides.
        /// </summary>
        private void axisDeadzone_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!deviceAttached) return;
            if (e.Delta > 0)
            {
                if (axisDeadzone.Width < axisBackGround.Width) axisDeadzone.Width++;
            }
            else
            {
                if (axisDeadzone.Width > 1) axisDeadzone.Width--;
            }
            myDefinition.assignedAxis.deadzone = Convert.ToInt32((deviceMax * axisDeadzone.Width / axisBackGround.Width));
            double z = centerPoint.Margin.Left + halfTriangle - axisDeadzone.Width / 2;
            axisDeadzone.Margin = new Thickness(z, topEdge, 0, 0);
            profile.configChanged = true;
        }

        /// <summary>
        /// Returns before storing the value when the panel is collapsed or in tree-view mode. In
        /// that case currentRawValue keeps the last value seen while the bar was shown.
        /// </summary>
        public void HandleAxisValue(int rawValue)
        {
            if (profile.AxisPanelCollapsed) return;
            if (profile.AxisPanelTreeViewMode) return;

            currentRawValue = rawValue;
            // c1 is the margin that puts the marker's middle at raw value 0.
            double c1 = (leftEdge - (axisPosition.Width / 2));
            double z = c1 + (axisBackGround.Width * rawValue / deviceMax);
            // Reversed mirrors the value through |raw - deviceMax|. For example, with deviceMax
            // 65535, raw 16384 maps to 49151, which is about 75% along the bar instead of 25%.
            if (myDefinition.assignedAxis.reversed)
            {
                z = c1 + (axisBackGround.Width * Math.Abs(rawValue - deviceMax) / deviceMax);
            }
            axisPosition.Margin = new Thickness(z, topEdge, 0, 0);
        }

        /// <summary>
        /// Only the stored flag changes here. GetDetentPoints and HandleAxisValue read it the next
        /// time they lay anything out.
        /// </summary>
        private void CbReverse_Click(object sender, RoutedEventArgs e)
        {
            myDefinition.assignedAxis.reversed = cbReverse.IsChecked.Value;
            profile.configChanged = true;
        }

        /// <summary>
        /// The hover colour applies only while the control is not selected, so the red selection
        /// colour stays.
        /// </summary>
        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!clicked) MainBorder.Background = new SolidColorBrush(Colors.SlateGray);
        }
        /// <summary>
        /// Leaving restores the coral colour for an unattached device, or dim gray otherwise,
        /// unless the control is selected.
        /// </summary>
        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!clicked)
            {
                if (!deviceAttached)
                {
                    MainBorder.Background = new SolidColorBrush(Colors.LightCoral);
                    return;
                }
                MainBorder.Background = new SolidColorBrush(Colors.DimGray);
            }
        }

        /// <summary>
        /// Selection state, flipped on each call to MainBorder_MouseDown.
        /// </summary>
        private bool clicked = false;
        /// <summary>
        /// The first call selects (red, OnSelect) and the next deselects (OnDeSelect). The
        /// drag-start handlers call this with null arguments, which are never read, so starting a
        /// drag also toggles the selection.
        /// </summary>
        private void MainBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!clicked)
            {
                clicked = true;
                MainBorder.Background = new SolidColorBrush(Colors.Red);
                if (OnSelect != null)
                {
                    OnSelect(myDefinition);
                    return;
                }
            }
            else
            {
                clicked = false;
                if (!deviceAttached)
                {
                    MainBorder.Background = new SolidColorBrush(Colors.LightCoral);
                }
                else
                {
                    MainBorder.Background = new SolidColorBrush(Colors.SlateGray);
                }
                if (OnDeSelect != null)
                {
                    OnDeSelect(myDefinition);
                }
            }
        }

        /// <summary>
        /// One pixel per notch, kept within the canvas ends. The deadzone band is re-centred
        /// afterwards so it keeps following the center marker.
        /// </summary>
        private void CenterPoint_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!deviceAttached) return;
            double z = centerPoint.Margin.Left;
            if (e.Delta > 0)
            {
                if (z < rightEdge - centerPoint.Width / 2) z++;
            }
            else
            {
                if (z > leftEdge - centerPoint.Width / 2) z--;
            }
            centerPoint.Margin = new Thickness(z, topEdge - (centerPoint.Height + 1), 0, 0);
            myDefinition.assignedAxis.deviceCenter =
                Convert.ToInt32((deviceMax * (z - midTriangle) / axisBackGround.Width));
            double z1 = centerPoint.Margin.Left + halfTriangle - axisDeadzone.Width / 2;
            axisDeadzone.Margin = new Thickness(z1, topEdge, 0, 0);
            profile.configChanged = true;
        }

        /// <summary>
        /// Press position shared by all drags. GetPosition is taken relative to the dragged
        /// element, and a marker moves with each step, so the offset from this fixed point is the
        /// movement since the previous event. Detent polygons don't move as elements, so
        /// D_MouseMove resets this point on every move.
        /// </summary>
        Point start;
        private void CenterPoint_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!deviceAttached) return;
            // Capturing the mouse keeps move events coming after the pointer leaves the small
            // marker; the MouseUp handler releases it.
            start = e.GetPosition((IInputElement)e.Source);
            MainBorder_MouseDown(null, null);
            (e.Source as UIElement).CaptureMouse();
        }
        private void CenterPoint_MouseUp(object sender, MouseButtonEventArgs e)
        {
            (e.Source as UIElement).ReleaseMouseCapture();
        }
        private void CenterPoint_MouseMove(object sender, MouseEventArgs e)
        {
            if (!deviceAttached) return;
            if ((e.Source as UIElement).IsMouseCaptured)
            {
                Point current = e.GetPosition((IInputElement)e.Source as UIElement);
                double shiftx = (current.X - start.X);
                double z = centerPoint.Margin.Left + shiftx;
                // The clamps keep the marker within the canvas, with the same bounds the wheel
                // handler uses.
                if (z > rightEdge - centerPoint.Width / 2) z = rightEdge - centerPoint.Width / 2;
                if (z < leftEdge - centerPoint.Width / 2) z = leftEdge - centerPoint.Width / 2;

                centerPoint.Margin = new Thickness(z, topEdge - (centerPoint.Height + 1), 0, 0);
                myDefinition.assignedAxis.deviceCenter = Convert.ToInt32((deviceMax * (z - midTriangle) / axisBackGround.Width));
                // The deadzone follows the new center, just as in CenterPoint_MouseWheel.
                double z1 = centerPoint.Margin.Left + halfTriangle - axisDeadzone.Width / 2;
                axisDeadzone.Margin = new Thickness(z1, topEdge, 0, 0);
                profile.configChanged = true;
            }
        }

        private void LeftMargin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!deviceAttached) return;
            start = e.GetPosition((IInputElement)e.Source);
            MainBorder_MouseDown(null, null);
            (e.Source as UIElement).CaptureMouse();
        }
        private void LeftMargin_MouseUp(object sender, MouseButtonEventArgs e)
        {
            (e.Source as UIElement).ReleaseMouseCapture();
        }
        /// <summary>
        /// There is no attachment check here, but capture is only taken in LeftMargin_MouseDown
        /// after that check, so the body runs only for an attached device.
        /// </summary>
        private void LeftMargin_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Source as UIElement).IsMouseCaptured)
            {
                Point current = e.GetPosition((IInputElement)e.Source as UIElement);
                double shiftx = (current.X - start.X);
                double z = leftMargin.Margin.Left + shiftx;
                // The left marker can't pass the center marker's midpoint or the canvas left edge.
                if (z > centerEdge - centerPoint.Width / 2) z = centerEdge - centerPoint.Width / 2;
                if (z < leftEdge - centerPoint.Width / 2) z = leftEdge - centerPoint.Width / 2;

                leftMargin.Margin = new Thickness(z, bottomEdge + 1, 0, 0);
                myDefinition.assignedAxis.leftMargin =
                    Convert.ToInt32((deviceMax * (z - midTriangle) / axisBackGround.Width));
                profile.configChanged = true;
            }
        }

        private void RightMargin_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!deviceAttached) return;
            start = e.GetPosition((IInputElement)e.Source);
            MainBorder_MouseDown(null, null);
            (e.Source as UIElement).CaptureMouse();
        }
        private void RightMargin_MouseUp(object sender, MouseButtonEventArgs e)
        {
            (e.Source as UIElement).ReleaseMouseCapture();
        }
        /// <summary>
        /// The mirror of LeftMargin_MouseMove: the marker is kept between the center midpoint and
        /// the canvas right edge.
        /// </summary>
        private void RightMargin_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Source as UIElement).IsMouseCaptured)
            {
                Point current = e.GetPosition((IInputElement)e.Source as UIElement);
                double shiftx = (current.X - start.X);
                double z = rightMargin.Margin.Left + shiftx;
                if (z < centerEdge - centerPoint.Width / 2) z = centerEdge - centerPoint.Width / 2;
                if (z > rightEdge - centerPoint.Width / 2) z = rightEdge - centerPoint.Width / 2;

                rightMargin.Margin = new Thickness(z, bottomEdge + 1, 0, 0);
                myDefinition.assignedAxis.rightMargin = Convert.ToInt32((deviceMax * (z - axisBackGround.Width - midTriangle) / axisBackGround.Width));
                profile.configChanged = true;
            }
        }

        /// <summary>
        /// Wheel input over the whole border goes to the element last entered, as tracked in
        /// currentControl. The bar, the position marker and the deadzone all adjust the deadzone,
        /// while the help elements drive their markers. Handled is set only when something was
        /// routed, so the wheel elsewhere passes on.
        /// </summary>
        private void MainBorder_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!deviceAttached) return;
            if (currentControl != null)
            {
                if (currentControl == axisDeadzone) axisDeadzone_MouseWheel(currentControl, e);
                if (currentControl == axisPosition) axisDeadzone_MouseWheel(currentControl, e);
                if (currentControl == axisBackGround) axisDeadzone_MouseWheel(currentControl, e);
                if (currentControl == leftMarginHelp) leftMargin_MouseWheel(currentControl, e);
                if (currentControl == rightMarginHelp) rightMargin_MouseWheel(currentControl, e);
                if (currentControl == centerPoint) CenterPoint_MouseWheel(currentControl, e);
                if (currentControl == centerPointHelp) CenterPoint_MouseWheel(currentControl, e);
                e.Handled = true;
            }
        }
        /// <summary>
        /// Set by Control_MouseEnter and cleared by Control_MouseLeave; null means the pointer is
        /// over no adjustable element.
        /// </summary>
        private UIElement currentControl = null;
        private void Control_MouseEnter(object sender, MouseEventArgs e)
        {
            currentControl = (UIElement)sender;
        }
        private void Control_MouseLeave(object sender, MouseEventArgs e)
        {
            currentControl = null;
        }

        /// <summary>
        /// A Response of 0 is raised to 1 because Math.Pow(x, 0) is always 1, which would draw a
        /// flat line. An exponent of 1 gives the linear curve.
        /// </summary>
        private void CbSmooth_Click(object sender, RoutedEventArgs e)
        {
            if (cbSmooth.IsChecked.Value)
            {
                myDefinition.assignedAxis.curve = true;
                if (myDefinition.assignedAxis.Response == 0) myDefinition.assignedAxis.Response = 1;
                PaintResponseCurve();
                cvResponse.Visibility = Visibility.Visible;
            }
            else
            {
                myDefinition.assignedAxis.curve = false;
                cvResponse.Visibility = Visibility.Collapsed;
            }
            profile.configChanged = true;
        }

        /// <summary>
        /// Wheel up lowers the exponent and wheel down raises it, in steps of 0.1 below 1.5 and 0.5
        /// from 1.5 upward. Rounding to one decimal removes floating drift. For example, 1.4 goes
        /// down-wheel to 1.5 and then 2.0, while wheel up from 1.5 jumps straight back to 1.0.
        /// </summary>
        private void TbResponse_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!deviceAttached) return;
            if (myDefinition.assignedAxis.curve)
            {
                double delta = 0.1;
                if (myDefinition.assignedAxis.Response >= 1.5) delta = 0.5;
                if (e.Delta > 0)
                {
                    // Lowering stops once the value reaches 0.2, and raising stops once it reaches
                    // 5.
                    if (myDefinition.assignedAxis.Response > 0.2) myDefinition.assignedAxis.Response -= delta;
                }
                else
                {
                    if (myDefinition.assignedAxis.Response < 5) myDefinition.assignedAxis.Response += delta;
                }
                myDefinition.assignedAxis.Response = Math.Round(myDefinition.assignedAxis.Response, 1);
                PaintResponseCurve();
            }
            profile.configChanged = true;
        }
        /// <summary>
        /// The old rectangle's wheel handler is detached before the canvas is cleared, and a fresh
        /// rectangle plus one Line per sample is built on each call.
        /// </summary>
        public void PaintResponseCurve()
        {
            foreach (UIElement tr in cvResponse.Children)
            {
                if (tr is Rectangle)
                    tr.PreviewMouseWheel -= new MouseWheelEventHandler(TbResponse_PreviewMouseWheel);
            }

            cvResponse.Children.Clear();
            // The preview square is 80% of the canvas left margin, and the curve spans 90% of it
            // (rand) with a 5% inset.
            Rectangle rc = new Rectangle
            {
                Width = leftEdge * 0.8,
                Height = leftEdge * 0.8
            };
            int rand = Convert.ToInt32(rc.Width * 0.9);

            rc.Stroke = Brushes.Black;
            rc.Fill = Brushes.DimGray;
            rc.StrokeThickness = 1;
            rc.PreviewMouseWheel += new MouseWheelEventHandler(TbResponse_PreviewMouseWheel);
            cvResponse.Children.Add(rc);

            Point prev = new Point(0, 0);
            bool first = true;
            // Y is flipped because canvas Y grows downward. For example, leftEdge 50 gives rc 40
            // and rand 36. At z = 18 with Response 2, SmoothIt returns 0.25 * 36 = 9, so the point
            // is (1.8 + 18, 37.8 - 9), rounded to (20, 29).
            for (double z = 0; z < rand; z++)
            {
                double smooth_x = SmoothIt(0, rand, z, myDefinition.assignedAxis.Response, 0);
                int point_x = Convert.ToInt32(rand * 0.05 + z);
                int point_y = Convert.ToInt32(rand * 1.05 - smooth_x);
                Point current = new Point(point_x, point_y);
                Brush use_brush;
                // Red marks a near-linear exponent (strictly between 0.9 and 1.1); any other
                // exponent is drawn in lime green.
                if (myDefinition.assignedAxis.Response > 0.9 && myDefinition.assignedAxis.Response < 1.1)
                {
                    use_brush = Brushes.Red;
                }
                else
                {
                    use_brush = Brushes.LimeGreen;
                }
                // The first segment has zero length, so that every later Line can join prev to
                // current.
                if (first)
                {
                    first = false;
                    Line line = new Line
                    {
                        X1 = current.X,
                        Y1 = current.Y,
                        X2 = current.X,
                        Y2 = current.Y,
                        Stroke = use_brush,
                        StrokeThickness = 1
                    };
                    cvResponse.Children.Add(line);
                }
                else
                {
                    Line line = new Line
                    {
                        X1 = prev.X,
                        Y1 = prev.Y,
                        X2 = current.X,
                        Y2 = current.Y,
                        Stroke = use_brush,
                        StrokeThickness = 1
                    };
                    cvResponse.Children.Add(line);
                }
                prev = current;
            }
        }

        /// <summary>
        /// Normalises val into 0..1 over from..to, raises it to power, and scales back. For
        /// example, 0..36 with val 9 and power 0.5 gives sqrt(0.25) * 36 = 18. reverse == 1 selects
        /// the (t - 1)^p + 1 form; the caller here always passes 0.
        /// </summary>
        private double SmoothIt(double from, double to, double val, double power, int reverse)
        {
            double diff = to - from;
            return reverse == 1 ? (Math.Pow((val - from) / diff - 1, power) + 1) * diff + from
                                : Math.Pow((val - from) / diff, power) * diff + from;
        }

        /// <summary>
        /// A right-click adds a detent at the last live axis value, with a width of 5% of deviceMax
        /// (3277 for 65535). The new detent is dropped if any existing detent's center is closer
        /// than that width.
        /// </summary>
        private void AxisBackGround_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (myDefinition.detents == null) myDefinition.detents = new List<Detent>();
            Detent det = new Detent();
            det.center = currentRawValue;
            det.width = Convert.ToInt32(deviceMax * 0.05);
            foreach (Detent det1 in myDefinition.detents)
            {
                if (Math.Abs(det.center - det1.center) < det.width) return;
            }
            profile.configChanged = true;
            myDefinition.detents.Add(det);
            PaintDetents();
        }
        /// <summary>
        /// Every Polygon on the background canvas is collected into a separate list first, because
        /// removing children while enumerating Children would throw. Their handlers are unhooked,
        /// and then one polygon is built per detent.
        /// </summary>
        private void PaintDetents()
        {
            if (myDefinition.detents == null) return;

            List<Polygon> current_children = new List<Polygon>();
            foreach (UIElement e in backGroundCanvas.Children)
            {
                if (e is Polygon)
                    current_children.Add((Polygon)e);
            }
            foreach (Polygon e in current_children)
            {
                e.MouseLeftButtonDown -= new MouseButtonEventHandler(D_MouseLeftButtonDown);
                e.MouseLeftButtonUp -= new MouseButtonEventHandler(D_MouseLeftButtonUp);
                e.MouseMove -= new MouseEventHandler(D_MouseMove);
                e.MouseRightButtonDown -= new MouseButtonEventHandler(Detent_MouseRightButtonDown);
                e.PreviewMouseWheel -= new MouseWheelEventHandler(Detent_MouseWheel);
                backGroundCanvas.Children.Remove(e);
            }

            foreach (Detent det in myDefinition.detents)
            {
                Polygon poly = new Polygon();
                // The Detent object is stored in the polygon's resources, so the drag, wheel and
                // delete handlers can find and change the detent itself.
                poly.Resources.Add("Detent", det);
                poly.Stroke = Brushes.DarkGray;
                poly.Fill = Brushes.Gray;
                poly.StrokeThickness = 1;
                poly.MouseLeftButtonDown += new MouseButtonEventHandler(D_MouseLeftButtonDown);
                poly.MouseLeftButtonUp += new MouseButtonEventHandler(D_MouseLeftButtonUp);
                poly.MouseMove += new MouseEventHandler(D_MouseMove);
                poly.MouseRightButtonDown += new MouseButtonEventHandler(Detent_MouseRightButtonDown);
                poly.PreviewMouseWheel += new MouseWheelEventHandler(Detent_MouseWheel);
                poly.Points = GetDetentPoints(det);
                backGroundCanvas.Children.Add(poly);
            }
        }
        /// <summary>
        /// Each pixel of pointer movement moves the detent center by a fixed 200 device units,
        /// whatever the bar scale. The direction is inverted when the axis is reversed, and the
        /// center is not clamped.
        /// </summary>
        private void D_MouseMove(object sender, MouseEventArgs e)
        {
            if (!deviceAttached) return;
            if ((e.Source as UIElement).IsMouseCaptured)
            {
                Polygon local = (Polygon)e.Source;
                Detent det = (Detent)((Polygon)e.Source).Resources["Detent"];
                Point current = e.GetPosition((IInputElement)e.Source as UIElement);
                double shiftx = (current.X - start.X);
                // Only the polygon's Points change, not its position, so start must advance on
                // every move to keep the offsets incremental.
                start = current;
                if (myDefinition.assignedAxis.reversed)
                {
                    det.center -= Convert.ToInt32(shiftx * 200);
                }
                else
                {
                    det.center += Convert.ToInt32(shiftx * 200);
                }
                local.Points = GetDetentPoints(det);
                profile.configChanged = true;
            }
        }
        private void D_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (e.Source as UIElement).ReleaseMouseCapture();
        }
        private void D_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!deviceAttached) return;
            start = e.GetPosition((IInputElement)e.Source);
            MainBorder_MouseDown(null, null);
            (e.Source as UIElement).CaptureMouse();
        }
        /// <summary>
        /// The width changes by 100 device units per notch. It grows while below deviceMax and
        /// shrinks while above 500, so for example the default 3277 can step down to 477. Handled
        /// stops further routing of the wheel.
        /// </summary>
        private void Detent_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            Polygon local = (Polygon)sender;
            Detent det = (Detent)local.Resources["Detent"];
            if (e.Delta > 0)
            {
                if (det.width < deviceMax) det.width += 100;
            }
            else
            {
                if (det.width > 500) det.width -= 100;
            }
            local.Points = GetDetentPoints(det);
            profile.configChanged = true;
            e.Handled = true;
        }
        /// <summary>
        /// Removing the polygon directly avoids a full repaint. The detent is removed from the list
        /// by reference, through the object stored in the polygon's resources.
        /// </summary>
        private void Detent_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            Polygon local = (Polygon)sender;
            backGroundCanvas.Children.Remove(local);
            myDefinition.detents.Remove((Detent)local.Resources["Detent"]);
            profile.configChanged = true;
        }
        /// <summary>
        /// Returns the detent outline in canvas coordinates: the center pixel, mirrored when
        /// reversed, shifted by the bar's left margin. The shape has a flat bottom at full canvas
        /// height, sides rising to 15% height, and a V-notch dipping to 80% height at the center.
        /// </summary>
        private PointCollection GetDetentPoints(Detent det)
        {
            double z = (axisPosition.Width / 2) + (axisBackGround.Width * det.center / deviceMax);
            if (myDefinition.assignedAxis.reversed)
            {
                z = (axisPosition.Width / 2) + (axisBackGround.Width * Math.Abs(det.center - deviceMax) / deviceMax);
            }
            z -= axisBackGround.Margin.Left;
            double w = (axisBackGround.Width * det.width / deviceMax);
            return new PointCollection
            {
                new Point(z, backGroundCanvas.Height),
                new Point(z + w / 2, backGroundCanvas.Height),
                new Point(z + w / 2, backGroundCanvas.Height * 0.15),
                new Point(z, backGroundCanvas.Height * 0.8),
                new Point(z - (w / 2), backGroundCanvas.Height * 0.15),
                new Point(z - (w / 2), backGroundCanvas.Height),
            };
        }
        /// <summary>
        /// Layout helpers derived from the canvas margins. centerEdge is the center marker's
        /// midpoint, and midTriangle is the marker left margin that corresponds to device value 0.
        /// </summary>
        private double leftEdge { get { return backGroundCanvas.Margin.Left; } }
        private double centerEdge { get { return centerPoint.Margin.Left + (centerPoint.Width / 2); } }
        private double rightEdge { get { return backGroundCanvas.Margin.Left + backGroundCanvas.Width; } }
        private double topEdge { get { return backGroundCanvas.Margin.Top; } }
        private double bottomEdge { get { return backGroundCanvas.Margin.Top + backGroundCanvas.Height; } }
        private double midTriangle { get { return leftEdge - halfTriangle; } }
        private double halfTriangle { get { return centerPoint.Width / 2; } }
        private double halfCanvasHeight { get { return backGroundCanvas.Height / 2; } }

        /// <summary>
        /// The collapsed state hides the bar canvas and shrinks the bottom row to zero; otherwise
        /// the 40 px row is restored. HandleAxisValue also stops drawing while the panel is
        /// collapsed.
        /// </summary>
        public void SetCompactView()
        {
            if (profile.AxisPanelCollapsed)
            {
                bottomRow.Height = new GridLength(0);
                backGroundCanvas.Visibility = Visibility.Collapsed;
                return;
            }
            bottomRow.Height = new GridLength(40);
            backGroundCanvas.Visibility = Visibility.Visible;
        }
    }
}
