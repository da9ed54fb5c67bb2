/*
 * Dispose follows the dash-then-kill sequence and ends in the "DeadV4" death. Idle picks one of
 * three idle animations at random unless index 0 is requested.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace MyStalker
{
    public class Player11Character : PlayerCharacter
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
            // This runs after Idle(), so it overrides the Facing(true) that the random Idle2
            // branch may have applied.
            Facing(!enemy.facingLeft);
            Vector3 disposedPos = enemy.attackedPos.position;
            transform.DOMove(disposedPos, 0.3f).OnComplete(() =>
                {
                    G.UI.PlaySound(disposeSound);
                    this.animator.StopPlayback();
                    this.animator.Play("Dispose");
                    enemy.OnDead("DeadV4");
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

        public override void Idle(int idleIndex = -1)
        {
            
            // Only 0 forces the plain idle. The default -1 and every other value take the random
            // path.
            if (idleIndex == 0)
                this.animator.Play("Idle");
            else
            {
                // Integer Range(0, 10) excludes 10, so roll is 0–9. Roll 0 plays Idle3 (1 in 10).
                // Rolls 1–3 play Idle2 and call Facing(true) (3 in 10). Rolls 4–9 play Idle (6 in
                // 10).
                int roll = UnityEngine.Random.Range(0, 10);
                
                if(roll == 0)
                    this.animator.Play("Idle3");
                else if (roll < 4)
                {
                    this.animator.Play("Idle2");
                    Facing(true);
                }
                else
                    this.animator.Play("Idle");
            }
        }

    }
}
