// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    public enum MenuEntityType
    {
        Operation,
        SubMenu,
        Separator,
        Container,
        Item,
        Menu,
        Command,
        Heading,
        MenuItem = Item
    }
}
