// Stand-in for outside code that this project cannot have (the XDLS serialisation of the document
// model), written from its callers: serialisable parts, their holder of child elements and
// references, and the XML reader and writer that walk them.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using Syncfusion.DLS.XML;

namespace Syncfusion.DLS
{
    /// <summary>
    /// Base of every part that is written to and read from XDLS.
    /// </summary>
    public abstract class XDLSSerializableBase
    {
        private IDocument m_doc;
        private XDLSHolder m_holder;

        protected XDLSSerializableBase(IDocument doc)
        {
            m_doc = doc;
        }

        /// <summary>
        /// Gets the document this part belongs to; a document is its own.
        /// </summary>
        public IDocument Document
        {
            get { return m_doc != null ? m_doc : this as IDocument; }
        }

        /// <summary>
        /// Gets the holder of child elements and references, filled on first use and anew for
        /// each write, so that it holds the part's children as they are then.
        /// </summary>
        protected internal XDLSHolder XDLSHolder
        {
            get
            {
                if (m_holder == null)
                {
                    m_holder = new XDLSHolder();
                    InitXDLSHolder();
                }
                return m_holder;
            }
        }

        internal void ResetHolder()
        {
            m_holder = null;
        }

        /// <summary>
        /// Readies a memberwise copy for the document it is cloned into.
        /// </summary>
        internal void SetDocument(IDocument doc)
        {
            m_doc = doc;
        }

        /// <summary>
        /// Gets whether the part is written; a part that only waits to be read is not.
        /// </summary>
        protected internal virtual bool IsWritable
        {
            get { return true; }
        }

        protected internal virtual void InitXDLSHolder()
        {
        }

        protected internal virtual void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
        }

        protected internal virtual void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
        }

        protected internal virtual void WriteXmlContent(IXDLSContentWriter writer)
        {
        }

        protected internal virtual bool ReadXmlContent(IXDLSContentReader reader)
        {
            return false;
        }

        protected internal virtual void RestoreReference(string name, int index)
        {
        }
    }
}

namespace Syncfusion.DLS.XML
{
    public interface IXDLSAttributeWriter
    {
        void WriteValue(string name, string value);
        void WriteValue(string name, bool value);
        void WriteValue(string name, int value);
        void WriteValue(string name, float value);
        void WriteValue(string name, Enum value);
        void WriteValue(string name, Color value);
    }

    public interface IXDLSAttributeReader
    {
        bool HasAttribute(string name);
        string ReadString(string name);
        bool ReadBoolean(string name);
        int ReadInt(string name);
        float ReadFloat(string name);
        Enum ReadEnum(string name, Type enumType);
        Color ReadColor(string name);
    }

    public interface IXDLSContentWriter
    {
        XmlWriter InnerWriter { get; }
        void WriteChildBinaryElement(string name, byte[] value);
        void WriteChildElement(string name, XDLSSerializableBase value);
    }

    public interface IXDLSContentReader
    {
        XmlReader InnerReader { get; }
        string TagName { get; }
        byte[] ReadChildBinaryElement();
        void ReadChildElement(XDLSSerializableBase value);
    }

    /// <summary>
    /// Thrown when XDLS data can't be read back.
    /// </summary>
    public class XDLSException : Exception
    {
        public XDLSException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Child elements and references of a part, in the order they were registered.
    /// </summary>
    public class XDLSHolder
    {
        private ArrayList m_names = new ArrayList();
        private Hashtable m_elements = new Hashtable();
        private Hashtable m_refs = new Hashtable();

        public void AddElement(string name, object value)
        {
            if (!m_names.Contains(name))
                m_names.Add(name);
            m_elements[name] = value;
        }

        public void AddRefElement(string name, object value)
        {
            if (!m_names.Contains(name))
                m_names.Add(name);
            m_refs[name] = value;
        }

        internal IList Names
        {
            get { return m_names; }
        }

