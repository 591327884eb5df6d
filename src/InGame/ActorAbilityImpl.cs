/*
 * Holds a character's current HP and MP and computes every other stat on demand from raw values
 * that the onGetAbiltyValue callback returns for each AbilityType. Only HP, MP and two recovery
 * timers are stored, so each derived getter calls the callback again and picks up any change at
 * once. The callback must be assigned before Init, because Init fills HP and MP from maxHp and
 * maxMp. After that, MoveFrame advances the timers each frame and grants periodic recovery through
 * RecoveryHp and RecoveryMp, which cap at the maximum. GetAbility maps an ActorAbilityType to the
 * matching property.
 */
using Common;
using UnityEngine;

namespace InGame
{
	// キャラクター能力
	public class ActorAbilityImpl : ActorAbility
	{
		// 能力値取得処理.
		public delegate double OnGetAbilityValue( AbilityType type );

		// 能力値取得処理.
		public OnGetAbilityValue onGetAbiltyValue { get; set; }

		// HP.
		private int hp_;
		// HP.
		public int hp
		{
			get { return hp_; }
			// The setter does not clamp, so hp can go above maxHp or below zero; only the Recovery
			// methods cap it.
			set { hp_ = value; }
		}

		// 最大HP.
		public int maxHp
		{
			get
			{
				double value	= onGetAbiltyValue( AbilityType.MaxHp );
				double hp_rate	= onGetAbiltyValue( AbilityType.MaxHpRate );
				// The base value is multiplied by the rate and rounded to the nearest integer,
				// e.g. MaxHp 1000 and MaxHpRate 1.15 give 1150.
				return Mathf.RoundToInt( (float)( value * hp_rate ) );
			}
		}

		// HP割合.
		public float hpRate{ get { return (float)hp/(float)maxHp; } }

		// HP満タンフラグ.
		public bool isMaxHp{ get { return hp >= maxHp; } }


		// HP回復タイマー.
		private float hp_recover_timer_ = 0.0f;

		// MP.
		private int mp_;
		// MP.
		public int mp
		{
			get { return mp_; }
			set { mp_ = value; }
		}

		// 最大MP.
		public int maxMp
		{
			get
			{
				double value	= onGetAbiltyValue( AbilityType.MaxMp );
				double mp_rate	= onGetAbiltyValue( AbilityType.MaxMpRate );
				// Same rule as maxHp, e.g. MaxMp 200 and MaxMpRate 0.5 give 100.
				return Mathf.RoundToInt( (float)( value * mp_rate ) );
			}
		}

		// MP割合.
		public float mpRate{ get { return (float)mp/(float)maxMp; } }

		// MP満タンフラグ.
		public bool isMaxMp{ get { return mp >= maxMp; } }


		// MP回復タイマー.
		private float mp_recover_timer_;

		// 物理攻撃力.
		public float physicalPower
		{
			get
			{
				float base_value	= (float)onGetAbiltyValue( AbilityType.PhysicalPower );
				float rate			= (float)onGetAbiltyValue( AbilityType.PhysicalPowerRate );
				// The result is not rounded and stays a float product of base and rate.
				return base_value * rate;
			}
		}

		// 物理防御割合.
		public float physicalDefenceRate
		{
			get
			{
				float a		= 120.0f;
				float b		= 4167.0f;
				float s		= 10000.0f;
				float base_value	= (float)onGetAbiltyValue( AbilityType.PhysicalDefenceRate );
				float factor		= (float)onGetAbiltyValue( AbilityType.PhysicalDefenceRateFactor );
				// Adds a curve of the factor to the base: factor 0 gives 120*4167/10000*0.01,
				// about 0.50, and a growing factor approaches 1.2.
				return a * ( factor + b ) / ( factor + s ) * 0.01f + base_value;
			}
		}

