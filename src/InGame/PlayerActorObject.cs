/*
 * Renders the player through an ActorPartSystem that holds the equipment parts and their shader
 * values. Init hands it the layer, the default part data and the parent transforms. MoveFrame
 * passes it the current height and then calls UpdateProperty. Equipment queries and changes are
 * forwarded to it unchanged. The hit-flash and dissolve coroutines write their blend and dissolve
 * rates straight to the part system.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Common;

namespace InGame
{
    /// <summary>
    /// プレイヤー制御用オブジェクト
    /// </summary>
    public class PlayerActorObject : ActorObject
    {
        //-- field ----------------------------------------------------------------.
        // パーツ
        [SerializeField]
        private List<Transform> part_parent_list_ = new List<Transform>();
        /// <summary>
        /// Handed to the part system in Init together with part_parent_list_.
        /// </summary>
        [SerializeField]
        private List<ActorPartData> default_part_data_list_ = new List<ActorPartData>();

        /// <summary>
        /// Owned by this object for its whole life. Init and UnInit pass straight through to it.
        /// </summary>
        private ActorPartSystem part_system_ = new ActorPartSystem();

        //-- control ----------------------------------------------------------------.
        private Coroutine do_hit_flash_coroutine_;
        private Coroutine do_dissolve_coroutine_;

        //-- function -------------------------------------------------------------.
        #region ActorObject
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="onwer"></param>
        public override void Init(ActorImpl onwer)
        {
            base.Init(onwer);

            // The layer is assigned before the part system's Init, so it is already in place when
            // Init runs.
            part_system_.layer = gameObject.layer;
            part_system_.Init(default_part_data_list_, part_parent_list_);
        }

        /// <summary>
        /// 終了
        /// </summary>
        public override void UnInit()
        {
            // The base cleanup runs first, and the part system is released after it.
            base.UnInit();

            part_system_.UnInit();
        }

        /// <summary>
        /// アクター移動(フレーム毎の１ループで呼ばれる)
        /// </summary>
        public override void MoveFrame()
        {
            base.MoveFrame();

            // The height is passed on before UpdateProperty, so each update uses this frame's
            // position.
            part_system_.height = transform.position.y;
            part_system_.UpdateProperty();
        }
        #endregion

        #region 装備パーツ
        /// <summary>
        /// 指定の装備アイテムを装備しているかチェックする
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool IsEquiped(EquipmentItemInfo info)
        {
            // Everything in this region goes straight to the part system without adding any
            // checks.
            return part_system_.IsEquiped(info);
        }

        /// <summary>
        /// 指定のスロットを装備しているかチェックする
        /// </summary>
        /// <param name="slot_type"></param>
        /// <returns></returns>
        public bool IsEquipedSlot(ActorPartSlotType slot_type)
        {
            return part_system_.IsEquipedSlot(slot_type);
        }

        /// <summary>
        /// 指定のアイテム情報から装備アイテムを装備する
        /// </summary>
        /// <param name="info"></param>
        public void EquipItem(EquipmentItemInfo info)
        {
            part_system_.EquipItem(info);
        }

        /// <summary>
        /// 装備を外す(指定のアイテム情報を元に探して外す)
        /// </summary>
        /// <param name="info"></param>
        public void UnequipItemByItemInfo(EquipmentItemInfo info)
        {
            // There are two ways to unequip: by the item's info or by its slot type.
            part_system_.UnequipItem(info);
        }

        /// <summary>
        /// 装備を外す(指定のスロットタイプを元に探して外す)
        /// </summary>
        /// <param name="slot_type"></param>
        public void UnequipItemBySlotType(ActorPartSlotType slot_type)
        {
            part_system_.UnequipItem(slot_type);
        }
        #endregion

        #region エフェクト
        /// <summary>
        /// 消えて出てくる(ヒット演出)
        /// </summary>
        /// <param name="stay_time"></param>
        /// <param name="fade_time"></param>
        public override void PlayHitFlash(float stay_time, float fade_time)
        {
            // Restarting stops the running flash so that only one coroutine writes the blend rate.
            // The new fade-out starts again from 0.
            if(null != do_hit_flash_coroutine_)
            {
                StopCoroutine(do_hit_flash_coroutine_);
                do_hit_flash_coroutine_ = null;
            }

            // The handle is cleared only when DoHitFlash runs to its end.
            do_hit_flash_coroutine_ = StartCoroutine(DoHitFlash(stay_time, fade_time));
        }

        /// <summary>
        /// ディゾルブ(死亡演出)
        /// </summary>
        /// <param name="time"></param>
        public override void PlayDissolve(float time)
        {
            if (null != do_dissolve_coroutine_)
            {
                StopCoroutine(do_dissolve_coroutine_);
                do_dissolve_coroutine_ = null;
            }

            do_dissolve_coroutine_ = StartCoroutine(DoPlayDissolve(time));
        }

        /// <summary>
        /// フェードアウト→指定の時間停止→フェードインを行う
        /// </summary>
        /// <param name="stay_time"></param>
        /// <param name="fade_time"></param>
        /// <returns></returns>
        private IEnumerator DoHitFlash(float stay_time, float fade_time)
        {
            // Each nested IEnumerator runs to completion before the next step continues.
            yield return DoFadeOut(fade_time);
            yield return new WaitForSeconds(stay_time);
            yield return DoFadeIn(fade_time);

            do_hit_flash_coroutine_ = null;
        }

        /// <summary>
        /// シェーダーのBlendを徐々に変化させて消す
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private IEnumerator DoFadeOut(float time)
        {
            float timer = 0.0f;
            float time_rate = 0.0f;

            do
            {
                // The first yield comes before any change, so the first visible step happens one
                // frame after the call.
                yield return null;

                timer += Time.deltaTime;
                time_rate = timer / time;

                // The blend grows in proportion to elapsed time. For example, a 0.25 s fade at
                // 0.05 s per frame gives 0.2 steps and finishes after five frames.
                part_system_.blendRate = Mathf.Lerp(0.0f, 1.0f, Mathf.Min(1.0f, time_rate));
            }
            while (1.0f > time_rate);

            // The end value is set exactly to 1 after the loop.
            part_system_.blendRate = 1f;
        }

        /// <summary>
        /// シェーダーのBlendを徐々に変化させて出す
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private IEnumerator DoFadeIn(float time)
        {
            float timer = 0.0f;
            float time_rate = 0.0f;

            do
            {
                yield return null;

                timer += Time.deltaTime;
                time_rate = timer / time;

                // The mirror of DoFadeOut: the blend goes from 1 back to 0.
                part_system_.blendRate = Mathf.Lerp(1.0f, 0.0f, Mathf.Min(1.0f, time_rate));
            }
            while (1.0f > time_rate);

            part_system_.blendRate = 0f;
        }

        /// <summary>
        /// シェーダーのDissolveを徐々に変化させて消す
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private IEnumerator DoPlayDissolve(float time)
        {
            float timer = 0.0f;
            float time_rate = 0.0f;

            do
            {
                yield return null;

                timer += Time.deltaTime;
                time_rate = timer / time;

                // The dissolve rate goes from 0 to 1 over time seconds and stays at 1 afterwards.
                part_system_.dissolveRate = Mathf.Clamp(time_rate, 0.0f, 1.0f);
            }
            while (1.0f > time_rate);

            part_system_.dissolveRate = 1f;
            // Clearing the handle lets a later PlayDissolve start fresh.
            do_dissolve_coroutine_ = null;
        }

        #endregion
    }
}
