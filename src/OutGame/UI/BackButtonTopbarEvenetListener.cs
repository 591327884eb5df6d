/*
 * Adds back and home callbacks to the top bar listener contract.
 */
using UnityEngine;

namespace OutGame.UI
{
	public interface BackButtonTopbarEvenetListener : TopbarEventListener
	{
		void OnBack();
		void OnHome();
	}
}
