// Stand-in for outside code that this project cannot have (the document model), written from
// its callers: tables, rows, cells and columns.
using System;
using System.Collections;
using System.Drawing;
using Syncfusion.DLS.Collections;
using Syncfusion.DLS.XML;
using Syncfusion.Layouting;

namespace Syncfusion.DLS
{
    public interface ITable : IParagraphItem
    {
        RowCollection Rows { get; }
        TableColumnCollection Columns { get; }
    }

    /// <summary>
    /// A table of rows of cells; the cells hold paragraphs.
    /// </summary>
    public class Table : ParagraphItem, ITable
    {
        private RowCollection m_rows;
        private TableColumnCollection m_columns;

        public Table(IDocument doc)
            : base(doc)
        {
            m_rows = ((Document)doc).CreateTableRowCollectionImpl(this);
            m_columns = ((Document)doc).CreateTableColumnCollectionImpl(this);
        }

        protected Table(ITable table, IParagraph paragraph)
            : this(paragraph.Document)
        {
            SetOwnerParagraph(paragraph as Paragraph, ((Table)table).StartIndex);
            for (int i = 0; i < table.Columns.Count; i++)
                AddColumn();
            for (int i = 0; i < table.Rows.Count; i++)
                m_rows.Add(table.Rows[i].CloneImpl(this));
        }

        public RowCollection Rows
        {
            get { return m_rows; }
        }

        public TableColumnCollection Columns
        {
            get { return m_columns; }
        }

        public TableRow LastRow
        {
            get { return m_rows.Count == 0 ? null : m_rows[m_rows.Count - 1]; }
        }

        public TableCell LastCell
        {
            get
            {
                TableRow row = LastRow;
                return row == null || row.Cells.Count == 0 ? null : row.Cells[row.Cells.Count - 1];
            }
        }

        public TableCell this[int row, int column]
        {
            get { return m_rows[row].Cells[column]; }
        }

        public TableColumn AddColumn()
        {
            TableColumn column = ((Document)Document).CreateTableColumnImpl(this);
            m_columns.Add(column);
            return column;
        }

        /// <summary>
        /// Adds a row with one cell a column, copying the last row's cell count when asked.
        /// </summary>
        public TableRow AddRow(bool isCopyFormat)
        {
            TableRow row = ((Document)Document).CreateTableRowImpl(this);
            int cells = m_columns.Count;
            if (isCopyFormat && LastRow != null)
                cells = LastRow.Cells.Count;
            if (cells == 0)
                cells = 1;
            for (int i = 0; i < cells; i++)
                row.AddCell();
            m_rows.Add(row);
            return row;
        }

        public TableRow AddRow()
        {
            return AddRow(true);
        }

        public override IParagraphItem Clone(IParagraph paragraph)
        {
            return new Table(this, paragraph);
        }

        protected internal override void InitXDLSHolder()
        {
            XDLSHolder.AddElement("rows", m_rows);
        }

        protected internal override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            writer.WriteValue("type", "Table");
            writer.WriteValue("Columns", m_columns.Count);
        }

        protected internal override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            int columns = reader.ReadInt("Columns");
            for (int i = 0; i < columns; i++)
                AddColumn();
        }
    }

    /// <summary>
    /// A row of a table.
    /// </summary>
    public class TableRow : XDLSSerializableBase
    {
        private CellCollection m_cells;

        public TableRow(Table owner)
            : base(owner.Document)
        {
            m_cells = ((Document)owner.Document).CreateTableCellCollectionImpl(this);
        }

        protected TableRow(TableRow row, Table owner)
            : this(owner)
        {
            for (int i = 0; i < row.Cells.Count; i++)
                m_cells.Add(row.Cells[i].CloneImpl(this));
        }

        public CellCollection Cells
        {
            get { return m_cells; }
            set { m_cells = value; }
        }

        public TableCell AddCell()
        {
            TableCell cell = ((Document)Document).CreateTableCellImpl(this);
            m_cells.Add(cell);
            return cell;
        }

        protected internal virtual TableRow CloneImpl(Table table)
        {
            return new TableRow(this, table);
        }

        protected internal override void InitXDLSHolder()
        {
            XDLSHolder.AddElement("cells", m_cells);
        }
    }

    /// <summary>
    /// A cell of a row; it holds paragraphs and draws its borders.
    /// </summary>
    public class TableCell : XDLSSerializableBase, IWidget
    {
        private ParagraphCollection m_paragraphs;

        public TableCell(TableRow row)
            : base(row.Document)
        {
            m_paragraphs = (ParagraphCollection)((Document)row.Document).CreateParagraphCollectionImpl();
        }

        protected TableCell(TableCell cell, TableRow row)
            : this(row)
        {
            for (int i = 0; i < cell.Paragraphs.Count; i++)
                m_paragraphs.Add(((Paragraph)cell.Paragraphs[i]).CloneImpl(row.Document));
        }

        public IParagraphCollection Paragraphs
        {
            get { return m_paragraphs; }
        }

        public IParagraph AddParagraph()
        {
            IParagraph paragraph = ((Document)Document).CreateParagraphImpl();
            m_paragraphs.Add(paragraph);
            return paragraph;
        }

        protected internal virtual TableCell CloneImpl(TableRow row)
        {
            return new TableCell(this, row);
        }

        void IWidget.Draw(CustomGraphics cg, LayoutedWidget ltWidget)
        {
            RectangleF r = ltWidget.Bounds;
            cg.DrawLine(new PointF(r.Left, r.Top), new PointF(r.Right, r.Top));
            cg.DrawLine(new PointF(r.Right, r.Top), new PointF(r.Right, r.Bottom));
            cg.DrawLine(new PointF(r.Right, r.Bottom), new PointF(r.Left, r.Bottom));
            cg.DrawLine(new PointF(r.Left, r.Bottom), new PointF(r.Left, r.Top));
        }

        protected internal override void InitXDLSHolder()
        {
            XDLSHolder.AddElement("paragraphs", m_paragraphs);
        }
    }

    /// <summary>
    /// A column of a table.
    /// </summary>
    public class TableColumn : XDLSSerializableBase
    {
        public TableColumn(Table table)
            : base(table.Document)
        {
        }
    }
}

