/*
 * One currency balance with its item row and icon; IsConsume is a separate bool check, since
 * Supply and Consume return nothing.
 */
using UnityEngine;

namespace Common {
	public interface CurrencyInfo {
		CurrencyType type {get;}
		int value {get;}
		int itemID {get;}
		OtherItemTableData itemTableData {get;}
        Texture iconTexture {get;}

		void Supply(int value);
		bool IsConsume(int value);
		void Consume(int value);
	}
}
