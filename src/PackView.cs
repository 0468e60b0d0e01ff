/*
 * A BaseView with no members of its own; it only inherits showing and hiding.
 */
namespace tag.product_name
{
    public class PackView : BaseView
    {

    }
}
