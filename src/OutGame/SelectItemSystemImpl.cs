/*
 * Keeps an ordered list of selected ids capped at a maximum and caches totals derived from it.
 * SelectByID, DeselectByID and DeselectAll change the list, raise the matching event and mark the
 * totals stale. The next read of any total property then calls RefreshInfo, which subclasses
 * override to recompute from the selected ids. Init must set a nonzero maximum before anything can
 * be selected, and UnInit returns everything to that unusable state.
 */
using System;
using System.Collections.Generic;
using Common;

namespace OutGame
{
	public abstract class SelectItemSystemImpl : SelectItemSystem
	{
		public delegate bool OnVerifySelected(int id);
		public delegate void OnSelected();
		public delegate void OnDeselected();

		/// <summary>
		/// Zero blocks all selection in SelectByID.
		/// </summary>
		private int max_select_count_;
		private bool is_switching_;
		/// <summary>
		/// Selected ids in selection order; the last entry is the one replaced when switching.
		/// </summary>
		private List<int> id_list_ = new List<int>();
		private int use_material_exp_;
		private CurrencyType material_price_type_ = CurrencyType.Unknown;
		private int material_price_;
		private CurrencyType sale_price_type_= CurrencyType.Unknown;
		private int sale_price_;
		private int sale_count_;
		private float property_prob_;
		private float limitebreak_prob_;
		/// <summary>
		/// Dirty flag set by every selection change; each total getter clears it and recomputes
		/// once.
		/// </summary>
		private bool refreshable_;

		public event OnVerifySelected	onVerifySelected;
		public event OnSelected			onSelected;
		public event OnDeselected		onDeselected;

		/*====================================================================*/
		/* プロパティメソッド
		/*====================================================================*/
		
		/* 選択システムの種類の取得 */
		public abstract SelectItemSystemType systemType { get; }

		/* 選択可能な最大数の取得 */
		public int maxSelectCount { get { return max_select_count_; } }

		/* 選択状態が最大ならtrue */
		public bool isMaxSelected { get { return max_select_count_ <= id_list_.Count; } }

		/* 選択状態が最大時に違うものを選択する場合、終端のものと交換するならtrue */
		public bool isSwitching { get { return is_switching_; } }

		/* 使用素材の取得経験値 */
		public int useMaterialExp
		{
			get
			{
				if (refreshable_)
				{
					refreshable_ = false;
					RefreshInfo();
				}

				return use_material_exp_;
			}

			set { use_material_exp_ = value; }
		}

		/* 素材の種類 */
		public CurrencyType materialPriceType
		{
			get
			{
				if (refreshable_)
				{
					refreshable_ = false;
					RefreshInfo();
				}

				return material_price_type_;
			}

			set
			{
				// First write wins: once a type is set, later writes are ignored until RefreshInfo
				// or UnInit resets it to Unknown.
				if (CurrencyType.Unknown == material_price_type_)
				{
					material_price_type_ = value;
				}
			}
		}

		/* 素材の総額 */
		public int materialPrice
		{
			get
			{
				if (refreshable_)
				{
					refreshable_ = false;
					RefreshInfo();
				}

				return material_price_;
			}
			set { material_price_ = value; }
		}

		/* 売却種類 */
		public CurrencyType salePriceType
		{
			get
			{
				if (refreshable_)
				{
					refreshable_ = false;
					RefreshInfo();
				}

				return sale_price_type_;
			}

			set
			{
				// Same first-write-wins rule as materialPriceType.
				if (CurrencyType.Unknown == sale_price_type_)
				{
					sale_price_type_ = value;
				}
			}
		}
		
		/* 売却総額 */
		public int salePrice
		{
			get
			{
				if (refreshable_)
				{
					refreshable_ = false;
					RefreshInfo();
				}

				return sale_price_;
			}
			set { sale_price_ = value; }
		}

		/* 売却総数 */
		public int saleCount
		{
			get
			{
				if (refreshable_)
				{
					refreshable_ = false;
					RefreshInfo();
				}

				return sale_count_;
			}
			set { sale_count_ = value; }
		}

