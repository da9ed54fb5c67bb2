/*
 * Gives this player a ranged attack and a walk-up takedown. Attack spawns an arrow that flies to
 * the enemy and knocks it unconscious. Dispose moves the player onto the enemy's attackedPos point
 * before playing the kill. Both lock the enemy and set one of the player's lock flags first, and
 * clear that flag only in the tween or timer callback, so the player stays busy until the action
 * has played out.
 */
using DG.Tweening;
using UnityEngine;

namespace MyStalker {
    public class Player21Character : PlayerCharacter {

        public GameObject arrowPrefab;

        /// <summary>
        /// Only the dispose lock blocks this, so a new shot can start while an earlier arrow is
        /// still flying. The target point is read once, so the arrow lands where the enemy stood
        /// when the attack began.
        /// </summary>
        public override void Attack (EnemyCharacter enemy, bool ignoreDelay = false) {
            if (_lockedInDisposed) {
                return;
            }
            StopAllAnimationAndMovement();
            enemy.Lock();
            LockInAttack();
            Idle();
            Debug.Log(gameObject.name + " Attack " + enemy.gameObject.name);
            ForceFacing(enemy);
            var attackPos = enemy.transform.position;
            animator.Play("Attk");
            G.UI.PlaySound(attackSound);
            var arrow = NGUITools.AddChild(gameObject, arrowPrefab);
            arrow.transform.position = transform.position;
            arrow.transform.DOMove(attackPos, 0.3f).OnComplete(() => {
                Destroy(arrow);
                enemy.OnUnconcious("Unconcious");
                UnLockInAttack();

                StartRandomMove();
            });

        }
        public override void Dispose (EnemyCharacter enemy, System.Action onDisposeComplete = null) {
            if (_lockedInAttack || _lockedInDisposed) {
                return;
            }
            StopAllAnimationAndMovement();
            enemy.Lock();
            LockInDisposed();
            Idle();
            Debug.Log(gameObject.name + " Dispose " + enemy.gameObject.name);
            Facing(!enemy.facingLeft);
            var disposedPos = enemy.attackedPos.position;
            transform.DOMove(disposedPos, 0.3f).OnComplete(() => {
                animator.StopPlayback();
                G.UI.PlaySound(disposeSound);
                animator.Play("Dispose");

                // The enemy's death animation is mirrored to match the side it faces.
                if (enemy.facingLeft) {
                    enemy.OnDead("DeadV14");
                } else {
                    enemy.OnDead("DeadV14R");
                }
                StartCoroutine(WaitAndRun(0.7f, () => {
                    UnLockInDisposed();
                    StartRandomMove();
                    if (onDisposeComplete != null) {
                        onDisposeComplete();
                    }
                }));
            });
        }
    }
}
