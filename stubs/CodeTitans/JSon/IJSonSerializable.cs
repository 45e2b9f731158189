// Replacement for the outside library CodeTitans (CodeTitans.JSon), which no registry serves.
// Written from this project's callers; only the members they use.
namespace CodeTitans.JSon
{
    /// <summary>
    /// A type that fills itself from a parsed JSON node.
    /// </summary>
    public interface IJSonReadable
    {
        void Read(IJSonObject input);
    }

    /// <summary>
    /// A type that writes its members into the object a writer has open.
    /// </summary>
    public interface IJSonWritable
    {
        void Write(IJSonWriter output);
    }

    public interface IJSonSerializable : IJSonReadable, IJSonWritable
    {
    }
}
