/*
 * Prints the Gantt grid and diagram by drawing the live controls into bitmaps and scaling them
 * onto each page. Each method works on the money diagram and grid when GanttDMoney is visible, and
 * on the default pair otherwise. BeginPrint saves the on-screen layout and page settings.
 * PrintPage calls PrepareDiagram on the first page, then PrintGanttPage for each page, which draws
 * the header text and the chart images and asks NextGanttPage whether more pages follow; EndPrint
 * puts the saved layout back. Fields such as m_DGPrinting, m_XNextDGPage, m_YNextDGPage,
 * m_PrintedAreaHeight/Width, m_AllPrintedDGArea and m_TotalHeight carry the paging position from
 * one call to the next.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;
using System.Drawing.Drawing2D;
using RemObjects.Hydra;
using KS.Gantt;
using RemObjects.Hydra.CrossPlatform;
using System.Security.Principal;
namespace GanttPlugin
{
    public partial class HdrVPluginGantt : VisualPlugin, IGanttInterface,IHYCrossPlatformInterface
    {
        #region Printing
        /// <summary>
        /// Returns an image of the column-header strip in unscaled pixels, or null when
        /// EverywhereHeaders is off and the diagram is scrolled down, so then only the top page
        /// gets headers. In the diagram phase (m_DGPrinting false) the diagram header is captured
        /// at print width; in the grid phase the grid is captured instead. The caller owns and
        /// disposes the returned bitmap.
        /// </summary>
        private Bitmap GetPrintHeaderArea(int ACurrentPageIndex, Rectangle APrintArea)
        {
            Gantt AGanttD = GanttD;
            GanttDataGrid AGanttDG = GanttDG;
            if (GanttDMoney.Visible)
            {
                AGanttD = GanttDMoney;
                AGanttDG = GanttDGMoney;
            }
            
            // Equivalent to EverywhereHeaders || ScrollOffsetY == 0.
            if(!(!m_PrintParams.EverywhereHeaders && AGanttD.ScrollOffsetY != 0))
            {
                Bitmap ABitmap = null;
                if (!m_DGPrinting)
                {
                    // The bitmap is only HeaderManager.Height tall, so DrawToBitmap keeps just the
                    // top header rows of the control.
                    ABitmap = new Bitmap(APrintArea.Width, AGanttD.HeaderManager.Height);
                    AGanttD.DrawToBitmap(ABitmap, new Rectangle(0, 0, ABitmap.Width, ABitmap.Height));
                }
                else
                {
                    if (AGanttDG.ScrollOffsetX != 0)
                    {
                        // With the grid scrolled sideways, the capture is made TaskIndent pixels
                        // wider and then cropped. Example: TaskIndent 20 and ScrollOffsetX equal
                        // to m_XNextDGPage (NextGanttPage sets both to the same value) gives a
                        // crop starting at x = 20, with width reduced by 20.
                        ABitmap = new Bitmap(APrintArea.Width + AGanttDG.TaskIndent, AGanttD.HeaderManager.Height);
                        AGanttDG.DrawToBitmap(ABitmap, new Rectangle(0, 0, ABitmap.Width, ABitmap.Height));
                        Rectangle ARect = new Rectangle(AGanttDG.TaskIndent + (AGanttDG.ScrollOffsetX - m_XNextDGPage), 0, 
                            ABitmap.Width - AGanttDG.TaskIndent - (AGanttDG.ScrollOffsetX - m_XNextDGPage), ABitmap.Height);
                        // The full-size bitmap is disposed here; only the cropped clone is returned.
                        using (ABitmap) return (Bitmap)ABitmap.Clone(ARect, System.Drawing.Imaging.PixelFormat.Undefined);
                    }
                    else
                    {
                        ABitmap = new Bitmap(APrintArea.Width, AGanttD.HeaderManager.Height);
                        AGanttDG.DrawToBitmap(ABitmap, new Rectangle(0, 0, ABitmap.Width, ABitmap.Height));
                    }
                }
                return ABitmap;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the chart body below the header for the current page, with header rows and
        /// already-printed rows cut off; the caller disposes it. The bitmap is at most the
        /// print-area height plus the header, capped by the content height m_TotalHeight. Example:
        /// print height 900, header 40, m_TotalHeight 600 gives a 640-pixel bitmap, cropped from y
        /// = 40 to a 600-pixel body.
        /// </summary>
        private Bitmap GetPrintMainArea(int ACurrentPageIndex, Rectangle APrintArea)
        {
            Gantt AGanttD = GanttD;
            GanttDataGrid AGanttDG = GanttDG;
            if (GanttDMoney.Visible)
            {
                AGanttD = GanttDMoney;
                AGanttDG = GanttDGMoney;
            }
            Bitmap ABitmap = null;
            if(!m_DGPrinting)
            {
                ABitmap = new Bitmap(APrintArea.Width, Math.Min(APrintArea.Height + AGanttD.HeaderManager.Height, m_TotalHeight + AGanttD.HeaderManager.Height));
                AGanttD.DrawToBitmap(ABitmap, new Rectangle(0, 0, ABitmap.Width, ABitmap.Height));
                // The crop skips the header plus the distance between the current vertical scroll
                // and the page start saved in m_YNextDGPage; when they are equal only the header
                // is removed.
                Rectangle ARect = new Rectangle(0, AGanttD.HeaderManager.Height + (AGanttD.ScrollOffsetY - m_YNextDGPage), 
                        ABitmap.Width, ABitmap.Height - AGanttD.HeaderManager.Height - (AGanttD.ScrollOffsetY - m_YNextDGPage));
                using (ABitmap) return (Bitmap)ABitmap.Clone(ARect, System.Drawing.Imaging.PixelFormat.Undefined);
            }
            else
            {
                // lOffset is the vertical gap between the diagram scroll position and the row
                // where the next grid page should begin.
                int lOffset = AGanttD.ScrollOffsetY - m_YNextDGPage;
                if (AGanttDG.ScrollOffsetX != 0)
                {
                    if (lOffset != 0)
                    {
                        // When lOffset is non-zero the bitmap is made tall enough for the whole
                        // content plus the scroll position, so the crop below still falls inside
                        // it.
                        ABitmap = new Bitmap(APrintArea.Width + AGanttDG.TaskIndent, m_TotalHeight + AGanttD.ScrollOffsetY);
                    }
                    else ABitmap = new Bitmap(APrintArea.Width + AGanttDG.TaskIndent, Math.Min(APrintArea.Height + AGanttD.HeaderManager.Height, m_TotalHeight + AGanttD.HeaderManager.Height));
                    AGanttDG.DrawToBitmap(ABitmap, new Rectangle(0, 0, ABitmap.Width, ABitmap.Height));
                    // Same horizontal crop as the header strip (drop TaskIndent plus any scroll
                    // gap), combined with the vertical crop of header plus lOffset.
                    Rectangle ARect = new Rectangle(AGanttDG.TaskIndent + (AGanttDG.ScrollOffsetX - m_XNextDGPage), AGanttD.HeaderManager.Height + lOffset, 
                        ABitmap.Width - AGanttDG.TaskIndent - (AGanttDG.ScrollOffsetX - m_XNextDGPage), ABitmap.Height - AGanttD.HeaderManager.Height - lOffset);
                    using (ABitmap) return (Bitmap)ABitmap.Clone(ARect, System.Drawing.Imaging.PixelFormat.Undefined);
                }
                else
                {
                    if (lOffset != 0)
                    {
                        ABitmap = new Bitmap(APrintArea.Width, m_TotalHeight + AGanttD.ScrollOffsetY);
                    }
                    else ABitmap = new Bitmap(APrintArea.Width, Math.Min(APrintArea.Height + AGanttD.HeaderManager.Height, m_TotalHeight + AGanttD.HeaderManager.Height));
                    AGanttDG.DrawToBitmap(ABitmap, new Rectangle(0, 0, ABitmap.Width, ABitmap.Height));
                    // Unscrolled grid: only the vertical crop is needed, and the full bitmap width
                    // is kept.
                    Rectangle ARect = new Rectangle(0, AGanttD.HeaderManager.Height + lOffset, ABitmap.Width, ABitmap.Height - AGanttD.HeaderManager.Height - lOffset);
                    using (ABitmap) return (Bitmap)ABitmap.Clone(ARect, System.Drawing.Imaging.PixelFormat.Undefined);
                }
            }
        }
        /// <summary>
        /// Builds one print-area-sized image with the grid drawn at the left and the diagram drawn
        /// beginning at the grid's right edge. The caller disposes the result.
        /// </summary>
        private Bitmap GetPrintAllArea(Rectangle APrintArea)
        {
            Gantt AGanttD = GanttD;
            GanttDataGrid AGanttDG = GanttDG;
            if (GanttDMoney.Visible)
            {
                AGanttD = GanttDMoney;
                AGanttDG = GanttDGMoney;
            }
            Bitmap ABitmap = new Bitmap(APrintArea.Width, APrintArea.Height);
            AGanttDG.DrawToBitmap(ABitmap, new Rectangle(0, 0, AGanttDG.Width, AGanttDG.Height));
            AGanttD.DrawToBitmap(ABitmap, new Rectangle(AGanttDG.Width, 0, AGanttDG.Width + AGanttD.Width, AGanttDG.Height));
            return ABitmap;
        }
        /// <summary>
        /// Resets both controls to a known printing state before the first page: no selection,
        /// scrolled to top and left, zoomed to fit from the project start, diagram phase, and both
        /// controls as tall as the print area.
        /// </summary>
        private void PrepareDiagram(Rectangle APrintArea)
        {
            Gantt AGanttD = GanttD;
            GanttDataGrid AGanttDG = GanttDG;
            if (GanttDMoney.Visible)
            {
                AGanttD = GanttDMoney;
                AGanttDG = GanttDGMoney;
            }
            AGanttDG.ResetSelection();
            AGanttD.SelectNone();
            AGanttD.ScrollOffsetY = 0;
            AGanttD.ZoomToFit();
            AGanttD.StartDate = AGanttD.Project.StartDate;
            AGanttD.Tag = 0;
            m_DGPrinting = false;
            AGanttDG.ScrollOffsetX = 0;
            AGanttDG.ScrollOffsetY = 0;
            AGanttD.Height = APrintArea.Height;
            AGanttDG.Height = APrintArea.Height;
            // When grid plus diagram fit across the page, the diagram is widened to fill the rest.
            // Otherwise the grid is rebuilt from visible columns until it reaches a third of the
            // page. Example: page 1200, visible columns 150, 200, 100 gives grid 150, then 350 (<
            // 400), then 450, so the diagram gets 750.
            if (AGanttD.Width + AGanttDG.Width < APrintArea.Width)
            {
                AGanttD.Width = APrintArea.Width - AGanttDG.Width;
            }
            else
            {
                AGanttDG.Width = 0;
                for (int i = 0; i < AGanttDG.TaskColumns.Count && AGanttDG.Width < APrintArea.Width / 3; i++)
                {
                    if (AGanttDG.TaskColumns[i].Visible)
                        AGanttDG.Width = AGanttDG.Width + AGanttDG.TaskColumns[i].Width;
                }
                AGanttD.Width = APrintArea.Width - AGanttDG.Width;
            }
            // A date range is applied only when both ends are set, i.e. their OADate is non-zero;
            // the time of day is dropped from each end.
            if(!(m_PrintParams.StartDateRange.ToOADate() == 0 || m_PrintParams.EndDateRange.ToOADate() == 0))
            {
                DateTime ASD = new DateTime(m_PrintParams.StartDateRange.Year, m_PrintParams.StartDateRange.Month, m_PrintParams.StartDateRange.Day);
                AGanttD.StartDate = ASD;
                DateTime AED = new DateTime(m_PrintParams.EndDateRange.Year, m_PrintParams.EndDateRange.Month, m_PrintParams.EndDateRange.Day);
                AGanttD.EndDate = AED;
                // AZoom stretches the date span so that the chosen range fills Width - 100 pixels
                // of the diagram. Example: Width 1100 gives 1100/1000 = 1.1, so a 10-day range
                // ends 11 days after the start.
                double AZoom = (double)AGanttD.Width / (AGanttD.Width - 100);
                DateTime AED1 = DateTime.FromOADate(ASD.ToOADate() + (AED.ToOADate() - ASD.ToOADate()) * AZoom);
                AGanttD.EndDate = AED1;
                // m_OnePage is set only when the diagram kept exactly the end date assigned to it.
                if (AED1.ToOADate() == AGanttD.EndDate.ToOADate())
                    m_OnePage = true;
                else m_OnePage = false;
            }
            // Storing the current offsets as the page start makes the first page's crop gaps zero.
            m_XNextDGPage = AGanttDG.ScrollOffsetX;
            m_YNextDGPage = AGanttD.ScrollOffsetY;
        }
        /// <summary>
        /// Moves the controls to the next page and reports whether one exists. In the diagram phase
        /// it pages through time: the first task that crosses the current end date becomes the
        /// start of the next window, and the window keeps its length in days. When no task crosses,
        /// the grid phase starts if PrintTable is set; that phase pages down through the rows and
        /// then across the columns.
        /// </summary>
        private bool NextGanttPage(int ACurrentPageIndex, Rectangle APrintArea)
        {
            Gantt AGanttD = GanttD;
            GanttDataGrid AGanttDG = GanttDG;
            if (GanttDMoney.Visible)
            {
                AGanttD = GanttDMoney;
                AGanttDG = GanttDGMoney;
            }
            
            GanttItem AGI = null;
            int AGINum = 0;
            // This finds the first task that starts on or before the current end date but ends
            // after it.
            for (int i = 0; i < AGanttD.Tasks.Count; i++)
            {
                // Example: window 1 to 31 January, task 20 January to 10 February matches, so the
                // next window starts on 20 January.
                if (AGanttD.Tasks[i].StartDate <= AGanttD.EndDate && AGanttD.Tasks[i].EndDate > AGanttD.EndDate)
                {
                    AGI = AGanttD.Tasks[i];
                    AGINum = i;
                    break;
                }
            }
            if (AGI != null)
            {
                DateTime ADT = AGanttD.StartDate;
                double ADays = AGanttD.EndDate.ToOADate() - AGanttD.StartDate.ToOADate();
                AGanttD.StartDate = AGI.StartDate;
                AGanttD.EndDate = DateTime.FromOADate(AGanttD.StartDate.ToOADate() + ADays);
                AGanttD.Refresh();
                // The start did not move because the crossing task began at the window start,
                // being longer than the window. The window is then moved so it ends one day after
                // the task ends. Example: a 30-day window and a task ending 15 March give a window
                // from 14 February to 16 March.
                if (ADT.ToOADate() == AGanttD.StartDate.ToOADate())
                {
                    DateTime AED = AGI.EndDate.AddDays(1);
                    AGanttD.StartDate = DateTime.FromOADate(AED.ToOADate() - ADays);
                    AGanttD.EndDate = AED;
                    AGanttD.Refresh();
                }
                // When a range end is set, a window that runs past it is slid back to end exactly
                // on it, keeping the same span.
                if (m_PrintParams.EndDateRange.ToOADate() > 0)
                {
                    if (AGanttD.EndDate.ToOADate() > m_PrintParams.EndDateRange.ToOADate())
                    {
                        ADays = AGanttD.EndDate.ToOADate() - AGanttD.StartDate.ToOADate();
                        AGanttD.StartDate = DateTime.FromOADate(m_PrintParams.EndDateRange.ToOADate() - ADays);
                        AGanttD.EndDate = m_PrintParams.EndDateRange;
                        AGanttD.Refresh();
                    }
                }
                // Scrolls down at most 30 steps until the crossing task's top is within 60 pixels
                // of the diagram top. The task is read again by index after each step, so its
                // Bounds reflect the new scroll.
                for (int j = 0; AGI.Bounds.Y > 60 && j < 30; j++)
                {
                    AGanttD.ScrollDown();
                    AGI = AGanttD.Tasks[AGINum];
                }
                // A new page exists only if the window start differs from the start before this
                // call. If clamping brought it back to the same date, printing of the diagram
                // ends.
                if (ADT.ToOADate() != AGanttD.StartDate.ToOADate())
                    return true;
                else return false;
            }
            else
            {
                if (m_PrintParams.PrintTable)
                {
                    // With PrintAll, every call moves the grid up by the height just printed and
                    // adds that height to the running total. On the first switch from the diagram
                    // phase, the grid also takes over the diagram's width.
                    if(m_PrintParams.PrintAll)
                    {
                        m_YNextDGPage = AGanttDG.ScrollOffsetY - m_PrintedAreaHeight;
                        AGanttDG.ScrollOffsetY -= m_PrintedAreaHeight;
                        m_AllPrintedDGArea += m_PrintedAreaHeight;
                        if (!m_DGPrinting) AGanttDG.Width = AGanttDG.Width + AGanttD.Width;
                    }
                    // Entering the grid phase: the counters are reset, the grid starts at the top
                    // when PrintAll is set, and both controls are made 100 pixels taller than
                    // print area plus header so a full page of rows can be captured.
                    if (!m_DGPrinting)
                    {
                        m_AllPrintedDGArea = 0;
                        if (m_PrintParams.PrintAll) AGanttDG.ScrollOffsetY = 0;
                        m_YNextDGPage = AGanttDG.ScrollOffsetY;
                        AGanttDG.ScrollOffsetX = 0;
                        AGanttD.Height = APrintArea.Height + AGanttD.HeaderManager.Height + 100;
                        AGanttDG.Height = APrintArea.Height + AGanttD.HeaderManager.Height + 100;
                        m_DGPrinting = true;
                        return true;
                    }
                    else
                    {
                        // More rows remain while the printed total is within 5 pixels below the
                        // content height minus the header. Example: total 2000 and header 40
                        // continue while the total is at most 1955.
                        if ((m_AllPrintedDGArea <= m_TotalHeight - AGanttD.HeaderManager.Height - 5) && (m_PrintParams.PrintAll))
                        {
                            return true;
                        }
                        // ScrollOffsetX is negative when scrolled, so -ScrollOffsetX is the width
                        // already printed. Example: TotalWidth 2000 and Width 800 continue while
                        // less than 1200 pixels have been scrolled. Each column page starts again
                        // from the top row.
                        if ((AGanttDG.TotalWidth() - AGanttDG.Width > 0) && (-AGanttDG.ScrollOffsetX < AGanttDG.TotalWidth() - AGanttDG.Width))
                        {
                            AGanttDG.ScrollOffsetY = 0;
                            m_YNextDGPage = 0;
                            m_XNextDGPage = AGanttDG.ScrollOffsetX - m_PrintedAreaWidth;
                            AGanttDG.ScrollOffsetX -= m_PrintedAreaWidth;
                            m_AllPrintedDGArea = 0;
                            return true;
                        }
                        else
                            return false;
                    }
                }
                else return false;
            }
        }
        /// <summary>
        /// Converts the margin bounds to an unscaled drawing area by dividing by Scale as a
        /// percentage; Scale 50 turns 800 pixels into 1600. Scale 0 throws DivideByZeroException.
        /// </summary>
        private Rectangle GetPrintArea(Rectangle AMarginBounds)
        {
            return new Rectangle(AMarginBounds.X, AMarginBounds.Y, 
                AMarginBounds.Width * 100 / m_PrintParams.Scale,  
                AMarginBounds.Height * 100 / m_PrintParams.Scale);
        }
        /// <summary>
        /// Lays out one page and returns whether another follows. The page number, header text and
        /// chart images are drawn only when APrintToPage is true; otherwise the page is laid out
        /// and paging advances, which lets page ranges skip earlier pages.
        /// </summary>
        private bool PrintGanttPage(int ACurrentPageIndex, PrintPageEventArgs e, bool APrintToPage)
        {
            Rectangle ARect = e.MarginBounds;
            if(m_PrintParams.PageIndeces)
            {
                SizeF ASize = e.Graphics.MeasureString(ACurrentPageIndex.ToString(), new Font("verdana", 8, FontStyle.Regular));
                if(APrintToPage)
                    e.Graphics.DrawString(ACurrentPageIndex.ToString(), new Font("verdana", 8, FontStyle.Regular), Brushes.Black, 
                        e.MarginBounds.Right - ASize.Width, e.MarginBounds.Bottom - ASize.Height);
                // Space for the page number is taken from the bottom of the page before the
                // drawing area is scaled.
                ARect.Height-=(int)ASize.Height;
                m_PageIndecesSize = (int)ASize.Height;
            }
            Rectangle APrintArea = GetPrintArea(ARect);
            // The project name, description and organisation lines appear only on page index 0 and
            // only when Header is set. They push the chart down by their total height plus 5
            // pixels.
            if (ACurrentPageIndex == 0 && m_PrintParams.Header)
            {
                float HeaderHeight = 0;
                SizeF ASize = new SizeF(0, 0);
                if (m_PrintParams.ProjectNameText != null)
                {
                    ASize = e.Graphics.MeasureString(m_PrintParams.ProjectNameText, new Font("verdana", 8, FontStyle.Regular));
                    bool ADotsToAdd = true;
                    // Shortens the text one character per pass. The first pass swaps the last
                    // character for "...", and later passes cut four characters (the dots plus
                    // one) and add the dots back. Example: "Project Alpha" becomes "Project
                    // Alph...", then "Project Alp...". The shortened text is stored back into
                    // m_PrintParams.
                    while (ASize.Width > APrintArea.Width - 10 && m_PrintParams.ProjectNameText.Length > 2)
                    {
                        if (ADotsToAdd)
                        {
                            ADotsToAdd = false;
                            m_PrintParams.ProjectNameText = m_PrintParams.ProjectNameText.Substring(0, m_PrintParams.ProjectNameText.Length - 1) + "...";
                        }
                        else m_PrintParams.ProjectNameText = m_PrintParams.ProjectNameText.Substring(0, m_PrintParams.ProjectNameText.Length - 4) + "...";
                        ASize = e.Graphics.MeasureString(m_PrintParams.ProjectNameText, new Font("verdana", 8, FontStyle.Regular));
                    }
                    // Text of two characters or fewer is not printed and takes no header height.
                    if (m_PrintParams.ProjectNameText.Length > 2)
                    {
                        if(APrintToPage)
                            e.Graphics.DrawString(m_PrintParams.ProjectNameText, new Font("verdana", 8, FontStyle.Regular), Brushes.Black, APrintArea.X + 5, APrintArea.Y);
                        HeaderHeight = ASize.Height;
                    }
                }
                if(m_PrintParams.ProjectDescriptionText != null)
                {
                    ASize = e.Graphics.MeasureString(m_PrintParams.ProjectDescriptionText, new Font("verdana", 8, FontStyle.Regular));
                    bool ADotsToAdd = true;
                    while (ASize.Width > APrintArea.Width - 10 && m_PrintParams.ProjectDescriptionText.Length > 2)
                    {
                        if (ADotsToAdd)
                        {
                            m_PrintParams.ProjectDescriptionText = m_PrintParams.ProjectDescriptionText.Substring(0, m_PrintParams.ProjectDescriptionText.Length - 1) + "...";
                            ADotsToAdd = false;
                        }
                        else m_PrintParams.ProjectDescriptionText = m_PrintParams.ProjectDescriptionText.Substring(0, m_PrintParams.ProjectDescriptionText.Length - 4) + "...";
                        ASize = e.Graphics.MeasureString(m_PrintParams.ProjectDescriptionText, new Font("verdana", 8, FontStyle.Regular));
                    }
                    if (m_PrintParams.ProjectDescriptionText.Length > 2)
                    {
                        if(APrintToPage)
                            e.Graphics.DrawString(m_PrintParams.ProjectDescriptionText, new Font("verdana", 8, FontStyle.Regular), Brushes.Black, 
                            APrintArea.X + 5, APrintArea.Y + HeaderHeight);
                        HeaderHeight += ASize.Height;
                    }
                }
                if(m_PrintParams.ProjectOrganizationNameText != null)
                {
                    ASize = e.Graphics.MeasureString(m_PrintParams.ProjectOrganizationNameText, new Font("verdana", 8, FontStyle.Regular));
                    bool ADotsToAdd = true;
                    while (ASize.Width > APrintArea.Width - 10 && m_PrintParams.ProjectOrganizationNameText.Length > 2)
                    {
                        if (ADotsToAdd)
                        {
                            m_PrintParams.ProjectOrganizationNameText = m_PrintParams.ProjectOrganizationNameText.Substring(0, m_PrintParams.ProjectOrganizationNameText.Length - 1) + "...";
                            ADotsToAdd = false;
                        }
                        else m_PrintParams.ProjectOrganizationNameText = m_PrintParams.ProjectOrganizationNameText.Substring(0, m_PrintParams.ProjectOrganizationNameText.Length - 4) + "...";
                        ASize = e.Graphics.MeasureString(m_PrintParams.ProjectOrganizationNameText, new Font("verdana", 8, FontStyle.Regular));
                    }
                    if (m_PrintParams.ProjectOrganizationNameText.Length > 2)
                    {
                        if(APrintToPage)
                            e.Graphics.DrawString(m_PrintParams.ProjectOrganizationNameText, new Font("verdana", 8, FontStyle.Regular), Brushes.Black, 
                                APrintArea.X + 5, APrintArea.Y + HeaderHeight);
                        HeaderHeight += ASize.Height;
                    }
                }
                if (HeaderHeight > 0) HeaderHeight += 5;
                APrintArea.Y += (int)HeaderHeight;
                APrintArea.Height -= (int)HeaderHeight;
            }
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            // OnePageToAll puts the whole grid-plus-diagram image on a single page and ends the
            // job.
            if (m_PrintParams.OnePageToAll)
            {
                Bitmap ABitmap = GetPrintAllArea(APrintArea);
                e.Graphics.FillRectangle(Brushes.White, new Rectangle(APrintArea.Left, APrintArea.Top, 
                    ABitmap.Width * m_PrintParams.Scale / 100, ABitmap.Height * m_PrintParams.Scale / 100));
                // Destination size is the bitmap size times Scale/100; a 1600-pixel bitmap at
                // Scale 50 prints 800 pixels wide.
                e.Graphics.DrawImage(ABitmap, new Rectangle(APrintArea.X, APrintArea.Y, ABitmap.Width * m_PrintParams.Scale / 100, ABitmap.Height * m_PrintParams.Scale / 100), new Rectangle(0, 0, ABitmap.Width, ABitmap.Height), GraphicsUnit.Pixel);
                ABitmap.Dispose();
                return false;
            }
            else
            {
                // Grid phase: the header strip is printed first, and the body is placed directly
                // under its scaled height.
                if (m_DGPrinting)
                {
                    Bitmap ABitMap = GetPrintHeaderArea(ACurrentPageIndex, APrintArea);
                    if (ABitMap != null)
                    {
                        if (APrintToPage)
                            e.Graphics.DrawImage(ABitMap, new Rectangle(APrintArea.X, APrintArea.Y, ABitMap.Width * m_PrintParams.Scale / 100, ABitMap.Height * m_PrintParams.Scale / 100), new Rectangle(0, 0, ABitMap.Width, ABitMap.Height), GraphicsUnit.Pixel);
                        APrintArea.Y += ABitMap.Height * m_PrintParams.Scale / 100;
                        APrintArea.Height -= ABitMap.Height * m_PrintParams.Scale / 100;
                        ABitMap.Dispose();
                    }
                    ABitMap = GetPrintMainArea(ACurrentPageIndex, APrintArea);
                    if (ABitMap != null)
                    {
                        e.Graphics.FillRectangle(Brushes.White, new Rectangle(APrintArea.Left, APrintArea.Top,
                            ABitMap.Width * m_PrintParams.Scale / 100, ABitMap.Height * m_PrintParams.Scale / 100));
                        if(APrintToPage)
                            e.Graphics.DrawImage(ABitMap, new Rectangle(APrintArea.Left, APrintArea.Top, 
                            ABitMap.Width * m_PrintParams.Scale / 100, ABitMap.Height * m_PrintParams.Scale / 100), new Rectangle(0, 0, ABitMap.Width, ABitMap.Height), GraphicsUnit.Pixel);
                        // The unscaled size of the printed body tells NextGanttPage how far to
                        // scroll for the following page.
                        m_PrintedAreaHeight = ABitMap.Height;
                        m_PrintedAreaWidth = ABitMap.Width;
                        ABitMap.Dispose();
                        // The print area is rebuilt from ARect so the first-page header text does
                        // not change the size used for paging.
                        return NextGanttPage(ACurrentPageIndex, GetPrintArea(ARect));
                    }
                }
                else
                {
                    // Diagram phase: each page is a fresh grid-plus-diagram composite of the
                    // current date window.
                    Bitmap ABitMap = GetPrintAllArea(APrintArea);
                    if (ABitMap != null)
                    {
                        e.Graphics.FillRectangle(Brushes.White, new Rectangle(APrintArea.Left, APrintArea.Top, 
                            ABitMap.Width * m_PrintParams.Scale / 100, ABitMap.Height * m_PrintParams.Scale / 100));
                        if (APrintToPage)
                            e.Graphics.DrawImage(ABitMap, new Rectangle(APrintArea.X, APrintArea.Y, ABitMap.Width * m_PrintParams.Scale / 100, ABitMap.Height * m_PrintParams.Scale / 100), new Rectangle(0, 0, ABitMap.Width, ABitMap.Height), GraphicsUnit.Pixel);
                        m_PrintedAreaHeight = ABitMap.Height;
                        m_PrintedAreaWidth = ABitMap.Width;
                        ABitMap.Dispose();
                        return NextGanttPage(ACurrentPageIndex, GetPrintArea(ARect));
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Handles each physical page. The first call sets up the diagram. With a page range,
        /// earlier pages are laid out without drawing until the index reaches
        /// m_CurrentPrintRangePage. Example: FromPage 3 makes the first call run pages 0 to 3 and
        /// draw only 3; later calls run one page each.
        /// </summary>
        private void printGanttDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            if(m_CurrentPrintPage == 0)
                PrepareDiagram(GetPrintArea(e.MarginBounds));
            if (m_PrintParams.PrintRange)
            {
                do
                {
                    e.HasMorePages = PrintGanttPage(m_CurrentPrintPage, e, m_CurrentPrintPage == m_CurrentPrintRangePage);
                    m_CurrentPrintPage++;
                }while(m_CurrentPrintPage <= m_CurrentPrintRangePage && e.HasMorePages);
                m_CurrentPrintRangePage++;
                // Printing also stops once the range counter passes ToPage.
                e.HasMorePages = e.HasMorePages && !(m_CurrentPrintRangePage > m_PrintParams.ToPage);
            }
            else
            {
                e.HasMorePages = PrintGanttPage(m_CurrentPrintPage, e, true);
                m_CurrentPrintPage++;
            }
        }
        /// <summary>
        /// Shows a snapshot of the panel in pbGanttPicture, so the screen stays still while
        /// printing resizes and scrolls the controls. It also records the dates, sizes and scroll
        /// offsets of the active pair. Any previous snapshot is disposed first.
        /// </summary>
        private void SaveCoordBeforePrint()
        {
            Gantt AGanttD = GanttD;
            GanttDataGrid AGanttDG = GanttDG;
            if (GanttDMoney.Visible)
            {
                AGanttD = GanttDMoney;
                AGanttDG = GanttDGMoney;
            }
            Bitmap ABitmap = new Bitmap(panelGantt.Width, panelGantt.Height);
            panelGantt.DrawToBitmap(ABitmap, new Rectangle(0, 0, ABitmap.Width, ABitmap.Height));
            if (pbGanttPicture.BackgroundImage != null) pbGanttPicture.BackgroundImage.Dispose();
            pbGanttPicture.BackgroundImage = ABitmap;
            pbGanttPicture.Visible = true;
            pbGanttPicture.BringToFront();
            m_GanttRestoreParams.DGHeight = AGanttDG.Height;
            m_GanttRestoreParams.DGWidth = AGanttDG.Width;
            m_GanttRestoreParams.DStartDate = AGanttD.StartDate;
            m_GanttRestoreParams.DEndDate = AGanttD.EndDate;
            m_GanttRestoreParams.DHeight = AGanttD.Height;
            m_GanttRestoreParams.DWidth = AGanttD.Width;
            m_GanttRestoreParams.DGScrollX = AGanttDG.ScrollOffsetX;
            m_GanttRestoreParams.DGScrollY = AGanttDG.ScrollOffsetY;
        }
        /// <summary>
        /// Hides the snapshot after putting back the saved date window and scroll offsets of the
        /// active pair.
        /// </summary>
        private void RestoreCoordBeforePrint()
        {
            panelSplitter_LocationChanged(this, new EventArgs());
            Gantt AGanttD = GanttD;
            GanttDataGrid AGanttDG = GanttDG;
            if (GanttDMoney.Visible)
            {
                AGanttD = GanttDMoney;
                AGanttDG = GanttDGMoney;
            }
            // The order of assignment keeps the start before the end at each step. If the current
            // end lies after the saved start, the start is set first; otherwise the end is moved
            // first.
            if (AGanttD.EndDate > m_GanttRestoreParams.DStartDate)
            {
                AGanttD.StartDate = m_GanttRestoreParams.DStartDate;
                AGanttD.EndDate = m_GanttRestoreParams.DEndDate;
            }
            else
            {
                AGanttD.EndDate = m_GanttRestoreParams.DEndDate;
                AGanttD.StartDate = m_GanttRestoreParams.DStartDate;
            }
            AGanttDG.ScrollOffsetX = m_GanttRestoreParams.DGScrollX;
            AGanttDG.ScrollOffsetY = m_GanttRestoreParams.DGScrollY;
            // The diagram's vertical scroll is restored from the grid's saved vertical offset.
            AGanttD.ScrollOffsetY = m_GanttRestoreParams.DGScrollY;
            pbGanttPicture.Visible = false;
            
        }
        /// <summary>
        /// Resets all paging state, takes the snapshot and measures the content height before any
        /// page is printed. When printing is started from an open preview after the first print,
        /// the print dialog is shown; Cancel aborts the job through e.Cancel.
        /// </summary>
        private void printGanttDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            m_CurrentPrintPage = 0;
            m_PageIndecesSize = 0;
            m_PrintInPreview = false;
            m_XNextDGPage = 0;
            m_YNextDGPage = 0;
            m_PrintedAreaHeight = 0;
            m_PrintedAreaWidth = 0;
            SaveCoordBeforePrint();
            if (GanttDMoney.Visible)
            {
                m_TotalHeight = GanttDMoney.TotalHeight();
            }
            else
            {
                m_TotalHeight = GanttD.TotalHeight();
            }
            if (!m_FirstPrint && m_PreviewOpened)
            {
                m_PrintInPreview = true;
                GanttPrintDialog.Document = printGanttDocument;
                if (GanttPrintDialog.ShowDialog(this) == DialogResult.OK)
                {
                    printGanttDocument.PrinterSettings = GanttPrintDialog.PrinterSettings;
                }
                else
                {
                    e.Cancel = true;
                    m_FirstPrint = false;
                    return;
                }
            }
            // Page-range settings are copied from the printer settings; with SomePages, the range
            // counter starts at FromPage.
            m_PrintParams.PrintRange = (printGanttDocument.PrinterSettings.PrintRange == PrintRange.SomePages);
            m_PrintParams.FromPage = printGanttDocument.PrinterSettings.FromPage;
            m_PrintParams.ToPage = printGanttDocument.PrinterSettings.ToPage;
            if (m_PrintParams.PrintRange)    m_CurrentPrintRangePage = m_PrintParams.FromPage;
            else   m_CurrentPrintRangePage = 0;
            m_FirstPrint = false;
        }
        /// <summary>
        /// Restores the screen layout. When printing was started from the preview, it tells the
        /// host whether the job was cancelled.
        /// </summary>
        private void printGanttDocument_EndPrint(object sender, PrintEventArgs e)
        {
            RestoreCoordBeforePrint();
            if (m_PrintInPreview)
            {
                if (m_InterfaceEvents != null) m_InterfaceEvents.OnPrintInPreview(e.Cancel);
            }
        }
        /// <summary>
        /// Applies accepted page settings to both the preview document and the print document.
        /// </summary>
        public void ShowSetupPageSettings()
        {
            if (pageGanttSetupDialog.ShowDialog() == DialogResult.OK)
            {
                GanttPrintPreviewDialog.Document.DefaultPageSettings = pageGanttSetupDialog.PageSettings;
                GanttPrintDialog.Document.DefaultPageSettings = pageGanttSetupDialog.PageSettings;
            }
        }
        #endregion
        /// <summary>
        /// Returns the visible diagram's start and end dates as OLE Automation date numbers.
        /// </summary>
        public void GetGanttDateRange(out double AStartDate, out double AEndDate)
        {
            if(GanttDMoney.Visible)
            {
                AStartDate = GanttDMoney.StartDate.ToOADate();
                AEndDate = GanttDMoney.EndDate.ToOADate();
            }
            else
            {
                AStartDate = GanttD.StartDate.ToOADate();
                AEndDate = GanttD.EndDate.ToOADate();
            }
        }
        /// <summary>
        /// Passes the mouse-down position to the host interface when one is attached.
        /// </summary>
        private void GanttD_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_InterfaceEvents != null) m_InterfaceEvents.OnDiagramMouseDown(e.X, e.Y);
        }
        private void GanttD_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        private void GanttD_Click(object sender, System.EventArgs e)
        {
            
        }

        private void GanttD_DoubleClick(object sender, System.EventArgs e)
        {
            
        }

        private void GanttDMoney_DoubleClick(object sender, System.EventArgs e)
        {
            
        }

        private void GanttDG_Click(object sender, System.EventArgs e)
        {

        }

    }
}
