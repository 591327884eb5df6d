/*
 * Renders a monster through its own material copies. Init gathers one material per listed
 * renderer. MoveFrame then pushes the shadow height, dissolve rate and blend rate into every
 * material each frame. The hit-flash and dissolve coroutines change only the two rate fields, so
 * these effects show up only while MoveFrame keeps running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Common;

namespace InGame
{
    /// <summary>
    /// モンスターアクター制御オブジェクト
    /// </summary>
    public class MonsterActorObject : ActorObject
    {
        //-- field ----------------------------------------------------------------.
        [SerializeField] private List<Renderer> renderer_list_;

        /// <summary>
        /// Filled during Init from renderer_list_, and null renderers are skipped.
        /// </summary>
        private List<Material> material_list_ = new List<Material>();
        private Coroutine do_hit_flash_coroutine_;
        private Coroutine do_dissolve_coroutine_;

        private float dissolve_rate_;
        private float blend_rate_;

        //-- property -------------------------------------------------------------.
        public MonsterActor monsterOwner { get { return owner as MonsterActor; } }

        //-- function -------------------------------------------------------------.
        #region ActorObject
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="onwer"></param>
        public override void Init(ActorImpl onwer)
        {
            base.Init(onwer);

            foreach (Renderer ren in renderer_list_)
            {
                if (null != ren)
                {
                    // Renderer.material returns this renderer's own material instance, so the
                    // per-frame shader values below affect only this monster.
                    material_list_.Add(ren.material);
                }
            }
        }

        /// <summary>
        /// 終了
        /// </summary>
        public override void UnInit()
        {
            base.UnInit();
        }

        /// <summary>
        /// アクター移動(フレーム毎の１ループで呼ばれる)
        /// </summary>
        public override void MoveFrame()
        {
            base.MoveFrame();

            // モンスターは配列で持つ
            foreach (Material mat in material_list_)
            {
                if (null != mat)
                {
                    // These shader property names must exist in the monsters' shader for the
                    // effects to show.
                    mat.SetFloat("_ShadowHeight", transform.position.y);
                    mat.SetFloat("_DissolveRate", dissolve_rate_);
                    mat.SetFloat("_BlendRate", blend_rate_);
                }
            }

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
            // Restarting stops the running flash so that only one coroutine writes blend_rate_.
            // Because the fade-out always starts from 0, restarting during a flash sends the blend
            // back toward 0 at its first step.
            if (null != do_hit_flash_coroutine_)
            {
                StopCoroutine(do_hit_flash_coroutine_);
                do_hit_flash_coroutine_ = null;
            }

            // The handle is cleared only when DoHitFlash runs to its end. A stopped flash is
            // cleared here instead.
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
            // In Unity, yielding a nested IEnumerator runs it to completion before the next line
            // continues.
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
                // The first yield comes before any change, so the fade begins one frame after the
                // call.
                yield return null;

                timer += Time.deltaTime;
                time_rate = timer / time;

                // The blend grows in proportion to elapsed time. For example, a 0.5 s fade at 0.1
                // s per frame gives 0.2, 0.4, 0.6, 0.8, then 1.0, and the loop ends once the rate
                // reaches 1.
                blend_rate_ = Mathf.Lerp(0.0f, 1.0f, Mathf.Min(1.0f, time_rate));
            }
            while (1.0f > time_rate);

            // The end value is set exactly to 1 after the loop.
            blend_rate_ = 1f;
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

                // The mirror of DoFadeOut: the blend goes from 1 back to 0 over time seconds.
                blend_rate_ = Mathf.Lerp(1.0f, 0.0f, Mathf.Min(1.0f, time_rate));
            }
            while (1.0f > time_rate);

            blend_rate_ = 0f;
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

                // The dissolve rate goes from 0 to 1 over time seconds and stays at 1 afterwards,
                // because nothing here lowers it again.
                dissolve_rate_ = Mathf.Clamp(time_rate, 0.0f, 1.0f);
            }
            while (1.0f > time_rate);

            dissolve_rate_ = 1f;
            // Clearing the handle lets a later PlayDissolve start fresh without stopping anything.
            do_dissolve_coroutine_ = null;
        }

        #endregion
    }
}
