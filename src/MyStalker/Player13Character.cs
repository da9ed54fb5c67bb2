/*
 * Dispose dashes 0.3 s to the enemy's attackedPos. On arrival it plays the Dispose animation,
 * starts the "DeadV5" death and plays the dispose sound.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace MyStalker
{
    public class Player13Character : PlayerCharacter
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
                this.animator.Play("Dispose");
                enemy.OnDead("DeadV5");
                G.UI.PlaySound(disposeSound);
                
                // Freeing the character and notifying the caller both wait for this action. The
                // animation, death and sound above fire as soon as the dash completes.
                StartCoroutine(WaitAndRun(0.8f, () =>
                {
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
