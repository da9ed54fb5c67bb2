/*
 * Adds enemy behaviour on top of Character. OnUnconcious starts a countdown, and when Update sees
 * it expire on a living enemy, the enemy goes back to idle and random movement. While cutscene is
 * set, Update skips the countdown. Time spent with the app paused is taken off the countdown. Each
 * death method marks the enemy dead and schedules AutoDestroy 1.2 s later.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace MyStalker
{
	public class EnemyCharacter : Character
	{

		
		protected void Update()
		{
			if (cutscene)
			{
				return;
			}
			if (_unconciousTimer > 0f)
			{
				_unconciousTimer -= Time.deltaTime;
				if (_unconciousTimer <= 0f && !_isDead)
				{
					_unconcious = false;
					Idle();
					StartRandomMove();
				}
			}
		}

		protected void OnApplicationPause(bool pauseStatus)
		{
			if (pauseStatus)
			{
				_lastPauseTime = DateTime.Now;
				return;
			}
			// For example, a 5 s timer paused for 10 s becomes −5. It is then set to 0.2, because
			// Update only wakes an enemy whose timer is still above zero.
			double totalSeconds = (DateTime.Now - _lastPauseTime).TotalSeconds;
			if (totalSeconds < 0.0)
			{
				totalSeconds = 0.0;
				return;
			}
			if (_unconciousTimer > 0f)
			{
				_unconciousTimer -= (float)totalSeconds;
				if (_unconciousTimer <= 0f)
				{
					_unconciousTimer = 0.2f;
				}
			}
		}

		public void WakeUp()
		{
			// Update then wakes the enemy about one second later, as long as it is not dead.
			_unconciousTimer = 1f;
		}

		public virtual void OnUnconcious(string clipName = "Unconcious")
		{
			transform.DOPause();
			StopRandomMove();
			DoWaitAndRun(0.7f, delegate
			{
				UnLock();
			});
			_unconcious = true;
			_unconciousTimer = GameMaster.UNCONCIOUS_TIME;
			animator.Play(clipName);
			PlayAttackedSound();
		}

		public virtual void OnDead(string clipName)
		{
			_isDead = true;
			animator.Play(clipName);
			Invoke("AutoDestroy", 1.2f);
		}

		public void OnDead2()
		{
			_isDead = true;
			sprite.enabled = false;
			Invoke("AutoDestroy", 1.2f);
		}

		public virtual void OnDead3()
		{
			_isDead = true;
			GetComponent<Collider2D>().enabled = false;
			if (facingLeft)
			{
				// Flings the enemy 500 units in local space, away from the way it faces, with a
				// random y rise of 90–249 over 0.7 s.
				randomPos = new Vector3(500f, UnityEngine.Random.Range(90, 250), 0f);
			}
			else
			{
				randomPos = new Vector3(-500f, UnityEngine.Random.Range(90, 250), 0f);
			}
			transform.DOLocalMove(transform.localPosition + randomPos, 0.7f);
			Invoke("AutoDestroy", 1.2f);
		}

		public void AutoDestroy()
		{
			UnityEngine.Object.Destroy(gameObject);
		}

		public void Disable()
		{
			Idle();
			_unconcious = false;
			// Clearing the timer stops Update from waking the enemy. The object is then
			// deactivated 0.2 s later.
			_unconciousTimer = 0f;
			Invoke("InActive", 0.2f);
		}

		private void InActive()
		{
			gameObject.SetActive(false);
		}

		public void PlayAttackedSound()
		{
			// A roll of 0–99 gives a 10% chance of a sound. Index 0–4 means attackedSounds needs
			// at least five clips.
			int roll = UnityEngine.Random.Range(0, 100);
			if (roll < 10)
			{
				int index = UnityEngine.Random.Range(0, 5);
				AudioClip clip = G.GM.attackedSounds[index];
				G.UI.PlaySound(clip, 0.5f);
			}
		}

		protected float _unconciousTimer;

		protected bool _isDead;

		public Transform attackedPos;

		public Transform attackedPosRight;

		public Transform attackedPos2;

		public Transform weaponPos;

		public CharacterSkinChange skinChangeScript;

		public string enemyId;

		public SpriteRenderer zapSprite;

		public SpriteRenderer charredBody;

		public SpriteRenderer weaponObject;

		public SpriteRenderer hookObject;

		public bool cutscene;

		private DateTime _lastPauseTime;

		private Vector3 randomPos = default(Vector3);
	}

}