		// 魔法攻撃力.
		public float magicalPower
		{
			get
			{
				float base_value	= (float)onGetAbiltyValue( AbilityType.MagicalPower );
				float rate			= (float)onGetAbiltyValue( AbilityType.MagicalPowerRate );
				return base_value * rate;
			}
		}

		// 魔法防御割合.
		public float magicalDefenceRate
		{
			get
			{
				float a		= 120.0f;
				float b		= 4167.0f;
				float s		= 10000.0f;
				float base_value	= (float)onGetAbiltyValue( AbilityType.MagicalDefenceRate );
				float factor		= (float)onGetAbiltyValue( AbilityType.MagicalDefenceRateFactor );
				// Same curve and constants as physicalDefenceRate, fed by the magical entries.
				return a * ( factor + b ) / ( factor + s ) * 0.01f + base_value;
			}
		}

		// 貫通割合.
		public float penetrateRate
		{
			get
			{
				float a		= 100.0f;
				float b		= 0.0f;
				float s		= 4500.0f;
				float base_value	= (float)onGetAbiltyValue( AbilityType.PenetrateRate );
				float factor		= (float)onGetAbiltyValue( AbilityType.PenetrateRateFactor );
				// Because b is 0, factor 0 adds nothing; factor 4500 adds 0.5, and a growing
				// factor approaches 1.0.
				return a * ( factor + b ) / ( factor + s ) * 0.01f + base_value;
			}
		}

		// 防御貫通割合.
		public float penetrateRateDefence
		{
			get
			{
				float a		= 40.0f;
				float b		= 0.0f;
				float s		= 4500.0f;
				float base_value	= (float)onGetAbiltyValue( AbilityType.PenetrateRateDefence );
				float factor		= (float)onGetAbiltyValue( AbilityType.PenetrateRateDefenceFactor );
				// Factor 4500 adds 0.2 to the base, and a growing factor approaches 0.4.
				return a * ( factor + b ) / ( factor + s ) * 0.01f + base_value;
			}
		}

		// クリティカル発生確率.
		public float criticalChance
		{
			get
			{
				float a		= 100.0f;
				float b		= 400.0f;
				float s		= 2000.0f;
				float base_value	= (float)onGetAbiltyValue( AbilityType.CriticalChance );
				float factor		= (float)onGetAbiltyValue( AbilityType.CriticalChanceFactor );
				// Factor 0 already adds 100*400/2000*0.01 = 0.2, and a growing factor approaches
				// 1.0.
				return a * ( factor + b ) / ( factor + s ) * 0.01f + base_value;
			}
		}

		// クリティカル発生確率.
		public float criticalChanceDefence
		{
			get
			{
				float a		= 80.0f;
				float b		= 0.0f;
				float s		= 2000.0f;
				float base_value	= (float)onGetAbiltyValue( AbilityType.CriticalChanceDefence );
				float factor		= (float)onGetAbiltyValue( AbilityType.CriticalChanceDefenceFactor );
				// Factor 2000 adds 0.4, and a growing factor approaches 0.8.
				return a * ( factor + b ) / ( factor + s ) * 0.01f + base_value;
			}
		}

		// クリティカル威力補正.
		public float criticalPower		{ get { return (float)onGetAbiltyValue( AbilityType.CriticalPower ); } }

		// クリティカル威力補正割合.
		public float criticalPowerRate	{ get { return (float)onGetAbiltyValue( AbilityType.CriticalPowerRate ); } }

		// 命中精度.
		public float accuracyChance
		{
			get
			{
				float a		= 180.0f;
				float b		= 1570.0f;
				float s		= 4000.0f;
				float base_value	= (float)onGetAbiltyValue( AbilityType.AccuracyChance );
				float factor		= (float)onGetAbiltyValue( AbilityType.AccuracyChanceFactor );
				// Factor 0 adds 180*1570/4000*0.01, about 0.71, and a growing factor approaches
				// 1.8.
				return a * ( factor + b ) / ( factor + s ) * 0.01f + base_value;
			}
		}

