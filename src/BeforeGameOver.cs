/*
 * A panel type with no members beyond BaseView's.
 */
namespace tag.product_name
{
    public class BeforeGameOver : BaseView
    {

    }
}
