/*
 * Attack sends a dart from the character to the enemy's weaponPos and knocks the enemy out on
 * arrival. Dispose dashes to attackedPos and starts the "DeadV11" death. Each keeps its lock from
 * the start of the call until the end of its sequence.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace MyStalker
{
    public class Player20Character : PlayerCharacter
    {

        public GameObject dartPrefab;

        public override void Attack(EnemyCharacter enemy, bool ignoreDelay = false)
        {
            // Only the dispose lock blocks an attack. A second Attack during the 0.3 s dart flight
            // is accepted and throws another dart.
            if (_lockedInDisposed)
            {
                return;
            }

            StopAllAnimationAndMovement();
            enemy.Lock();
            LockInAttack();
            Idle();
            ForceFacing(enemy);
            
            Vector3 attackPos = enemy.weaponPos.position;
            this.animator.Play("Attk");
            G.UI.PlaySound(attackSound);
            GameObject dart =  NGUITools.AddChild(this.gameObject, dartPrefab);
            dart.transform.position = this.transform.position;
            
            dart.transform.DOMove(attackPos, 0.3f).OnComplete(() =>
            {
                // The knockout is applied before the dart is destroyed and before the lock is
                // released. Only the attack sound at release plays; no sound plays on arrival.
                enemy.OnUnconcious("Unconcious");
                Destroy(dart);
                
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
                    enemy.OnDead("DeadV11");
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
