using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MyStalker
{
	/// <summary>
	/// A character's wandering: rest, take one of GameMaster.DIRECTIONS, and when a step of
	/// MOVE_CHECK_RANGE that way ends inside GameController.floor, walk there; then rest again.
	/// PauseAllRandomMove holds every mover where it stands (a walking one turns idle) until
	/// ResumeAllRandomMove, movers made meanwhile too; a held mover touches neither its position
	/// nor its animation.
	/// </summary>
	public class RandomMove : MonoBehaviour
	{
		private const float WALK_SPEED = 60f;	// units a second
		private const float MIN_REST_TIME = 1f;
		private const float MAX_REST_TIME = 3f;

		private static List<RandomMove> _movers = new List<RandomMove>();
		private static bool _paused;

		private Character _character;
		private Coroutine _coroutine;
		private bool _walking;
		private Vector3 _target;

		private void Awake()
		{
			_character = GetComponent<Character>();
			_movers.Add(this);
		}

		private void OnDestroy()
		{
			StopMoving();
			_movers.Remove(this);
		}

		public static void PauseAllRandomMove()
		{
			_paused = true;
			_movers.RemoveAll(m => m == null);
			foreach (RandomMove mover in _movers)
			{
				if (mover._walking)
				{
					mover._walking = false;
					mover._character.Idle();
				}
			}
		}

		public static void ResumeAllRandomMove()
		{
			_paused = false;
		}

		public void StartMoving()
		{
			StopMoving();
			_character.randomMoveCoroutine = Wander();
			_coroutine = StartCoroutine(_character.randomMoveCoroutine);
		}

		/// <summary>
		/// Stops where it is and leaves the animation to the caller.
		/// </summary>
		public void StopMoving()
		{
			if (_coroutine != null)
				StopCoroutine(_coroutine);
			_coroutine = null;
			_walking = false;
			if (_character != null)
				_character.randomMoveCoroutine = null;
		}

		private IEnumerator Wander()
		{
			while (true)
			{
				float rest = Random.Range(MIN_REST_TIME, MAX_REST_TIME);
				while (rest > 0f || _paused)
				{
					yield return null;
					if (!_paused)
						rest -= Time.deltaTime;
				}

				if (!PickTarget())
					continue;

				if (_target.x != transform.position.x)
					_character.Facing(transform.position.x > _target.x);
				_character.Walk();
				_walking = true;
				while (_walking && transform.position != _target)
				{
					yield return null;
					if (_walking)
						transform.position = Vector3.MoveTowards(transform.position, _target, WALK_SPEED * Time.deltaTime);
				}
				if (_walking)
				{
					_walking = false;
					_character.Idle();
				}
			}
		}

		private bool PickTarget()
		{
			Vector3 direction = GameMaster.DIRECTIONS[Random.Range(0, GameMaster.DIRECTIONS.Length)];
			_target = transform.position + direction.normalized * GameMaster.MOVE_CHECK_RANGE;
			return G.GC.floor.IsInside(_target);
		}
	}
}
