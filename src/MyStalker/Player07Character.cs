/*
 * Throws a bomb. Attack is instant: it plays the attack animation and sound, knocks the enemy out
 * and releases its own lock within the same call. Dispose spawns a bomb at handPos and flies it
 * onto the enemy's sprite, where it becomes an explosion that grows. The enemy is killed when the
 * growth finishes. The character's own lock and onDisposeComplete are handled by a separate
 * WaitAndRun action that starts at impact.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace MyStalker
{
    public class Player07Character : PlayerCharacter
    {
        public Sprite explosionSprite;
        public GameObject bombPrefab;
        public Transform handPos;

        public override void Attack(EnemyCharacter enemy, bool ignoreDelay = false)
        {
            // Only the dispose lock is checked. The attack lock is taken and released inside this
            // call, so it is never left set by Attack.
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
            // The bomb travels here, not the character. The target is the enemy sprite's position,
            // captured now.
            Vector3 disposedPos = enemy.sprite.transform.position;
            GameObject bomb = NGUITools.AddChild(G.GC.gameplayRoot, bombPrefab);
            bomb.transform.position = handPos.transform.position;
            SpriteRenderer bombSprite = bomb.GetComponentInChildren<SpriteRenderer>(); 
            this.animator.Play("Dispose");
            bomb.transform.DOMove(disposedPos, 0.5f).OnComplete(() =>
            {
                bombSprite.sprite = explosionSprite;
                // The explosion starts at scale 15 and grows to 75 over 0.4 s, which is fivefold.
                // Only when that growth completes is the enemy killed with OnDead2 and the bomb
                // object destroyed.
                bombSprite.gameObject.transform.localScale = new Vector3(15, 15, 15);
                bombSprite.gameObject.transform.DOScale(new Vector3(75, 75, 75), 0.40f).OnComplete(()=>
                    {
                        enemy.OnDead2();
                        Destroy(bomb.gameObject);
                    });
                
                this.animator.StopPlayback();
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
