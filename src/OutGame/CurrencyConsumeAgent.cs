/*
 * Collects prices per currency from callers, then runs a coroutine that charges each currency in
 * turn. When a balance is short, a message box asks the player to exchange into another currency
 * or to go to the shop. Callers subscribe to onSuccess and onFail, add prices, then call Consume.
 * Init must run before that, because the per-currency entries only exist after it. Either outcome
 * resets every entry and clears both events, so subscribed handlers fire for one Consume only.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Utility;
using Common;
using Common.UI;
using OutGame.UI;

namespace OutGame
{
	public class CurrencyConsumeAgent : MonoObject
	{
		public static CurrencyConsumeAgent instance;

		public delegate void OnSuccess();

		public delegate void OnFail(CurrencyType currency_type, ConsumeFailType fail_type);

		public event OnSuccess	onSuccess;

		public event OnFail		onFail;

		/// <summary>
		/// Holds one entry per CurrencyType value from 0 up to Max-1, in enum order, and DoConsume
		/// charges them in that order.
		/// </summary>
		private List<CurrencyConsumeInfo>	info_list_ = new List<CurrencyConsumeInfo>();

		private bool						is_inited_ = false;

		public bool	isInited { get { return is_inited_; } }
		

		// Use this for initialization
		public void Init()
		{
			// 각 CurrencyInfo 를 초기화
			for(int i = 0; i < (int)CurrencyType.Max; i++)
			{
				CurrencyConsumeInfo info = new CurrencyConsumeInfo();
				info.currencyType = (CurrencyType)i;
				// Only RedCash gets an exchange target. Every other entry keeps Unknown, so
				// isExchangeable is false and a shortfall in that currency goes straight to the
				// shop prompt.
				info.exchangeType = (CurrencyType.RedCash == info.currencyType ? CurrencyType.BlueCash : CurrencyType.Unknown); // 현재 레드캐쉬로만 바꿀 수 있으니 이렇게 했음. 나중에 다른 재화도 교환이 가능해질 경우, 변경해야함.
				info.Init();
				info_list_.Add(info);
			}
			
			is_inited_ = true;
		}

		public void UnInit()
		{
			foreach(CurrencyConsumeInfo info in info_list_)
			{
				info.UnInit();
			}
			// After the list is cleared, GetCurrencyConsumeInfo returns null until Init runs
			// again.
			info_list_.Clear();

			is_inited_ = false;
		}

		public void AddPriceData(CurrencyType currency_type, int price)
		{
			CurrencyConsumeInfo info = GetCurrencyConsumeInfo(currency_type);
			// Prices add up. Adding RedCash 100 and then RedCash 50 leaves that entry at 150 until
			// a success or failure resets it.
			info.price += price;
		}

		public void AddPriceData(Tuple<CurrencyType, int> price_data)
		{
			AddPriceData(price_data.Item1, price_data.Item2);
		}

		public void AddPriceDataList(List<Tuple<CurrencyType, int>> list)
		{
			foreach(Tuple<CurrencyType, int> price_data in list)
			{
				AddPriceData(price_data);
			}
		}

		public void Consume()
		{
			// Cancels any earlier run that is still waiting on a message box, so only one consume
			// flow is active. Prices already added stay in the entries.
			StopAllCoroutines();
			StartCoroutine(DoConsume());
		}

		private IEnumerator DoConsume()
		{
			foreach(CurrencyConsumeInfo v in info_list_)
			{
				CurrencyConsumeInfo target = v;
				// The inner loop leaves only through the break after a charge. An exchange prompt
				// continues with the exchange entry, which now carries the shortfall. Any failure
				// ends the whole coroutine through StopAllCoroutines in FailProcess.
				do
				{
					if(target.isConsumeable)
					{
						target.Consume();
						break;
					}
					if(target.isExchangeable)
					{
						CurrencyConsumeInfo exchange_info = GetCurrencyConsumeInfo(target.exchangeType);
						// Waiting on the nested coroutine means this line resumes only after OK
						// clears wait in DoAskExchange.
						yield return StartCoroutine(DoAskExchange(target, exchange_info));
						target = exchange_info;
					}
					else
					{
						yield return StartCoroutine(DoAskMoveToShop(target));
					}
				}
				while(null != target);
			}

			SuccessProcess();
		}

		private IEnumerator DoAskExchange(CurrencyConsumeInfo target_info, CurrencyConsumeInfo exchange_info)
		{
			yield return null;

			bool wait = true;
			
			MessageBoxUI.instance.onOKOnce += () => 
			{
				// Example: the price is 150 RedCash and the balance is 100, so needValue is 50.
				// The RedCash price drops to 100 and is charged in full, and 50 is added to the
				// BlueCash price, which the loop checks next.
				int value = target_info.needValue;
				target_info.price -= value;
				exchange_info.price += value;
				
				target_info.Consume();

				wait = false;
			};
			
			MessageBoxUI.instance.onCancelOnce += () => 
			{
				// FailProcess stops this coroutine, so wait is never cleared on this path.
				FailProcess(target_info.currencyType, ConsumeFailType.Cancel);
			};
			
			MessageBoxUI.instance.contentType = MessageBoxContentType.Price;
			MessageBoxUI.instance.priceType = exchange_info.currencyType.ToPriceType();
			MessageBoxUI.instance.price = string.Format("{0}", target_info.needValue);
			MessageBoxUI.instance.Show(StringTable.Format("KEY_COMMON_4", target_info.currencyInfo.itemTableData.name, target_info.currencyInfo.itemTableData.name, exchange_info.currencyInfo.itemTableData.name), MessageBoxType.Ok_Cancel);
						
			while(wait)
			{
				yield return null;
			}
		}

		private IEnumerator DoAskMoveToShop(CurrencyConsumeInfo info)
		{
			yield return null;
			
			bool wait = true;
								
			// Both buttons end in failure. OK reports MoveToShop so the caller can open the shop.
			// The wait loop below is ended by StopAllCoroutines in FailProcess.
			MessageBoxUI.instance.onOKOnce += () => 
			{
				FailProcess(info.currencyType, ConsumeFailType.MoveToShop);
			};
			
			MessageBoxUI.instance.onCancelOnce += () => 
			{
				FailProcess(info.currencyType, ConsumeFailType.Cancel);
			};
			
			MessageBoxUI.instance.Show(StringTable.Format("KEY_COMMON_3", info.currencyInfo.itemTableData.name, info.currencyInfo.itemTableData.name), MessageBoxType.Ok_Cancel);
						
			while(wait)
			{
				yield return null;
			}
		}

		private CurrencyConsumeInfo GetCurrencyConsumeInfo(CurrencyType currency_type)
		{
			return info_list_.Find((CurrencyConsumeInfo v) => 
			{ 
				return v.currencyType == currency_type; 
			}
			);
		}

		private void SuccessProcess()
		{
			// Entries are reset before onSuccess runs, and both events are cleared after it. Any
			// handler added while onSuccess runs is therefore dropped too.
			StopAllCoroutines();

			foreach(CurrencyConsumeInfo info in info_list_)
			{
				info.ResetInfo();
			}

			if(null != onSuccess)
			{
				onSuccess();
			}

			onSuccess = null;
			onFail = null;
		}

		private void FailProcess(CurrencyType currency_type, ConsumeFailType fail_tye)
		{
			StopAllCoroutines();

			foreach(CurrencyConsumeInfo info in info_list_)
			{
				// Refunds whatever each entry charged earlier in this run, before ResetInfo zeroes
				// the backup. Entries not yet charged have a backup of 0 and refund nothing.
				info.BackUp();
				info.ResetInfo();
			}
		
			if(null != onFail)
			{
				onFail(currency_type, fail_tye);
			}

			onSuccess = null;
			onFail = null;
		}
		

		private void Awake()
		{
			instance = this;
		}
	}

}
