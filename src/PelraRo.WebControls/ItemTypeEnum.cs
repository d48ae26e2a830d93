/*
 * Labels each menu entry's kind, which Parser switches on to rebuild it.
 */
using System;

namespace PelraRo.WebControls
{
	[Serializable]
	public enum ItemTypeEnum	
	{
		Button = 0,
		Separator = 1
	}
}
