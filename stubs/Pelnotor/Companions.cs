// Stand-in for the drawing program (Pelnotor), which is not on this machine: the object names that
// Pelnotor.UIAddonsAndHyperlinks.cs uses beside its IV... interfaces (the program's name for each
// object over the interface that holds its members), and the menu, status bar and toolbar objects
// that its enumerators hand out. Nothing calls them beyond what that file declares.
namespace Pelnotor
{
    public interface AccelItem : IVAccelItem
    {
    }

    public interface AccelTable : IVAccelTable
    {
    }

    public interface Addon : IVAddon
    {
    }

    public interface IVHyperlink
    {
    }

    public interface Hyperlink : IVHyperlink
    {
    }

    public interface IVHyperlinks
    {
    }

    public interface Hyperlinks : IVHyperlinks
    {
    }

    public interface Menu
    {
    }

    public interface MenuItem
    {
    }

    public interface MenuSet
    {
    }

    public interface StatusBar
    {
    }

    public interface StatusBarItem
    {
    }

    public interface Toolbar
    {
    }

    public interface ToolbarItem
    {
    }

    public interface ToolbarSet
    {
    }
}
