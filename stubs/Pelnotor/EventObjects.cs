// Stand-in for the drawing program (Pelnotor), which is not on this machine: the objects that are
// named only in its event signatures. Nothing reads them, so they have no members.
namespace Pelnotor
{
    public interface Window
    {
    }

    public interface Selection
    {
    }

    public interface Style
    {
    }

    public interface Cell
    {
    }

    public interface Connects
    {
    }

    public interface MSGWrap
    {
    }
}
