/*
 * A knife character with gameplay and cutscene variants. Attack and Attack4Cutscene throw a knife
 * from the character to the enemy's weaponPos and knock the enemy out on impact. Dispose and
 * Dispose4Cutscene move the character to weaponPos, then onto the enemy's own position, and kill
 * it there with "DeadV7". The gameplay versions take and release locks and restart random
 * movement. The cutscene versions skip the lock checks, the enemy lock and
 * StopAllAnimationAndMovement, and report back only through their callback.
 */
using System;
using UnityEngine;
using DG.Tweening;
 
namespace MyStalker
{
    public class Player15Character : PlayerCharacter
    {
        public GameObject knifePrefab;
        public Transform handPos;

        /// <summary>
        /// This method neither checks nor sets any lock, so it can run while a gameplay attack or
        /// dispose is in progress. onAttackComplete, if given, is invoked after the knockout.
        /// </summary>
        public void Attack4Cutscene(EnemyCharacter enemy, Action onAttackComplete)
        {
            ForceFacing(enemy);
            Vector3 attackPos = enemy.weaponPos.position;
            this.animator.Play("Attk");
            G.UI.PlaySound(attackSound);
            // The knife is parented to the character and placed at its world position. It is
            // tweened 0.3 s to weaponPos and destroyed on arrival.
            GameObject knife = NGUITools.AddChild(this.gameObject, knifePrefab);
            knife.transform.position = this.transform.position;
            knife.transform.DOMove(attackPos, 0.3f).OnComplete(() =>
            {
                Destroy(knife);
                enemy.OnUnconcious("UnconciousV3");

                if (onAttackComplete != null)
                {
                    onAttackComplete(); 
                }
            });
        }

        public override void Attack(EnemyCharacter enemy, bool ignoreDelay = false)
        {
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
            Vector3 attackPos = enemy.weaponPos.position;
            this.animator.Play("Attk");
            G.UI.PlaySound(attackSound);
            GameObject knife = NGUITools.AddChild(this.gameObject, knifePrefab);
            knife.transform.position = handPos.position;
            knife.transform.position = this.transform.position;
            
            knife.transform.DOMove(attackPos, 0.3f).OnComplete(() =>
            {
                Destroy(knife);
                enemy.OnUnconcious("UnconciousV3");
                // The attack lock stays set for the whole 0.3 s knife flight. It is released only
                // after the knockout.
                UnLockInAttack();
                StartRandomMove();
            });
        }

        /// <summary>
        /// The scripted version moves 2.2 s to weaponPos under Dispose_cutscene, then 0.2 s onto
        /// the enemy. The character's locks and random movement are left untouched.
        /// </summary>
        public void Dispose4Cutscene(EnemyCharacter enemy, Action onDisposeComplete = null)
        {
            Debug.Log(this.gameObject.name + " Dispose " + enemy.gameObject.name);
            Facing(!enemy.facingLeft);
            Vector3 attackPos = enemy.weaponPos.position; 
            Vector3 disposePos = enemy.transform.position;

            this.animator.Play("Dispose_cutscene");
            
            transform.DOMove(attackPos, 2.2f).OnComplete(() =>
            {
                this.animator.Play("DisposeV2");
                
               transform.DOMove(disposePos, 0.2f).OnComplete(() =>
               {
                   enemy.OnDead("DeadV7");
                   G.UI.PlaySound(disposeSound);

                   StartCoroutine(WaitAndRun(0.8f, () =>
                    {
                        if (onDisposeComplete != null)
                        {
                            onDisposeComplete();
                        }
                    }));
               }); 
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
            Vector3 attackPos = enemy.weaponPos.position;
            // Both targets are captured before any tweening. The two legs end where weaponPos and
            // the enemy stood when Dispose was called.
            Vector3 disposePos = enemy.transform.position;
            this.animator.Play("Dispose");
            transform.DOMove(attackPos, 0.5f).OnComplete(() =>
            {
                this.animator.Play("DisposeV2");

                // This 0.1 s second leg starts only when the 0.5 s approach completes. The enemy
                // dies at its end.
                transform.DOMove(disposePos, 0.1f).OnComplete(() =>
                {   
                    this.animator.StopPlayback();
                    enemy.OnDead("DeadV7");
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
            }); 
        }
    }
}
