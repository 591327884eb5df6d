/*
 * Defines a single page kind, ServerConnect, with value zero.
 */
using UnityEngine;
using Common.UI;

namespace ServerConnect.UI
{
	public enum PageUIType
	{
		ServerConnect,
	}
}
