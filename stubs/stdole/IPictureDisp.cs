// Stand-in for the OLE picture type (stdole.IPictureDisp) that the drawing program (Pelnotor) hands out
// as a page's picture. Only the handle is read. It is an IntPtr, because a metafile handle under Mono
// does not fit in 32 bits.
namespace stdole
{
    using System;

    public interface IPictureDisp
    {
        IntPtr Handle { get; }
    }
}
