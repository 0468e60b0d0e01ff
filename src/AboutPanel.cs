/*
 * Declares a panel view that adds no members to what BaseView provides.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    public class AboutPanel : BaseView
    {

    }
}
