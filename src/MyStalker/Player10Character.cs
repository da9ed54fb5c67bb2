/*
 * After the lock checks, Dispose stops the character, locks the enemy, idles and turns against the
 * enemy's facing. It then dashes 0.3 s to attackedPos. On arrival it plays the Dispose animation
 * with the dispose sound and starts the enemy's "DeadV3" death.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace MyStalker
{
    public class Player10Character : PlayerCharacter
    { 
        public override void Dispose(EnemyCharacter enemy, Action onDisposeComplete = null)
        {
            if (_lockedInAttack || _lockedInDisposed)
            {
                return;
            }

            StopAllAnimationAndMovement();
            enemy.Lock();
            LockInDisposed();
            Idle();
            Debug.Log(this.gameObject.name + " Dispose " + enemy.gameObject.name);
            Facing(!enemy.facingLeft);
            Vector3 disposedPos = enemy.attackedPos.position;
            transform.DOMove(disposedPos, 0.3f).OnComplete(() =>
            {
                this.animator.StopPlayback();
                G.UI.PlaySound(disposeSound);
                this.animator.Play("Dispose");
                enemy.OnDead("DeadV3");
                StartCoroutine(WaitAndRun(0.8f, () =>
                {
                    // The lock release, the random move and onDisposeComplete share one
                    // WaitAndRun(0.8f) action, so the caller is notified in the same step that
                    // frees the character.
                    UnLockInDisposed();
                    StartRandomMove();
                    if (onDisposeComplete != null)
                    {
                        onDisposeComplete();
                    }
                }));
            });
        }
    }
}
