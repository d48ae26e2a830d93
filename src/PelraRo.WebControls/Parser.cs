/*
 * Wraps a markup item in a fresh instance of the same kind, with the original stored in Item.
 */
namespace PelraRo.WebControls
{
	sealed class Parser
	{
		public static MenuItem ParseItem(MenuItem item)
		{
			MenuItem retVal = null;

			// Any other MenuType returns null.
			switch (item.MenuType)
			{
				case ItemTypeEnum.Button :
					retVal = new MenuButton();
					retVal.Item = item as MenuButton;
					break;

				case ItemTypeEnum.Separator:
					retVal = new MenuSeparator();
					retVal.Item = item as MenuSeparator;
					break;
			}
			return retVal;
		}
	}
}