namespace Syncfusion.DLS.Collections
{
    /// <summary>
    /// The document's sections.
    /// </summary>
    public class SectionCollection : XDLSList, ISectionCollection
    {
        private IDocument m_doc;

        public SectionCollection(IDocument doc)
            : base(new ArrayList(), "section")
        {
            m_doc = doc;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public ISection this[int index]
        {
            get { return (ISection)Items[index]; }
        }

        public void Add(ISection section)
        {
            Items.Add(section);
        }

        protected internal override object CreateItem(IXDLSContentReader reader)
        {
            return ((Document)m_doc).CreateSectionImpl();
        }
    }

    /// <summary>
    /// Paragraphs of a section or a cell.
    /// </summary>
    public class ParagraphCollection : XDLSList, IParagraphCollection
    {
        private IDocument m_doc;

        public ParagraphCollection(IDocument doc)
            : base(new ArrayList(), "paragraph")
        {
            m_doc = doc;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public IParagraph this[int index]
        {
            get { return (IParagraph)Items[index]; }
        }

        public void Add(IParagraph paragraph)
        {
            Items.Add(paragraph);
        }

        protected internal override object CreateItem(IXDLSContentReader reader)
        {
            return ((Document)m_doc).CreateParagraphImpl();
        }
    }

    /// <summary>
    /// Rows of a table.
    /// </summary>
    public class RowCollection : XDLSList
    {
        private Table m_table;

        public RowCollection(Table table)
            : base(new ArrayList(), "row")
        {
            m_table = table;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public TableRow this[int index]
        {
            get { return (TableRow)Items[index]; }
        }

        public void Add(TableRow row)
        {
            Items.Add(row);
        }

        protected internal override object CreateItem(IXDLSContentReader reader)
        {
            return ((Document)m_table.Document).CreateTableRowImpl(m_table);
        }
    }

    /// <summary>
    /// Cells of a row.
    /// </summary>
    public class CellCollection : XDLSList
    {
        private TableRow m_row;

        public CellCollection(TableRow row)
            : base(new ArrayList(), "cell")
        {
            m_row = row;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public TableCell this[int index]
        {
            get { return (TableCell)Items[index]; }
        }

        public void Add(TableCell cell)
        {
            Items.Add(cell);
        }

        protected internal override object CreateItem(IXDLSContentReader reader)
        {
            return ((Document)m_row.Document).CreateTableCellImpl(m_row);
        }
    }

    /// <summary>
    /// Columns of a table.
    /// </summary>
    public class TableColumnCollection
    {
        private ArrayList m_columns = new ArrayList();

        public TableColumnCollection(Table table)
        {
        }

        public int Count
        {
            get { return m_columns.Count; }
        }

        public void Add(TableColumn column)
        {
            m_columns.Add(column);
        }
    }
}

namespace Syncfusion.DLS
{
    using Syncfusion.DLS.Collections;

    public interface ISectionCollection
    {
        int Count { get; }
        ISection this[int index] { get; }
    }

    public interface IParagraphCollection
    {
        int Count { get; }
        IParagraph this[int index] { get; }
    }
}