		/* 変質風使用時の成功確率 */
		public float propertyProb
		{
			get
			{
				if (refreshable_)
				{
					refreshable_ = false;
					RefreshInfo();
				}

				return property_prob_;
			}
			set { property_prob_ = value; }
		}

		/* 樹限界突破風使用時の成功確率 */
		public float limitebreakProb
		{
			get
			{
				if (refreshable_)
				{
					refreshable_ = false;
					RefreshInfo();
				}

				return limitebreak_prob_;
			}
			set { limitebreak_prob_ = value; }
		}

		/*====================================================================*/
		/* パブリックメソッド
		/*====================================================================*/

		/* 初期化 */
		public void Init(int max_select_count, bool is_switching)
		{
			max_select_count_	= max_select_count;
			is_switching_		= is_switching;
		}

		/* 終端化 */
		public void UnInit()
		{
			use_material_exp_		= 0;
			material_price_type_	= CurrencyType.Unknown;
			material_price_			= 0;
			sale_price_type_		= CurrencyType.Unknown;
			sale_price_				= 0;
			sale_count_				= 0;
			property_prob_			= 0.0f;
			limitebreak_prob_		= 0.0f;
			refreshable_			= false;

			max_select_count_ = 0;
			is_switching_ = false;
			// Event handlers stay subscribed; only state is reset.
			id_list_.Clear();
		}

		/* 指定IDが選択されているかの判定 */
		public bool IsSelectedByID(int id)
		{
			return id_list_.Contains(id);
		}

		/* 選択されているかの判定 */
		public bool HasSelected()
		{
			return 0 < id_list_.Count;
		}

		/* 選択を試みる */
		public bool SelectByID(int id)
		{
			// Ids of zero or less are rejected, as is any call before Init sets a maximum.
			if (0 >= id || 0 == max_select_count_)
			{
				return false;
			}

			if (null != onVerifySelected)
			{
				// A subscriber can veto the id; with several handlers only the last one's return
				// value counts.
				if (!onVerifySelected(id))
				{
					return false;
				}
			}

			// 選択状態が最大
			if (isMaxSelected)
			{
				// falseなら選択を受け付けない
				if (!isSwitching)
				{
					return false;
				}

				// 最後のIDを解除
				id_list_.RemoveAt(id_list_.Count - 1);
			}

			// When full and switching, the last id has just been removed so the new one takes its
			// place: with a maximum of 3 and [5, 8, 9], selecting 12 gives [5, 8, 12]. An id
			// already in the list is not checked here and can be added again.
			id_list_.Add(id);
			refreshable_ = true;

			if (null != onSelected)
			{
				onSelected();
			}

			return true;
		}
			
		/* 選択の解除を試みる */
		public bool DeselectByID(int id)
		{
			// Remove drops only the first occurrence; if the id is absent nothing changes and no
			// event fires.
			if (!id_list_.Remove(id))
			{
				return false;
			}
			refreshable_ = true;

			if (null != onDeselected)
			{
				onDeselected();
			}

			return true;
		}
			
		/* 全ての選択を解除 */
		public void DeselectAll(bool do_callback = true)
		{
			// Fires onDeselected even when the list was already empty, unless do_callback is
			// false.
			id_list_.Clear();
			refreshable_ = true;

			if (do_callback)
			{
				if (null != onDeselected)
				{
					onDeselected();
				}
			}
		}			

		/* 選択IDの総数取得 */
		public int GetCountOfID()
		{
			return id_list_.Count;
		}

		/* 指定インデックスのIDを取得 */
		public int GetIDByIndex(int index)
		{
			// An index at or past the end returns 0, which SelectByID never stores; a negative
			// index throws from the list indexer.
			if (index < id_list_.Count)
			{
				return id_list_[index];
			}

			return 0;
		}
			
		/* 情報を更新 */
		public virtual void RefreshInfo()
		{
			// Subclasses call this first and then accumulate; clearing the types here re-enables
			// their first-write-wins setters.
			use_material_exp_		= 0;
			material_price_type_	= CurrencyType.Unknown;
			material_price_			= 0;
			sale_price_type_		= CurrencyType.Unknown;
			sale_price_				= 0;
			sale_count_				= 0;
			property_prob_			= 0.0f;
			limitebreak_prob_		= 0.0f;
		}
	}
}
