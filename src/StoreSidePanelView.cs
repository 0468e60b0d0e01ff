/*
 * A BaseView with no members of its own; showing and hiding are inherited.
 */
namespace tag.product_name
{
    public class StoreSidePanelView : BaseView
    {

    }
}