        internal bool IsReference(string name)
        {
            return m_refs.ContainsKey(name);
        }

        internal bool Contains(string name)
        {
            return m_names.Contains(name);
        }

        internal object this[string name]
        {
            get { return m_refs.ContainsKey(name) ? m_refs[name] : m_elements[name]; }
        }
    }

    /// <summary>
    /// A list written as one element per item; reading creates each item through CreateItem.
    /// </summary>
    public class XDLSList : XDLSSerializableBase
    {
        private IList m_items;
        private string m_itemName;

        public XDLSList(IList items, string itemName)
            : base(null)
        {
            m_items = items;
            m_itemName = itemName;
        }

        protected internal IList Items
        {
            get { return m_items; }
        }

        internal string ItemName
        {
            get { return m_itemName; }
        }

        /// <summary>
        /// Creates the item that the reader's current element describes.
        /// </summary>
        protected internal virtual object CreateItem(IXDLSContentReader reader)
        {
            throw new XDLSException("Can't create an item of " + m_itemName + ".");
        }
    }

    /// <summary>
    /// Writes parts to XML.
    /// </summary>
    public class XDLSWriter : IXDLSAttributeWriter, IXDLSContentWriter
    {
        private XmlWriter m_writer;
        private Hashtable m_indexes = new Hashtable();

        public XDLSWriter(XmlWriter writer)
        {
            m_writer = writer;
        }

        public XmlWriter InnerWriter
        {
            get { return m_writer; }
        }

        /// <summary>
        /// Writes the part's attributes and children into the element that is open.
        /// </summary>
        public void WriteContent(XDLSSerializableBase value)
        {
            value.WriteXmlAttributes(this);
            XDLSList list = value as XDLSList;
            if (list != null)
            {
                for (int i = 0; i < list.Items.Count; i++)
                {
                    m_indexes[list.Items[i]] = i;
                    WriteChildElement(list.ItemName, (XDLSSerializableBase)list.Items[i]);
                }
                return;
            }
            value.ResetHolder();
            XDLSHolder holder = value.XDLSHolder;
            foreach (string name in holder.Names)
            {
                XDLSSerializableBase child = holder[name] as XDLSSerializableBase;
                if (child == null)
                    continue;
                if (holder.IsReference(name))
                {
                    if (!m_indexes.ContainsKey(child))
                        throw new XDLSException("A reference is written before its target.");
                    m_writer.WriteStartElement(name);
                    m_writer.WriteAttributeString("ref-index", ((int)m_indexes[child]).ToString(CultureInfo.InvariantCulture));
                    m_writer.WriteEndElement();
                }
                else if (child.IsWritable)
                {
                    WriteChildElement(name, child);
                }
            }
            value.WriteXmlContent(this);
        }

        public void WriteChildElement(string name, XDLSSerializableBase value)
        {
            m_writer.WriteStartElement(name);
            WriteContent(value);
            m_writer.WriteEndElement();
        }

        public void WriteChildBinaryElement(string name, byte[] value)
        {
            m_writer.WriteStartElement(name);
            if (value != null)
                m_writer.WriteBase64(value, 0, value.Length);
            m_writer.WriteEndElement();
        }

        public void WriteValue(string name, string value)
        {
            if (value != null)
                m_writer.WriteAttributeString(name, value);
        }

        public void WriteValue(string name, bool value)
        {
            m_writer.WriteAttributeString(name, XmlConvert.ToString(value));
        }

        public void WriteValue(string name, int value)
        {
            m_writer.WriteAttributeString(name, XmlConvert.ToString(value));
        }

        public void WriteValue(string name, float value)
        {
            m_writer.WriteAttributeString(name, XmlConvert.ToString(value));
        }

        public void WriteValue(string name, Enum value)
        {
            m_writer.WriteAttributeString(name, value.ToString());
        }

