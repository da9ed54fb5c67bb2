/*
 * Dispose makes a slower 0.5 s dash to the enemy's attackedPos. On arrival it plays the DisposeV3
 * animation, starts the "DeadV13" death and plays the dispose sound.
 */
using System;
using UnityEngine;
using DG.Tweening;


namespace MyStalker
{
    public class Player14Character : PlayerCharacter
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
            // Idle() sets the pose held during the dash. The kill animation replaces it only when
            // the tween completes.
            Idle();
            
            Debug.Log(this.gameObject.name + " Dispose " + enemy.gameObject.name);
            Facing(!enemy.facingLeft);
            var disposedPos = enemy.attackedPos.position;
           
            this.transform.DOMove(disposedPos, 0.5f).OnComplete(() =>
            {
                this.animator.StopPlayback();
                this.animator.Play("DisposeV3");
                enemy.OnDead("DeadV13");
                G.UI.PlaySound(disposeSound);
                StartCoroutine(WaitAndRun(0.8f, () =>
                {
                    // The lock is released together with the random move and onDisposeComplete.
                    // Until this runs, no Attack or Dispose passes the guard.
                    this.UnLockInDisposed();
                    this.StartRandomMove();

                    if (onDisposeComplete != null)
                    {
                        onDisposeComplete();
                    }
                }));
            });
        }
    }
}
