/*
 * Tracks one currency's pending price during a consume run, along with an optional exchange
 * currency. It wraps the account's CurrencyInfo for checking, charging and refunding. Consume
 * records the amount it charged so BackUp can refund it, and ResetInfo clears both values between
 * runs.
 */
using UnityEngine;
using Common;

namespace OutGame
{
	public class CurrencyConsumeInfo
	{
		public CurrencyType currencyType
		{
			set { currency_type_ = value; }
			get { return currency_type_; }
		}

		public int price
		{
			set { price_ = value; }
			get { return price_; }
		}

		public bool isConsumeable
		{
			get { return currencyInfo.IsConsume(price_); }
		}

		public int needValue
		{
			// Gives the gap between balance and price: a balance of 100 and a price of 150 give
			// 50. DoConsume uses it as the shortfall when the balance is short.
			get { return Mathf.Abs(currencyInfo.value - price_); }
		}

		public CurrencyInfo currencyInfo
		{
			get
			{
				// Looked up on first use and then cached. It stays null while the type is Unknown.
				if(CurrencyType.Unknown != currency_type_ && null == currency_info_)
				{
					currency_info_ = AccountInfo<CurrencyInfoManager>.instance.GetCurrencyInfoOfType(currency_type_);
				}

				return currency_info_;
			}
		}

		public CurrencyType	exchangeType
		{
			set { exchange_type_ = value; }
			get { return exchange_type_; }
		}

		public bool			isExchangeable
		{
			get { return CurrencyType.Unknown != exchange_type_; }
		}

		private int			price_;
		private int 		backup_value_;
		private CurrencyInfo		currency_info_;

		private CurrencyType	currency_type_ = CurrencyType.Unknown;
		private CurrencyType	exchange_type_ = CurrencyType.Unknown;

		public void Init()
		{
		}

		public void UnInit()
		{
			currency_type_ = CurrencyType.Unknown;
			price_ = 0;
			currency_info_ = null;
			exchange_type_ = CurrencyType.Unknown;
		}

		public void Consume()
		{
			// The charged amount is kept so that BackUp can return it if a later currency fails.
			backup_value_ = price_;
			price_ = 0;
			// A zero price charges nothing, and backup_value_ stays 0, so BackUp refunds nothing
			// either.
			if(0 < backup_value_)
			{
				currencyInfo.Consume(backup_value_);
			}
		}

		public void BackUp()
		{
			if(0 < backup_value_)
			{
				currencyInfo.Supply(backup_value_);
			}
		}

		public void ResetInfo()
		{
			price_ = 0;
			backup_value_ = 0;
		}
	}

}
