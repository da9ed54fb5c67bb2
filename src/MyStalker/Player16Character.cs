/*
 * Dispose dashes 0.3 s to attackedPos and plays the Dispose animation and sound. It then starts
 * the enemy's "DeadV8" death, with the zap sprite pushed behind the body.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace MyStalker
{
    public class Player16Character : PlayerCharacter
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
                // This puts the zap sprite one sorting step below the enemy sprite, so it draws
                // behind; for example, sprite order 5 gives zap order 4. It is set before OnDead,
                // so the death starts with the new order.
                enemy.zapSprite.sortingOrder = enemy.sprite.sortingOrder - 1;
                enemy.OnDead("DeadV8");
                StartCoroutine(WaitAndRun(0.7f, () =>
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
