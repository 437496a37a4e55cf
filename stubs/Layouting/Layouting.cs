// Stand-in for outside code that this project cannot have (the layouter), written from its
// callers: a plain flow layouter, not a typesetter. Paragraph items go left to right within the
// page margins, text is cut at spaces when a line is full, paragraphs stack down and continue on
// a new page, table rows divide the width between their cells.
using System;
using System.Collections;
using System.Drawing;
using Syncfusion.DLS;

namespace Syncfusion.Layouting
{
    /// <summary>
    /// The drawing surface the layouter measures with and the widgets draw on.
    /// </summary>
    public abstract class CustomGraphics
    {
        public abstract SizeF MeasureString(string text, TextRange range);
        public abstract void DrawString(string text, TextRange range, RectangleF bounds);
        public abstract void DrawPicture(Picture picture, RectangleF bounds);
        public abstract void DrawShape(Shape shape, RectangleF bounds);
        public abstract void DrawLine(PointF start, PointF end);
    }

    public interface IWidget
    {
        void Draw(CustomGraphics cg, LayoutedWidget ltWidget);
    }

    /// <summary>
    /// A widget that takes the size it measures.
    /// </summary>
    public interface ILeafWidget : IWidget
    {
        SizeF Measure(CustomGraphics graphics);
    }

    public enum ChildrenLayoutDirection
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// How an item takes part in the layout.
    /// </summary>
    public class LayoutInfo
    {
        private bool m_isLineBreak;
        private Spacings m_margins = new Spacings();

        public LayoutInfo(ChildrenLayoutDirection direction)
        {
        }

        /// <summary>
        /// Gets or sets whether the item ends its line.
        /// </summary>
        public bool IsLineBreak
        {
            get { return m_isLineBreak; }
            set { m_isLineBreak = value; }
        }

        /// <summary>
        /// Gets the margins that shift the item.
        /// </summary>
        public Spacings Margins
        {
            get { return m_margins; }
        }
    }

    /// <summary>
    /// Layout information of a field: the layouter puts the field's value in place of its text.
    /// </summary>
    public class LayoutFieldInfo : LayoutInfo
    {
        public const int PageNumberField = 1;
        public const int PageCountField = 2;
        private int m_fieldType;

        public LayoutFieldInfo(ChildrenLayoutDirection direction)
            : base(direction)
        {
        }

        public int FieldType
        {
            get { return m_fieldType; }
            set { m_fieldType = value; }
        }
    }

    /// <summary>
    /// A widget placed on a page (top-left origin, points).
    /// </summary>
    public class LayoutedWidget
    {
        private IWidget m_widget;
        private RectangleF m_bounds;
        private string m_text;

        public LayoutedWidget(IWidget widget, PointF location)
        {
            m_widget = widget;
            m_bounds = new RectangleF(location, SizeF.Empty);
        }

        public LayoutedWidget(IWidget widget, RectangleF bounds, string text)
        {
            m_widget = widget;
            m_bounds = bounds;
            m_text = text;
        }

        public IWidget Widget
        {
            get { return m_widget; }
        }

        public RectangleF Bounds
        {
            get { return m_bounds; }
            set { m_bounds = value; }
        }

