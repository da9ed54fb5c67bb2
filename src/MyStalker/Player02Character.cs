/*
 * Attacks by throwing a stone. The player and the target are locked, and a stone prefab is spawned
 * at the hand and tweened to the enemy's weapon position over 0.3 seconds. When it arrives, the
 * stone is destroyed, the enemy is made unconscious and the attack lock is released. Random
 * movement is skipped at display levels 1 and 2.
 */
using UnityEngine;
using DG.Tweening;

namespace MyStalker {
public class Player02Character : PlayerCharacter {
	public GameObject stonePrefab;
	public Transform handPos;

	public override void Attack(EnemyCharacter enemy, bool ignoreDelay = false) {
		//Any move before attack is useless
		if(_lockedInDisposed) {
			return;
		}

		StopAllAnimationAndMovement();
		enemy.Lock();
		LockInAttack();
		Idle();

		Debug.Log(gameObject.name + " Attack " + enemy.gameObject.name);

		ForceFacing(enemy);

		// The target position is read once, so the stone flies to where the weapon was at the
		// moment of the throw.
		Vector3 weaponPos = enemy.weaponPos.position;
		
		//Play sound;
		G.UI.PlaySound(attackSound, 0.5f);

		//Play character animation
		animator.Play("Attk");

		GameObject stone = NGUITools.AddChild(G.GC.gameplayRoot, stonePrefab);
		stone.transform.position = handPos.position;
		stone.transform.DOMove(weaponPos, 0.30f).OnComplete(delegate {

			Destroy(stone);

			enemy.OnUnconcious();

			UnLockInAttack();
			StartRandomMove();
		});
	}

	public override void AttackLvl1NLvl2(EnemyCharacter enemy, bool ignoreDelay = false, System.Action onCompleteAttack = null) {
		//Any move before attack is useless
		if(_lockedInDisposed) {
			return;
		}

		StopAllAnimationAndMovement();
		enemy.Lock();
		LockInAttack();
		Idle();
		
		Debug.Log(gameObject.name + " Attack " + enemy.gameObject.name);
		
		ForceFacing(enemy);
		
		Vector3 weaponPos = enemy.weaponPos.position;
		
		//Play sound;
		G.UI.PlaySound(attackSound, 0.5f);
		
		//Play character animation
		animator.Play("Attk");
		
		GameObject stone = NGUITools.AddChild(G.GC.gameplayRoot, stonePrefab);
		stone.transform.position = handPos.position;
		stone.transform.DOMove(weaponPos, 0.30f).OnComplete(delegate {
			// Unlike Attack, this stops the character's coroutines and the tweens targeting this
			// component, and it restarts random movement only when isRandomMoveAfterAttack is set.
			StopAllCoroutines();
			DOTween.Kill(this);

			Destroy(stone);
			
			enemy.OnUnconcious();

			UnLockInAttack();
			if(isRandomMoveAfterAttack) {
				StartRandomMove();
			}

			// The completion callback runs last, after the lock is released.
			if(onCompleteAttack != null) {
				onCompleteAttack();
			}
		});
	}

	public override void StartRandomMove() {
		//in tutorial mode disable for random move
		if(G.Profile.DisplayLevel == 1 || G.Profile.DisplayLevel == 2) {
			return;
		}
		else {
			// Outside display levels 1 and 2, movement is delegated to the RandomMove component on
			// this object.
			base.GetComponent<RandomMove>().StartMoving();
		}
	}
}
}
