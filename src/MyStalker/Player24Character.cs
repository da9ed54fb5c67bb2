/*
 * Gives this player a thrown-card attack and a walk-up takedown. Attack spawns a card as a child
 * of the player, tweens it to the enemy over 0.3s and knocks the enemy unconscious when it lands.
 * Dispose slides the player to the enemy's attackedPos point, plays the kill and keeps the dispose
 * lock for 0.8s before releasing it and calling back.
 */
using UnityEngine;
using DG.Tweening;

namespace MyStalker {
    public class Player24Character : PlayerCharacter {

        public GameObject cardPrefab;

        /// <summary>
        /// The card's target is captured before the tween starts, so it lands where the enemy stood
        /// when the attack began. On landing, random movement resumes regardless of
        /// isRandomMoveAfterAttack.
        /// </summary>
        public override void Attack (EnemyCharacter enemy, bool ignoreDelay= false) {
            if (_lockedInDisposed) {
                return;
            }
            StopAllAnimationAndMovement();
            enemy.Lock();
            LockInAttack();
            Debug.Log(gameObject.name + " Attack " + enemy.gameObject.name);
            ForceFacing(enemy);
            var attackPos = enemy.transform.position;

            animator.Play("Attk");
            G.UI.PlaySound(attackSound);

            var card = NGUITools.AddChild(gameObject, cardPrefab);
            card.transform.position = transform.position;
            card.transform.DOMove(attackPos, 0.3f).OnComplete(() => {
                Destroy(card);
                enemy.OnUnconcious("Unconcious");
                UnLockInAttack();

                StartRandomMove();
            });

        }

        public override void Dispose (EnemyCharacter enemy, System.Action onDisposeComplete = null) {
            if (_lockedInAttack || _lockedInDisposed) {
                return;
            }

            enemy.Lock();
            LockInDisposed();
            Debug.Log(gameObject.name + " Dispose " + enemy.gameObject.name);
            Facing(!enemy.facingLeft);
            var disposedPos = enemy.attackedPos.position;
            transform.DOMove(disposedPos, 0.3f).OnComplete(() => {
                animator.StopPlayback();
                G.UI.PlaySound(disposeSound);

                animator.Play("DisposeV6");
                enemy.OnDead("DeadV16");
                StartCoroutine(WaitAndRun(0.8f, () => {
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
