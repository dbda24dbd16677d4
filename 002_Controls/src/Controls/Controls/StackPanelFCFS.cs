/*
 * Lays children out left to right in one row, first come first served: each child is measured
 * against whatever width the earlier children left, and the row is as tall as its tallest child.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Controls
{
    public class StackPanelFCFS : Panel
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            double height = 0;
            double width = 0;
            double widthRemaining = availableSize.Width;

            foreach (UIElement element in InternalChildren)
            {
                // Later children get less width, and zero once it runs out.
                element.Measure(new Size(widthRemaining, availableSize.Height));
                widthRemaining = Math.Max(0, widthRemaining - element.DesiredSize.Width);
                width += element.DesiredSize.Width;
                height = Math.Max(height, element.DesiredSize.Height);
            }

            // The desired size is capped at the available size.
            return new Size(Math.Min(availableSize.Width, width), Math.Min(availableSize.Height, height));
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double offset = 0;
            double widthRemaining = finalSize.Width;

            foreach (UIElement element in InternalChildren)
            {
                // Children past the used-up width are arranged with zero width so they take no
                // space.
                if (widthRemaining == 0)
                {
                    element.Arrange(new Rect(offset, 0, 0, finalSize.Height));
                    continue;
                }

                // Each child is clipped to the width that remains. Example: a width of 100 with
                // desired widths 60, 70 and 30 gives 60, then 40, then 0.
                Rect newRect = new Rect(offset, 0, 
                    Math.Min(widthRemaining, element.DesiredSize.Width), finalSize.Height);
                element.Arrange(newRect);
                offset += newRect.Width;
                widthRemaining = Math.Max(0, widthRemaining - newRect.Width);
            }

            return base.ArrangeOverride(finalSize);
        }
    }
}
