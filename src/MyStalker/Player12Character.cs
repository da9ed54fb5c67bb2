/*
 * Attack plays the attack sound and animation and knocks the enemy out within one call, releasing
 * its own lock before returning. Dispose starts the enemy's "DeadV6" death first. It then dashes
 * 0.3 s to attackedPos and plays its own Dispose animation and sound there.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace MyStalker
{
    public class Player12Character : PlayerCharacter
    {
        public override void Attack(EnemyCharacter enemy, bool ignoreDelay = false)
        {
            // Only the dispose lock is checked. The attack lock is set and cleared inside this
            // call, so it never refuses a later Attack.
            if (_lockedInDisposed)
            {
                return;
            }

            StopAllAnimationAndMovement();
            enemy.Lock();
            LockInAttack();
            Debug.Log(this.gameObject.name + " Attack " + enemy.gameObject.name);

            ForceFacing(enemy);

            G.UI.PlaySound(attackSound);
            this.animator.Play("Attk");
            enemy.OnUnconcious("Unconcious");

            UnLockInAttack();
            StartRandomMove();
        }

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
            // The enemy's death starts before the 0.3 s dash, so it plays while the character is
            // still moving. attackedPos was already read on the previous line.
            enemy.OnDead("DeadV6");

            transform.DOMove(disposedPos, 0.3f).OnComplete(() =>
            {   
                this.animator.StopPlayback();
                this.animator.Play("Dispose");
                G.UI.PlaySound(disposeSound);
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
