// Stands in for the A* Pathfinding Project's AIPath component: moves its transform toward target at
// speed units a second, once SearchPath has been called, turning to face the way it goes, and calls
// OnTargetReached when it comes within endReachedDistance. The way is a straight line over the
// stand-in's flat walkable plane (no obstacles).
using UnityEngine;

public class AIPath : MonoBehaviour
{
	public float speed = 3.0f;

	public Transform target;

	/// <summary>Distance to the target that counts as arrived.</summary>
	public float endReachedDistance = 0.2f;

	private bool following_;

	protected Transform tr { get { return transform; } }

	/// <summary>True between SearchPath and arriving at the target.</summary>
	public bool isFollowing { get { return following_; } }

	public virtual void SearchPath()
	{
		following_ = null != target;
	}

	public virtual void OnTargetReached()
	{
	}

	protected virtual void Update()
	{
		if (!following_)
		{
			return;
		}
		if (null == target)
		{
			following_ = false;
			return;
		}

		var to_target = target.position - tr.position;
		to_target.y = 0.0f;
		var distance = to_target.magnitude;
		if (distance <= endReachedDistance)
		{
			following_ = false;
			OnTargetReached();
			return;
		}
		if (0.0f >= speed)
		{
			return;
		}

		var dir = to_target / distance;
		tr.rotation = Quaternion.LookRotation(dir);
		tr.position += dir * Mathf.Min(distance, speed * Time.deltaTime);
	}
}
