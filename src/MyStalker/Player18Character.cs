/*
 * Attack shoots an arrow that is spawned at the character and flies 0.2 s to the enemy's position.
 * On arrival it plays burnSound, is destroyed and knocks the enemy out with "UnconciousV4", and
 * only then is the attack lock released. Dispose dashes 0.3 s to attackedPos, plays the Dispose
 * animation and sound, and starts the "DeadV9" death.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace MyStalker
{
    public class Player18Character : PlayerCharacter
    {
        public GameObject arrowPrefab;
        public AudioClip burnSound;
        public override void Attack(EnemyCharacter enemy, bool ignoreDelay = false)
        {
            // Only the dispose lock blocks an attack, so a new Attack is accepted while an earlier
            // arrow is still in flight.
            if (_lockedInDisposed)
            {
                return;
            }

            StopAllAnimationAndMovement();
            enemy.Lock();
            LockInAttack();
            Idle();
            Debug.Log(this.gameObject.name + " Attack " + enemy.gameObject.name);

            ForceFacing(enemy);
            Vector3 attackPos = enemy.transform.position;
            this.animator.Play("Attk");
            // attackSound plays at release and burnSound on impact, so the two sounds are 0.2 s
            // apart.
            G.UI.PlaySound(attackSound);

            GameObject arrow = NGUITools.AddChild(this.gameObject, arrowPrefab);
            arrow.transform.position = this.transform.position;

            arrow.transform.DOMove(attackPos, 0.2f).OnComplete(() =>
            {
                G.UI.PlaySound(burnSound);
                Destroy(arrow);
                enemy.OnUnconcious("UnconciousV4");

                UnLockInAttack();
                StartRandomMove();
            });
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
            transform.DOMove(disposedPos, 0.3f).OnComplete(() =>
            {
                this.animator.StopPlayback();
                G.UI.PlaySound(disposeSound);
                this.animator.Play("Dispose");
                enemy.OnDead("DeadV9");
                // The lock release, random move and onDisposeComplete wait on this 0.7 action,
                // which is started after the animation, sound and death.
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
