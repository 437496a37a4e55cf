// Stand-in for outside code that this project cannot have, written from its callers: the
// namespaces that the project's files import and take nothing from.

namespace Syncfusion.Collections
{
    /// <summary>
    /// Keeps the namespace in the assembly; nothing here is called.
    /// </summary>
    internal class NamespaceMarker
    {
    }
}
namespace Syncfusion.Drawing
{
    /// <summary>
    /// Keeps the namespace in the assembly; nothing here is called.
    /// </summary>
    internal class NamespaceMarker
    {
    }
}
namespace Syncfusion.Security
{
    /// <summary>
    /// Keeps the namespace in the assembly; nothing here is called.
    /// </summary>
    internal class NamespaceMarker
    {
    }
}
namespace Syncfusion.DLS.Rendering
{
    /// <summary>
    /// Keeps the namespace in the assembly; nothing here is called.
    /// </summary>
    internal class NamespaceMarker
    {
    }
}
namespace Syncfusion.DLS.Tables
{
    /// <summary>
    /// Keeps the namespace in the assembly; nothing here is called.
    /// </summary>
    internal class NamespaceMarker
    {
    }
}
namespace Syncfusion.Pdf.Encryption
{
    /// <summary>
    /// Keeps the namespace in the assembly; nothing here is called.
    /// </summary>
    internal class NamespaceMarker
    {
    }
}
namespace Syncfusion.Pdf.Exceptions
{
    /// <summary>
    /// Keeps the namespace in the assembly; nothing here is called.
    /// </summary>
    internal class NamespaceMarker
    {
    }
}
namespace Syncfusion.Pdf.Graphics
{
    /// <summary>
    /// Keeps the namespace in the assembly; nothing here is called.
    /// </summary>
    internal class NamespaceMarker
    {
    }
}
namespace Syncfusion.Pdf.Interactive
{
    /// <summary>
    /// Keeps the namespace in the assembly; nothing here is called.
    /// </summary>
    internal class NamespaceMarker
    {
    }
}
namespace Syncfusion.Pdf.Security
{
    /// <summary>
    /// Keeps the namespace in the assembly; nothing here is called.
    /// </summary>
    internal class NamespaceMarker
    {
    }
}
namespace Syncfusion.Pdf.Implementation.Collections
{
    /// <summary>
    /// Keeps the namespace in the assembly; nothing here is called.
    /// </summary>
    internal class NamespaceMarker
    {
    }
}
namespace Syncfusion.Pdf.Implementation.Objects.Fonts
{
    /// <summary>
    /// Keeps the namespace in the assembly; nothing here is called.
    /// </summary>
    internal class NamespaceMarker
    {
    }
}
namespace Syncfusion.Pdf.Implementation.Objects.Interactive
{
    /// <summary>
    /// Keeps the namespace in the assembly; nothing here is called.
    /// </summary>
    internal class NamespaceMarker
    {
    }
}
namespace Syncfusion.Pdf.Implementation.XmlSerialization
{
    /// <summary>
    /// Keeps the namespace in the assembly; nothing here is called.
    /// </summary>
    internal class NamespaceMarker
    {
    }
}
namespace Syncfusion.Pdf.Implementation.XmpMetadata.EmbeddedSchemas
{
    /// <summary>
    /// Keeps the namespace in the assembly; nothing here is called.
    /// </summary>
    internal class NamespaceMarker
    {
    }
}
