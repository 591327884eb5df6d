using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Utility
{
	/// <summary>
	/// Changes the main scene (CI, ServerConnect, OutGame, InGame), which replaces every scene
	/// object except the singletons, and loads sub scenes (Lobby, the stage maps) beside it.
	/// </summary>
	public class SceneManager : MonoSingleton<SceneManager>
	{
		public delegate void OnChangedSubScene(string scene_name);

		private OnChangedSubScene on_changed_sub_scene_ = null;
		private string sub_scene_name_ = string.Empty;

		/// <summary>
		/// Called with the sub scene's name once ChangeSubScene has loaded it. Set it before
		/// calling ChangeSubScene.
		/// </summary>
		public OnChangedSubScene onChangedSubScene
		{
			set { on_changed_sub_scene_ = value; }
			get { return on_changed_sub_scene_; }
		}

		/// <summary>
		/// async loads the scene over the coming frames instead of at once. A sub scene still
		/// loading for the old main scene is dropped.
		/// </summary>
		public void ChangeMainScene(string scene_name, bool async)
		{
			StopAllCoroutines();

			if (async)
			{
				UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene_name, LoadSceneMode.Single);
			}
			else
			{
				UnityEngine.SceneManagement.SceneManager.LoadScene(scene_name, LoadSceneMode.Single);
			}
		}

		public void ChangeSubScene(string scene_name)
		{
			StartCoroutine(DoChangeSubScene(scene_name));
		}

		public void ActiveSceneByName(string scene_name)
		{
			Scene scene = UnityEngine.SceneManagement.SceneManager.GetSceneByName(scene_name);
			if (scene.IsValid())
			{
				UnityEngine.SceneManagement.SceneManager.SetActiveScene(scene);
			}
		}

		private IEnumerator DoChangeSubScene(string scene_name)
		{
			// The sub scene loaded before (e.g. the last stage's map) goes; the main scene stays.
			Scene prev_scene = UnityEngine.SceneManagement.SceneManager.GetSceneByName(sub_scene_name_);
			if (prev_scene.IsValid() && prev_scene.isLoaded)
			{
				UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(prev_scene);
			}
			sub_scene_name_ = scene_name;

			AsyncOperation operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene_name, LoadSceneMode.Additive);

			while (false == operation.isDone)
			{
				yield return null;
			}

			if (null != on_changed_sub_scene_)
			{
				on_changed_sub_scene_(scene_name);
			}
		}
	}
}
