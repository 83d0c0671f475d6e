/*
 * Scales a WPF element tree in place, starting from a window's content or a given element and
 * multiplying explicit sizes, margins, font sizes, pixel grid tracks and polygon points. Both
 * public entry points lead into one recursive method that tests each element against a fixed list
 * of control types. Only the Grid, Menu, MenuItem, Border, ScrollViewer, StackPanel, Canvas,
 * Button and UserControl branches descend into children, so anything below an unlisted container
 * is left alone. The factor applies to current values: undoing a 1.2 scale needs a factor of 1 /
 * 1.2.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TormeLia.Helpers
{
    public static class WindowResizer
    {
        /// <summary>
        /// Resizes every child of a window
        /// </summary>
        /// <param name="wind">The window, which has to be resized</param>
        /// <param name="factor">The resizing factor eg 1.2</param>
        public static void ResizeWindowByFactor(Window wind, double factor)
        {            
            // A window without content has nothing to scale; otherwise Content must be a
            // UIElement, since the direct cast throws InvalidCastException for anything else.
            if (wind.HasContent == false)
            {
                return;
            }
            // Passing the window lets the ListBox branch find the LargeCheckbox and NormalCheckbox
            // templates through the window's resource lookup.
            resizeUIElement((UIElement)wind.Content, factor, wind);
        }

        public static void ResizeUIElementByFactor(UIElement uie, double factor)
        {
            // With a null window the ListBox branch finds no templates, so list boxes keep their
            // ItemTemplate and only their sizes change.
            resizeUIElement(uie, factor, null);
        }

        /// <summary>
        /// Every type test is a separate if, not else-if, and null fails every is test, so a null
        /// child such as an empty Border passes through unchanged.
        /// </summary>
        private static void resizeUIElement(UIElement ele, double factor, Window wind)
        {
            if (ele is Grid)
            {
                Grid grid = (Grid)ele;
                // An unset WPF Width or Height is NaN, and NaN times the factor stays NaN, so
                // auto-sized elements stay auto-sized.
                grid.Width = grid.Width * factor;
                grid.Height = grid.Height * factor;
                if (grid.ColumnDefinitions != null)
                {
                    foreach (ColumnDefinition coldef in grid.ColumnDefinitions)
                    {
                        // Only absolute pixel tracks are scaled: a 100-pixel column becomes 120
                        // with factor 1.2, while star and Auto tracks keep their proportional or
                        // content-driven sizing.
                        if (coldef.Width.IsStar == false && coldef.Width.IsAuto == false)
                        {
                            coldef.Width = new GridLength(coldef.Width.Value * factor);
                        }
                    }
                }

                if (grid.RowDefinitions != null)
                {
                    foreach (RowDefinition rowdef in grid.RowDefinitions)
                    {
                        if (rowdef.Height.IsStar == false && rowdef.Height.IsAuto == false)
                        {
                            rowdef.Height = new GridLength(rowdef.Height.Value * factor);
                        }
                    }
                }
                foreach (UIElement child in grid.Children)
                {
                    resizeUIElement(child, factor, wind);
                }
            }
            if (ele is Menu)
            {
                Menu menu = (Menu)ele;
                menu.Width = menu.Width * factor;
                menu.Height = menu.Height * factor;
                menu.FontSize = menu.FontSize * factor;
                // Items are enumerated as UIElement, so a menu filled with data objects rather
                // than elements would throw InvalidCastException here.
                foreach (UIElement child in menu.Items)
                {
                    resizeUIElement(child, factor, wind);
                }
            }
            if (ele is MenuItem)
            {
                MenuItem menu = (MenuItem)ele;
                menu.Width = menu.Width * factor;
                menu.Height = menu.Height * factor;
                menu.FontSize = menu.FontSize * factor;
                // A plain string header is not a UIElement and is skipped; its text is sized by
                // the item's FontSize.
                if (menu.Header is UIElement)
                {
                    resizeUIElement((UIElement)menu.Header, factor, wind);
                }
                // Any non-null Icon is cast directly to UIElement, so an icon has to be an element
                // such as an Image.
                if (menu.Icon != null)
                {
                    resizeUIElement((UIElement)menu.Icon, factor, wind);
                }
                foreach (UIElement child in menu.Items)
                {
                    resizeUIElement(child, factor, wind);
                }
            }
            if (ele is Border)
            {
                Border bord = (Border)ele;
                bord.Width = bord.Width * factor;
                bord.Height = bord.Height * factor;
                // A null Child is harmless here because it fails every type test.
                resizeUIElement(bord.Child, factor, wind);
                bord.Margin = new Thickness(bord.Margin.Left * factor, bord.Margin.Top * factor, bord.Margin.Right * factor, bord.Margin.Bottom * factor);
            }
            if (ele is ScrollViewer)
            {
                ScrollViewer view = (ScrollViewer)ele;
                view.Width = view.Width * factor;
                view.Height = view.Height * factor;
                // Only element content is descended into; text or data content is left as is.
                if (view.Content is UIElement)
                {
                    resizeUIElement((UIElement)view.Content, factor, wind);
                }
                view.Margin = new Thickness(view.Margin.Left * factor, view.Margin.Top * factor, view.Margin.Right * factor, view.Margin.Bottom * factor);
            }
            if (ele is StackPanel)
            {
                StackPanel stack = (StackPanel)ele;
                stack.Width = stack.Width * factor;
                stack.Height = stack.Height * factor;
                foreach (UIElement child in stack.Children)
                {
                    resizeUIElement(child, factor, wind);
                }
                stack.Margin = new Thickness(stack.Margin.Left * factor, stack.Margin.Top * factor, stack.Margin.Right * factor, stack.Margin.Bottom * factor);
            }
            if (ele is ComboBox)
            {
                ComboBox combo = (ComboBox)ele;
                combo.Width = combo.Width * factor;
                combo.Height = combo.Height * factor;
                combo.FontSize = combo.FontSize * factor;
                combo.Margin = new Thickness(combo.Margin.Left * factor, combo.Margin.Top * factor, combo.Margin.Right * factor, combo.Margin.Bottom * factor);
                // The tooltip is cast directly to ToolTip, so any tooltip set on a ComboBox must
                // be a ToolTip object rather than a plain string.
                if (combo.ToolTip != null)
                {
                    ((ToolTip)combo.ToolTip).FontSize *= factor;
                }
            }
            if (ele is System.Windows.Controls.Canvas)
            {
                System.Windows.Controls.Canvas canv = (System.Windows.Controls.Canvas)ele;
                canv.Width = canv.Width * factor;
                canv.Height = canv.Height * factor;
                canv.Margin = new Thickness(canv.Margin.Left * factor, canv.Margin.Top * factor, canv.Margin.Right * factor, canv.Margin.Bottom * factor);
                foreach (UIElement child in canv.Children)
                {
                    resizeUIElement(child, factor, wind);
                }
            }
            if (ele is ListBox)
            {
                ListBox elem = (ListBox)ele;
                elem.Width = elem.Width * factor;
                elem.Height = elem.Height * factor;
                elem.FontSize = elem.FontSize * factor;
                elem.Margin = new Thickness(elem.Margin.Left * factor, elem.Margin.Top * factor, elem.Margin.Right * factor, elem.Margin.Bottom * factor);

                // TryFindResource searches the window and the resources above it and returns null
                // for a missing key; with wind null, both lookups yield null.
                var largeCheckbox = wind?.TryFindResource("LargeCheckbox");
                var normalCheckbox = wind?.TryFindResource("NormalCheckbox");

                // The choice depends on this call's factor alone, not on the accumulated scale:
                // 1.2 picks LargeCheckbox, while a later 1 / 1.2 ≈ 0.83, or exactly 1.0, picks
                // NormalCheckbox.
                if (factor > 1.0)
                {
                    if (largeCheckbox != null)
                    {
                        elem.ItemTemplate = (DataTemplate)largeCheckbox;
                    }
                }
                else
                {
                    if (normalCheckbox != null)
                    {
                        elem.ItemTemplate = (DataTemplate)normalCheckbox;
                    }
                }
            }
            // Tree items are not visited, so only the TreeView's own size, font and margin change.
            if (ele is System.Windows.Controls.TreeView)
            {
                System.Windows.Controls.TreeView treeview = (System.Windows.Controls.TreeView)ele;
                treeview.Width = treeview.Width * factor;
                treeview.Height = treeview.Height * factor;
                treeview.FontSize = treeview.FontSize * factor;
                treeview.Margin = new Thickness(treeview.Margin.Left * factor, treeview.Margin.Top * factor, treeview.Margin.Right * factor, treeview.Margin.Bottom * factor);
            }
            if (ele is Button)
            {
                Button elem = (Button)ele;
                elem.Width = elem.Width * factor;
                elem.Height = elem.Height * factor;
                elem.FontSize = elem.FontSize * factor;
                if (elem.Content is UIElement)
                {
                    resizeUIElement((UIElement)elem.Content, factor, wind);
                }
                elem.Margin = new Thickness(elem.Margin.Left * factor, elem.Margin.Top * factor, elem.Margin.Right * factor, elem.Margin.Bottom * factor);
            }
            // Label content is not descended into, so only the label's own size, font and margin
            // change.
            if (ele is Label)
            {
                Label elem = (Label)ele;
                elem.Width = elem.Width * factor;
                elem.Height = elem.Height * factor;
                elem.FontSize = elem.FontSize * factor;
                elem.Margin = new Thickness(elem.Margin.Left * factor, elem.Margin.Top * factor, elem.Margin.Right * factor, elem.Margin.Bottom * factor);
            }
            if (ele is TextBlock)
            {
                TextBlock elem = (TextBlock)ele;
                elem.Width = elem.Width * factor;
                elem.Height = elem.Height * factor;
                elem.FontSize = elem.FontSize * factor;
                elem.Margin = new Thickness(elem.Margin.Left * factor, elem.Margin.Top * factor, elem.Margin.Right * factor, elem.Margin.Bottom * factor);
            }
            if (ele is TextBox)
            {
                TextBox elem = (TextBox)ele;
                elem.Width = elem.Width * factor;
                elem.Height = elem.Height * factor;
                elem.FontSize = elem.FontSize * factor;
                elem.Margin = new Thickness(elem.Margin.Left * factor, elem.Margin.Top * factor, elem.Margin.Right * factor, elem.Margin.Bottom * factor);
            }
            if (ele is System.Windows.Controls.CheckBox)
            {
                System.Windows.Controls.CheckBox elem = (System.Windows.Controls.CheckBox)ele;

                // CheckBox gets no Width or Height change; it is scaled with a ScaleTransform,
                // which changes rendering but not layout, so neighbouring elements do not move.
                if (factor > 1.0)
                {
                    // The transform is set to the factor itself and replaces any earlier one
                    // instead of compounding with it.
                    ScaleTransform scalecheckbox = new ScaleTransform(factor, factor);
                    // An origin of (1, 1) anchors the scale at the bottom-right corner, so the
                    // enlarged box grows up and to the left.
                    elem.RenderTransformOrigin = new Point(1, 1);
                    elem.RenderTransform = scalecheckbox;
                }
                else
                {
                    // A factor of 1.0 or less removes the transform, showing the control at
                    // natural size rather than shrinking it.
                    elem.RenderTransform = null;
                }

                elem.Margin = new Thickness(elem.Margin.Left * factor, elem.Margin.Top * factor, elem.Margin.Right * factor, elem.Margin.Bottom * factor);
            }
            if (ele is System.Windows.Controls.RadioButton)
            {
                System.Windows.Controls.RadioButton elem = (System.Windows.Controls.RadioButton)ele;

                // Same visual scaling rule as the CheckBox branch: a ScaleTransform above 1.0,
                // none otherwise.
                if (factor > 1.0)
                {
                    ScaleTransform scalecheckbox = new ScaleTransform(factor, factor);
                    elem.RenderTransformOrigin = new Point(1, 1);
                    elem.RenderTransform = scalecheckbox;
                }
                else
                {
                    elem.RenderTransform = null;
                }

                elem.Margin = new Thickness(elem.Margin.Left * factor, elem.Margin.Top * factor, elem.Margin.Right * factor, elem.Margin.Bottom * factor);
            }

            if (ele is System.Windows.Controls.Image)
            {
                System.Windows.Controls.Image elem = (System.Windows.Controls.Image)ele;
                elem.Width = elem.Width * factor;
                elem.Height = elem.Height * factor;

                elem.Margin = new Thickness(elem.Margin.Left * factor, elem.Margin.Top * factor, elem.Margin.Right * factor, elem.Margin.Bottom * factor);
            }

            if (ele is System.Windows.Shapes.Rectangle)
            {
                System.Windows.Shapes.Rectangle elem = (System.Windows.Shapes.Rectangle)ele;
                elem.Width = elem.Width * factor;
                elem.Height = elem.Height * factor;

                elem.Margin = new Thickness(elem.Margin.Left * factor, elem.Margin.Top * factor, elem.Margin.Right * factor, elem.Margin.Bottom * factor);
            }

            if (ele is System.Windows.Shapes.Polygon)
            {
                System.Windows.Shapes.Polygon elem = (System.Windows.Shapes.Polygon)ele;
                elem.Width = elem.Width * factor;
                elem.Height = elem.Height * factor;

                PointCollection pc = new PointCollection();
                // Points scale about the polygon's own origin, so (10, 20) with factor 1.5 becomes
                // (15, 30); the scaled points go into a new collection that replaces the old one.
                foreach(var item in elem.Points)
                {
                    pc.Add(new Point(item.X * factor, item.Y * factor));
                }
                elem.Points = pc;

                elem.Margin = new Thickness(elem.Margin.Left * factor, elem.Margin.Top * factor, elem.Margin.Right * factor, elem.Margin.Bottom * factor);
            }

            if (ele is UserControl)
            {
                UserControl elem = (UserControl)ele;
                elem.Width = elem.Width * factor;
                elem.Height = elem.Height * factor;
                elem.FontSize = elem.FontSize * factor;
                
                // Content is scaled after the control's own size and font, so nested elements are
                // handled by the same type tests.
                if (elem.Content is UIElement)
                {
                    resizeUIElement((UIElement)elem.Content, factor, wind);
                }

                // PaintResponseCurve is called only after the control's content has been resized.
                if (ele is JoystickAxisControl)
                {
                    ((JoystickAxisControl)ele).PaintResponseCurve();
                }
            }
        }
    }
}
