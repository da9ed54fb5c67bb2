/*
 * Replaces the base takedown for this player. The player slides to the enemy's second attack point
 * over 0.3s, then plays its own kill and death animations, and holds the dispose lock for 0.8s
 * before resuming random movement and calling back.
 */
using DG.Tweening;
using UnityEngine;

namespace MyStalker {
    public class Player23Character : PlayerCharacter {

        public override void Dispose (EnemyCharacter enemy, System.Action onDisposeComplete = null) {
            if (_lockedInAttack || _lockedInDisposed) {
                return;
            }
            StopAllAnimationAndMovement();
            enemy.Lock();
            LockInDisposed();
            Idle();
            Debug.Log(gameObject.name + " Dispose " + enemy.gameObject.name);
            // Unlike the other variants, this passes the enemy's own facing rather than its
            // inverse.
            Facing(enemy.facingLeft);
            var disposedPos = enemy.attackedPos2.position;
            Debug.Log(disposedPos);
            transform.DOMove(disposedPos, 0.3f).OnComplete(() => {
                animator.StopPlayback();
                animator.Play("DisposeV4");
                enemy.OnDead("DeadV15");
                G.UI.PlaySound(disposeSound);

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