		// 回避精度.
		public float accuracyChanceDefence
		{
			get
			{
				float a		= 90.0f;
				float b		= 0.0f;
				float s		= 3000.0f;
				float base_value	= (float)onGetAbiltyValue( AbilityType.AccuracyChanceDefence );
				float factor		= (float)onGetAbiltyValue( AbilityType.AccuracyChanceDefenceFactor );
				// Factor 3000 adds 0.45, and a growing factor approaches 0.9.
				return a * ( factor + b ) / ( factor + s ) * 0.01f + base_value;
			}
		}

		// 防御力無視ダメージ.
		public float ignoreDefenceDamage{ get { return (float)onGetAbiltyValue( AbilityType.IgnoreDefenceDamage ); } }

		// 防御力無視ダメージ割合.
		public float ignoreDefenceDamageRate{ get { return (float)onGetAbiltyValue( AbilityType.IgnoreDefenceDamageRate ); } }

		// 固定防御力.
		public float fixedDefence{ get { return (float)onGetAbiltyValue( AbilityType.FixedDefence ); } }

		// 固定防御力割合.
		public float fixedDefenceRate{ get { return (float)onGetAbiltyValue( AbilityType.FixedDefenceRate ); } }

		// 移動速度.
		public float moveSpeed{ get { return (float)onGetAbiltyValue( AbilityType.MoveSpeed ); } }

		// ダッシュ速度.
		public float dashSpeed{ get { return (float)onGetAbiltyValue( AbilityType.DashSpeed ); } }

		// 攻撃速度.
		public float attackSpeed{ get { return (float)onGetAbiltyValue( AbilityType.AttackSpeed ); } }

		// 攻撃範囲.
		public float attackRange{ get { return (float)onGetAbiltyValue( AbilityType.AttackRange ); } }

		// 知覚範囲.
		public float perceptionRange{ get { return (float)onGetAbiltyValue( AbilityType.PerceptionRange ); } }

		// 初期化.
		public void Init()
		{
			// Both maxima call the callback, so it must be set before Init runs.
			hp_					= maxHp;
			mp_					= maxMp;
			hp_recover_timer_	= 0.0f;
			mp_recover_timer_	= 0.0f;
		}

		// 終了.
		public void UnInit()
		{
		}
		
		// 毎フレーム更新.
		public void MoveFrame()
		{
			// The timers count seconds of frame time since the last recovery tick.
			hp_recover_timer_	+= Time.deltaTime;
			mp_recover_timer_	+= Time.deltaTime;

			// The interval is read again every frame. The timer is set back to 0 instead of having
			// the interval subtracted, so leftover time is dropped: with a 1.0 interval, a timer
			// of 1.02 loses the 0.02. An interval of 0 or less recovers every frame.
			if( hp_recover_timer_ >= onGetAbiltyValue( AbilityType.ReverveHpTime ) )
			{
				// The cast to int truncates, so a recovery value of 2.9 heals 2.
				RecoveryHp( (int)onGetAbiltyValue( AbilityType.ReverveHp ) );
				hp_recover_timer_ = 0.0f;
			}
			// HP and MP tick on separate timers, so their intervals do not depend on each other.
			if( mp_recover_timer_ >= onGetAbiltyValue( AbilityType.ReverveMpTime ) )
			{
				RecoveryMp( (int)onGetAbiltyValue( AbilityType.ReverveMp ) );
				mp_recover_timer_ = 0.0f;
			}
		}

		// HP・MPを最大値に戻す.
		public void ResetAbility()
		{
			// Does the same as Init, but is meant to be called again later, e.g. on respawn.
			hp_					= maxHp;
			mp_					= maxMp;
			hp_recover_timer_	= 0.0f;
			mp_recover_timer_	= 0.0f;
		}