        public void WriteValue(string name, Color value)
        {
            m_writer.WriteAttributeString(name, value.ToArgb().ToString("X8", CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Reads parts back from XML.
    /// </summary>
    public class XDLSReader : IXDLSAttributeReader, IXDLSContentReader
    {
        private XmlReader m_reader;

        public XDLSReader(XmlReader reader)
        {
            m_reader = reader;
        }

        public XmlReader InnerReader
        {
            get { return m_reader; }
        }

        public string TagName
        {
            get { return m_reader.LocalName; }
        }

        /// <summary>
        /// Reads the document from the element the reader stands on.
        /// </summary>
        public void ReadDocument(Document doc)
        {
            m_reader.MoveToContent();
            ReadChildElement(doc);
        }

        /// <summary>
        /// Reads the part from the element the reader stands on, and moves past it.
        /// </summary>
        public void ReadChildElement(XDLSSerializableBase value)
        {
            value.ReadXmlAttributes(this);
            if (m_reader.IsEmptyElement)
            {
                m_reader.Read();
                return;
            }
            m_reader.Read();
            XDLSList list = value as XDLSList;
            while (m_reader.NodeType != XmlNodeType.EndElement)
            {
                if (m_reader.NodeType != XmlNodeType.Element)
                {
                    m_reader.Read();
                    continue;
                }
                if (list != null)
                {
                    object item = list.CreateItem(this);
                    list.Items.Add(item);
                    ReadChildElement((XDLSSerializableBase)item);
                    continue;
                }
                ReadChild(value);
            }
            m_reader.Read();
        }

        private void ReadChild(XDLSSerializableBase value)
        {
            XDLSHolder holder = value.XDLSHolder;
            string name = m_reader.LocalName;
            int depth = m_reader.Depth;
            if (holder.Contains(name) && holder.IsReference(name))
            {
                value.RestoreReference(name, XmlConvert.ToInt32(m_reader.GetAttribute("ref-index")));
                m_reader.Skip();
                return;
            }
            XDLSSerializableBase child = holder.Contains(name) ? holder[name] as XDLSSerializableBase : null;
            if (child != null)
            {
                ReadChildElement(child);
                return;
            }
            value.ReadXmlContent(this);
            if (m_reader.NodeType == XmlNodeType.Element && m_reader.Depth == depth && m_reader.LocalName == name)
                m_reader.Skip();
            else if (m_reader.NodeType == XmlNodeType.EndElement && m_reader.Depth == depth)
                m_reader.Read();
        }

        public byte[] ReadChildBinaryElement()
        {
            string text = m_reader.ReadElementString();
            return Convert.FromBase64String(text);
        }

        public bool HasAttribute(string name)
        {
            return m_reader.GetAttribute(name) != null;
        }

        public string ReadString(string name)
        {
            return m_reader.GetAttribute(name);
        }

        public bool ReadBoolean(string name)
        {
            return XmlConvert.ToBoolean(m_reader.GetAttribute(name));
        }

        public int ReadInt(string name)
        {
            return XmlConvert.ToInt32(m_reader.GetAttribute(name));
        }

        public float ReadFloat(string name)
        {
            return XmlConvert.ToSingle(m_reader.GetAttribute(name));
        }

        public Enum ReadEnum(string name, Type enumType)
        {
            return (Enum)Enum.Parse(enumType, m_reader.GetAttribute(name));
        }

        public Color ReadColor(string name)
        {
            return Color.FromArgb(int.Parse(m_reader.GetAttribute(name), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Builds the schema of the document element.
    /// </summary>
    public class XsdGenerator
    {
        public static XmlSchema GetDLSLocalSchema()
        {
            XmlSchema schema = new XmlSchema();
            XmlSchemaElement element = new XmlSchemaElement();
            element.Name = "document";
            element.SchemaTypeName = new XmlQualifiedName("anyType", XmlSchema.Namespace);
            schema.Items.Add(element);
            return schema;
        }
    }
}
