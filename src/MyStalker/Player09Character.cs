/*
 * Dispose starts its animation before moving, dashes to the enemy's attackedPos in only 0.05 s,
 * and on arrival calls enemy.OnDead3 and plays the dispose sound. Attack is not overridden here.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace MyStalker
{
    public class Player09Character : PlayerCharacter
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

            this.animator.Play("Dispose");

            transform.DOMove(disposedPos, 0.05f).OnComplete(() =>
            {
                this.animator.StopPlayback();
                G.UI.PlaySound(disposeSound);
                enemy.OnDead3();
                
                StartCoroutine(WaitAndRun(0.7f, () =>
                {
                    UnLockInDisposed();
                    // Random movement resumes only when isRandomMoveAfterAttack is set. Otherwise
                    // the character stays where the dispose left it, but the lock is still
                    // released and onDisposeComplete still runs.
                    if (isRandomMoveAfterAttack)
                    {
                        StartRandomMove();
                    }
    
                    if (onDisposeComplete != null)
                    {
                        onDisposeComplete();
                    }
                }));
            });
        }
    }
}
