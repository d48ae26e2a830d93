/*
 * Turns each menu item into a new object of the type named by its MenuType and links it back to
 * the original through Item.
 */
using System;

namespace PelraRo.MenuBar
{
    [Serializable]
    public enum ItemTypeEnum : int
    {
        Button,
        Separator
    }

    internal sealed class Parser
    {
        public static MenuItem ParseItem(MenuItem item)
        {
            MenuItem c_item = null;

            // Only Button and Separator are handled, and any other value returns null. If MenuType
            // does not match the real class, "as" leaves Item null and the new object falls back
            // to empty defaults.
            switch (item.MenuType)
            {
                case ItemTypeEnum.Button :
                    c_item = new MenuButton();
                    c_item.Item = item as MenuButton;	// convert to button item
                    break;
                case ItemTypeEnum.Separator :
                    c_item = new MenuSeparator();
                    c_item.Item = item as MenuSeparator;	// convert to separator item
                    break;
            }

            return c_item;
        }
    }
}
