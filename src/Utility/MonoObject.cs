using UnityEngine;

namespace Utility
{
	/// <summary>
	/// A MonoBehaviour with short hands for its own GameObject and Transform, so that other objects
	/// can show, hide and place it without reaching through gameObject or transform.
	/// </summary>
	public class MonoObject : MonoBehaviour
	{
		public bool activeSelf
		{
			get { return gameObject.activeSelf; }
		}

		public bool activeInHierarchy
		{
			get { return gameObject.activeInHierarchy; }
		}

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		public Vector3 localPosition
		{
			get { return transform.localPosition; }
			set { transform.localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return transform.localRotation; }
			set { transform.localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return transform.localScale; }
			set { transform.localScale = value; }
		}

		public void SetActive(bool active)
		{
			gameObject.SetActive(active);
		}

		public void SetParent(Transform parent)
		{
			transform.SetParent(parent);
		}
	}
}