		// HP回復.
		public void RecoveryHp( int value )
		{
			// Mathf.Min caps at maxHp: hp 950, max 1000, value 100 gives 1000. A negative value
			// lowers hp with no floor.
			hp_ = Mathf.Min( maxHp, hp_ + value );
		}

		// MP回復.
		public void RecoveryMp( int value )
		{
			// Capped at maxMp in the same way as RecoveryHp.
			mp_ = Mathf.Min( maxMp, mp_ + value );
		}

		// HP割合回復.
		public int RecoveryHpRate( float rate )
		{
			// The amount is truncated: maxHp 1150 at rate 0.1 gives 115.
			int value = (int)( maxHp * rate );
			RecoveryHp( value );
			// Returns the requested amount, not what was applied: at hp 1100 of 1150, only 50 is
			// added but 115 is returned.
			return value;
		}

		// MP割合回復.
		public int RecoveryMpRate( float rate )
		{
			// Truncated like RecoveryHpRate, and the requested amount is returned in the same way.
			int value = ( int )( maxMp * rate );
			RecoveryMp( value );
			return value;
		}

		// 能力値取得.
		public double GetAbility( ActorAbilityType ability_type )
		{
			// Types with no case fall through to default and return 0.
			double ability = 0.0f;

			// Integer HP/MP and float stats are widened to double; each case calls the matching
			// property, so derived stats query the callback again.
			switch( ability_type )
			{
				case ActorAbilityType.Hp:							{ ability = hp;							break; }
				case ActorAbilityType.MaxHp:						{ ability = maxHp;						break; }
				case ActorAbilityType.Mp:							{ ability = mp;							break; }
				case ActorAbilityType.MaxMp:						{ ability = maxMp;						break; }
				case ActorAbilityType.PhysicalPower:				{ ability = physicalPower;				break; }
				case ActorAbilityType.PhysicalDefenceRate:			{ ability = physicalDefenceRate;		break; }
				case ActorAbilityType.MagicalPower:					{ ability = magicalPower;				break; }
				case ActorAbilityType.MagicalDefenceRate:			{ ability = magicalDefenceRate;			break; }
				case ActorAbilityType.PenetrateRate:				{ ability = penetrateRate;				break; }
				case ActorAbilityType.PenetrateRateDefence:			{ ability = penetrateRateDefence;		break; }
				case ActorAbilityType.CriticalChance:				{ ability = criticalChance;				break; }
				case ActorAbilityType.CriticalChanceDefence:		{ ability = criticalChanceDefence;		break; }
				case ActorAbilityType.CriticalPower:				{ ability = criticalPower;				break; }
				case ActorAbilityType.CriticalPowerRate:			{ ability = criticalPowerRate;			break; }
				case ActorAbilityType.AccuracyChance:				{ ability = accuracyChance;				break; }
				case ActorAbilityType.AccuracyChanceDefence:		{ ability = accuracyChanceDefence;		break; }
				case ActorAbilityType.IgnoreDefenceDamage:			{ ability = ignoreDefenceDamage;		break; }
				case ActorAbilityType.IgnoreDefenceDamageRate:		{ ability = ignoreDefenceDamageRate;	break; }
				case ActorAbilityType.FixedDefence:					{ ability = fixedDefence;				break; }
				case ActorAbilityType.FixedDefenceRate:				{ ability = fixedDefenceRate;			break; }
				case ActorAbilityType.MoveSpeed:					{ ability = moveSpeed;					break; }
				case ActorAbilityType.DashSpeed:					{ ability = dashSpeed;					break; }
				case ActorAbilityType.AttackSpeed:					{ ability = attackSpeed;				break; }
				case ActorAbilityType.AttackRange:					{ ability = attackRange;				break; }
				case ActorAbilityType.PerceptionRange:				{ ability = perceptionRange;			break; }
				default: break;
			}

			// Types without a case leave ability at 0.
			return ability;
		}
	}
}