        /// <summary>
        /// Gets or sets the part of a text range's text that this widget shows.
        /// </summary>
        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }
    }

    /// <summary>
    /// A laid-out page: its section's setup and its widgets in drawing order.
    /// </summary>
    public class Page
    {
        private PageSetup m_setup;
        private ArrayList m_widgets = new ArrayList();

        public Page(PageSetup setup)
        {
            m_setup = setup;
        }

        public PageSetup Setup
        {
            get { return m_setup; }
        }

        public IList Widgets
        {
            get { return m_widgets; }
        }

        public void Draw(CustomGraphics cg)
        {
            foreach (LayoutedWidget widget in m_widgets)
                widget.Widget.Draw(cg, widget);
        }
    }

    /// <summary>
    /// Laid-out pages in order.
    /// </summary>
    public class PageCollection : CollectionBase
    {
        public Page this[int index]
        {
            get { return (Page)List[index]; }
        }

        public void Add(Page page)
        {
            List.Add(page);
        }
    }

    /// <summary>
    /// Lays a document out on pages.
    /// </summary>
    public class DocumentLayouter
    {
        #region Fields
        private PageCollection m_pages = new PageCollection();
        private ArrayList m_pageCountFields = new ArrayList();
        private CustomGraphics m_graphics;
        private Page m_page;
        private RectangleF m_client;
        private float m_y;
        private ArrayList m_line = new ArrayList();
        private float m_x;
        #endregion

        public PageCollection Pages
        {
            get { return m_pages; }
        }

        public void Layout(IDocument document, CustomGraphics graphics)
        {
            m_graphics = graphics;
            for (int s = 0; s < document.Sections.Count; s++)
            {
                ISection section = document.Sections[s];
                NewPage(section.PageSetup);
                for (int p = 0; p < section.Paragraphs.Count; p++)
                    LayoutParagraph((Paragraph)section.Paragraphs[p], m_client.Left, m_client.Right);
            }
            foreach (LayoutedWidget widget in m_pageCountFields)
                widget.Text = m_pages.Count.ToString();
        }

        #region Implementation
        private void NewPage(PageSetup setup)
        {
            m_page = new Page(setup);
            m_pages.Add(m_page);
            SizeF size = setup.ClientPageSize;
            m_client = RectangleF.FromLTRB(setup.Margins.Left, setup.Margins.Top, size.Width - setup.Margins.Right, size.Height - setup.Margins.Bottom);
            m_y = m_client.Top;
        }

        private void LayoutParagraph(Paragraph paragraph, float left, float right)
        {
            m_x = left;
            m_line.Clear();
            for (int i = 0; i < paragraph.ItemsCount; i++)
            {
                ParagraphItem item = (ParagraphItem)paragraph[i];
                LayoutInfo info = item.LayoutInfo;
                if (item is PageBreak)
                {
                    FlushLine(paragraph, left, right);
                    NewPage(m_page.Setup);
                    continue;
                }
                if (item is Table)
                {
                    FlushLine(paragraph, left, right);
                    LayoutTable((Table)item, left, right);
                    continue;
                }
                TextRange range = item as TextRange;
                if (range != null)
                    LayoutText(paragraph, range, info, left, right);
                else if (item is ILeafWidget)
                {
                    SizeF size = ((ILeafWidget)item).Measure(m_graphics);
                    if (m_x + size.Width > right && m_line.Count > 0)
                        FlushLine(paragraph, left, right);
                    AddToLine(item, size, null, info);
                }
                else
                {
                    AddToLine(item, SizeF.Empty, null, info);
                }
                if (info.IsLineBreak)
                    FlushLine(paragraph, left, right, true);
            }
            FlushLine(paragraph, left, right, true);
        }

        private void LayoutText(Paragraph paragraph, TextRange range, LayoutInfo info, float left, float right)
        {
            string text = range.Text;
            LayoutFieldInfo field = info as LayoutFieldInfo;
            if (field != null && field.FieldType == LayoutFieldInfo.PageNumberField)
                text = m_pages.Count.ToString();
            else if (field != null && field.FieldType == LayoutFieldInfo.PageCountField)
                text = "999";
            if (text.Length == 0)
                return;
            int start = 0;
            while (start < text.Length)
            {
                // The longest run of whole words that fits on what is left of the line.
                int end = start;
                int fit = -1;
                while (end < text.Length)
                {
                    int next = text.IndexOf(' ', end);
                    next = next < 0 ? text.Length : next + 1;
                    if (m_x + m_graphics.MeasureString(text.Substring(start, next - start).TrimEnd(' '), range).Width > right)
                        break;
                    fit = next;
                    end = next;
                }
                if (fit < 0)
                {
                    if (m_line.Count > 0)
                    {
                        FlushLine(paragraph, left, right);
                        continue;
                    }
                    // A word wider than the whole line stands alone on it.
                    int next = text.IndexOf(' ', start);
                    fit = next < 0 ? text.Length : next + 1;
                }
                string part = text.Substring(start, fit - start);
                SizeF size = m_graphics.MeasureString(part, range);
                LayoutedWidget widget = AddToLine(range, size, part, info);
                if (field != null && field.FieldType == LayoutFieldInfo.PageCountField)
                    m_pageCountFields.Add(widget);
                start = fit;
                if (start < text.Length)
                    FlushLine(paragraph, left, right);
            }
        }

        private LayoutedWidget AddToLine(IWidget widget, SizeF size, string text, LayoutInfo info)
        {
            float x = m_x + info.Margins.Left;
            LayoutedWidget lw = new LayoutedWidget(widget, new RectangleF(x, info.Margins.Top, size.Width, size.Height + info.Margins.Bottom), text);
            m_line.Add(lw);
            m_x = x + size.Width + info.Margins.Right;
            return lw;
        }

        /// <summary>
        /// Places the line's widgets below the last line, on a new page when it does not fit.
        /// </summary>
        private void FlushLine(Paragraph paragraph, float left, float right)
        {
            FlushLine(paragraph, left, right, false);
        }

        /// <summary>
        /// Widens the line's text to the right edge, the extra width shared out over its spaces;
        /// the spaces that end the line take no room.
        /// </summary>
        private void Justify(float right)
        {
            LayoutedWidget end = (LayoutedWidget)m_line[m_line.Count - 1];
            float extra = right - end.Bounds.Right;
            TextRange range = end.Widget as TextRange;
            if (range != null)
                extra += end.Bounds.Width - m_graphics.MeasureString(end.Text.TrimEnd(' '), range).Width;
            int spaces = 0;
            foreach (LayoutedWidget lw in m_line)
                spaces += CountSpaces(lw.Text);
            if (spaces == 0 || extra <= 0)
                return;
            float offset = 0;
            foreach (LayoutedWidget lw in m_line)
            {
                RectangleF b = lw.Bounds;
                float grow = extra * CountSpaces(lw.Text) / spaces;
                lw.Bounds = new RectangleF(b.X + offset, b.Y, b.Width + grow, b.Height);
                offset += grow;
            }
        }

        private static int CountSpaces(string text)
        {
            int count = 0;
            if (text != null)
            {
                foreach (char c in text.TrimEnd(' '))
                {
                    if (c == ' ')
                        count++;
                }
            }
            return count;
        }

        private void FlushLine(Paragraph paragraph, float left, float right, bool last)
        {
            if (m_line.Count == 0)
            {
                m_x = left;
                return;
            }
            float height = 0;
            foreach (LayoutedWidget lw in m_line)
                height = Math.Max(height, lw.Bounds.Bottom);
            if (m_y + height > m_client.Bottom && m_y > m_client.Top)
                NewPage(m_page.Setup);
            if (paragraph.ParagraphFormat.HorizontalAlignment == HorizontalAlignment.Justify && !last)
                Justify(right);
            foreach (LayoutedWidget lw in m_line)
            {
                RectangleF b = lw.Bounds;
                // Items stand on the line's bottom, a bottom margin raising one; an item of no size
                // (a bookmark) marks the line's top.
                float top = b.Height == 0 ? m_y : m_y + height - b.Height;
                lw.Bounds = new RectangleF(b.X, top, b.Width, b.Height);
                m_page.Widgets.Add(lw);
            }
            m_y += height;
            m_line.Clear();
            m_x = left;
        }

        /// <summary>
        /// Lays each row out as cells side by side; a row that does not fit moves to a new page.
        /// </summary>
        private void LayoutTable(Table table, float left, float right)
        {
            for (int r = 0; r < table.Rows.Count; r++)
            {
                TableRow row = table.Rows[r];
                int count = row.Cells.Count;
                if (count == 0)
                    continue;
                float width = (right - left) / count;
                for (int attempt = 0; attempt < 2; attempt++)
                {
                    Page page = m_page;
                    float top = m_y;
                    int first = m_page.Widgets.Count;
                    float bottom = top;
                    for (int c = 0; c < count; c++)
                    {
                        m_y = top;
                        TableCell cell = row.Cells[c];
                        for (int p = 0; p < cell.Paragraphs.Count; p++)
                            LayoutParagraph((Paragraph)cell.Paragraphs[p], left + c * width + 2, left + (c + 1) * width - 2);
                        bottom = Math.Max(bottom, m_y);
                    }
                    bool overflow = m_page != page || bottom > m_client.Bottom;
                    if (overflow && attempt == 0 && top > m_client.Top)
                    {
                        // Undo the row and lay it out again at the top of a new page.
                        while (page.Widgets.Count > first)
                            page.Widgets.RemoveAt(page.Widgets.Count - 1);
                        while (m_pages[m_pages.Count - 1] != page)
                            m_pages.RemoveAt(m_pages.Count - 1);
                        m_page = page;
                        NewPage(page.Setup);
                        continue;
                    }
                    if (m_page != page)
                        top = m_client.Top;
                    for (int c = 0; c < count; c++)
                        m_page.Widgets.Add(new LayoutedWidget(row.Cells[c], RectangleF.FromLTRB(left + c * width, top, left + (c + 1) * width, bottom), null));
                    m_y = bottom;
                    break;
                }
            }
        }
        #endregion
    }
}
