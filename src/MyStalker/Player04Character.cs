/*
 * Moves a melee character onto its target: Attack dashes to the enemy's attackedPos and knocks it
 * out, and Dispose dashes there and kills it. Both return early while either lock flag is set.
 * Otherwise they stop the character's own motion, lock the enemy and take their own lock before
 * tweening, and they hand control back with StartRandomMove at the end.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace MyStalker
{
    public class Player04Character : PlayerCharacter
    {
        public override void Attack(EnemyCharacter enemy, bool ignoreDelay=false)
        {
            if (_lockedInAttack || _lockedInDisposed)
            {
                return;
            }

            StopAllAnimationAndMovement();
            enemy.Lock();
            LockInAttack();
            Debug.Log(this.gameObject.name + " Attack "+enemy.gameObject.name);

            ForceFacing(enemy);
            Vector3 attackPos = enemy.attackedPos.position;
            // A linear 0.1 s dash. The target is read once, so the tween ends where attackedPos
            // stood when Attack was called.
            transform.DOMove(attackPos, 0.1f).SetEase(Ease.Linear).OnComplete(() => 
            {
                // The attack lock is released as soon as the dash lands, before the knockout
                // animation and the WaitAndRun that restarts movement. A Dispose call is therefore
                // no longer refused by _lockedInAttack from this point.
                UnLockInAttack();
                Debug.Log(enemy.name+" unconcious");
                G.UI.PlaySound(attackSound);
                this.animator.Play("Attk");
                enemy.PlayAttackedSound();
                enemy.OnUnconcious("UnconciousV2");
                StartCoroutine(WaitAndRun(0.8f, () =>
                {
                    StartRandomMove();
                }));
            });

        }

        public override void Dispose(EnemyCharacter enemy, Action onDisposeComplete=null)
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
                enemy.OnDead("DeadV2");
                StartCoroutine(WaitAndRun(0.8f, () =>
                {
                    // The lock release, the random move and onDisposeComplete all sit in this
                    // WaitAndRun(0.8f) action, so the caller is notified only after the kill
                    // animation and the enemy's death have started.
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
