/*
 * Marker attribute; methods that carry it get console monitoring advice.
 */
using System;

namespace PelraRo.Framework.Aop.Attributes
{
	[AttributeUsage(AttributeTargets.All)]
	public class MonitorAttribute: System.Attribute
	{
		public MonitorAttribute()
		{
		}
	}
}
