// Replacement for the KS.Gantt chart library (no registry serves it): the bar styles the plug-in
// sets and the chart paints with. BarFormatStyle is [Serializable] so a .resx can hold one.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace KS.Gantt
{
    [Serializable]
    public class BarFormatStyle
    {
        public BarFormatStyle()
        {
            ForegroundStyle = new ForegroundFormatStyle();
            BackgroundStyle = new BackgroundFormatStyle();
            BorderStyle = new BorderFormatStyle();
        }

        public ForegroundFormatStyle ForegroundStyle { get; set; }
        public BackgroundFormatStyle BackgroundStyle { get; set; }
        public BorderFormatStyle BorderStyle { get; set; }
    }

    /// <summary>
    /// Text colour and font; a null font means the chart's font.
    /// </summary>
    [Serializable]
    public class ForegroundFormatStyle
    {
        public Color Color = Color.Black;
        public Font Font;
    }

    [Serializable]
    public class BackgroundFormatStyle
    {
        public Color Color = Color.SteelBlue;
        public Color ColorEffect = Color.White;
        public bool Gradient;

        /// <summary>
        /// Fills with Color, or with a vertical blend from ColorEffect to Color when Gradient is set.
        /// </summary>
        public void FillRectangle(Graphics AGraphics, Rectangle ARect)
        {
            if (ARect.Width <= 0 || ARect.Height <= 0)
                return;
            Brush lBrush;
            if (Gradient)
                lBrush = new LinearGradientBrush(ARect, ColorEffect, Color, LinearGradientMode.Vertical);
            else
                lBrush = new SolidBrush(Color);
            using (lBrush)
                AGraphics.FillRectangle(lBrush, ARect);
        }
    }

    [Serializable]
    public class BorderFormatStyle
    {
        public Color Color = Color.Black;
        public int LineWidth = 1;

        /// <summary>
        /// Draws the outline inside the rectangle; a zero width draws nothing.
        /// </summary>
        public void DrawBox(Graphics AGraphics, Rectangle ARect)
        {
            if (LineWidth <= 0)
                return;
            using (Pen lPen = new Pen(Color, LineWidth))
            {
                lPen.Alignment = PenAlignment.Inset;
                AGraphics.DrawRectangle(lPen, ARect.X, ARect.Y, ARect.Width - 1, ARect.Height - 1);
            }
        }
    }

    /// <summary>
    /// Style of the relation lines between tasks.
    /// </summary>
    public class LineFormatStyle
    {
        public Color Color = Color.Black;
    }
}
