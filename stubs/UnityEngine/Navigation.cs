// Stand-in for the Unity engine: navigation on a flat walkable ground at height 0.
namespace UnityEngine
{
	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

	public sealed class NavMeshPath
	{
		public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
	}

	public struct NavMeshHit
	{
		public Vector3 position;
		public bool hit;
		public float distance;
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;

		static bool OnGround(Vector3 p) { return !float.IsInfinity(p.x) && !float.IsNaN(p.x) && Mathf.Abs(p.y) < 0.01f; }

		// The nearest ground point is straight below or above; it is found when it lies within maxDistance.
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = new Vector3(Mathf.Infinity, Mathf.Infinity, Mathf.Infinity), distance = Mathf.Infinity };
			if (Mathf.Abs(sourcePosition.y) > maxDistance) return false;
			hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z), hit = true, distance = Mathf.Abs(sourcePosition.y) };
			return true;
		}

		// The ground is open, so every path between ground points is complete.
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			bool ok = !float.IsInfinity(sourcePosition.x) && OnGround(targetPosition);
			path.status = ok ? NavMeshPathStatus.PathComplete : NavMeshPathStatus.PathInvalid;
			return ok;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float acceleration = 8f;
		bool stopped, hasDestination;
		Vector3 target;

		public Vector3 destination
		{
			get { return hasDestination ? target : new Vector3(transform.position.x, 0, transform.position.z); }
			set { SetDestination(value); }
		}

		public bool SetDestination(Vector3 value)
		{
			target = new Vector3(value.x, 0, value.z);
			hasDestination = true;
			return true;
		}

		public float remainingDistance { get { Vector3 p = transform.position; return Vector3.Distance(new Vector3(p.x, 0, p.z), destination); } }

		public void Stop() { stopped = true; }
		public void Resume() { stopped = false; }

		public bool CalculatePath(Vector3 targetPosition, NavMeshPath path) { return NavMesh.CalculatePath(transform.position, targetPosition, NavMesh.AllAreas, path); }

		// Each frame the agent walks toward its destination at its speed, facing the way it goes.
		internal void Move()
		{
			if (!enabled || stopped || !hasDestination) return;
			Vector3 p = transform.position, goal = new Vector3(target.x, p.y, target.z);
			if (p == goal) return;
			transform.rotation = Quaternion.LookRotation(goal - p);
			transform.position = Vector3.MoveTowards(p, goal, speed * Time.deltaTime);
		}
	}
}
