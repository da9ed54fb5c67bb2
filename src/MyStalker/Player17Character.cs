/*
 * Attack throws a meat object from the character to the enemy's position and knocks the enemy out
 * when it lands. Dispose does not move the character at all. It plays the Dispose animation in
 * place, raises the hook above the weapon in sorting order, and picks one of three deaths at
 * random; the rarest one uses its own sound.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace MyStalker
{
    public class Player17Character : PlayerCharacter
    {

        public GameObject meatPrefab;
        public AudioClip disposedSoundDove;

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
            Vector3 attackPos = enemy.transform.position;
            this.animator.Play("Attk");
            GameObject meat =  NGUITools.AddChild(this.gameObject, meatPrefab);
            meat.transform.position = this.transform.position;
            meat.transform.DOMove(attackPos, 0.3f).OnComplete(() =>
            {
                G.UI.PlaySound(attackSound);
                Destroy(meat);
                // This raises the enemy's weapon one sorting step above its sprite before the
                // knockout; for example, sprite 5 gives weapon 6.
                enemy.weaponObject.sortingOrder = enemy.sprite.sortingOrder + 1;
                enemy.OnUnconcious("UnconciousV5");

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
            this.animator.StopPlayback();
            this.animator.Play("Dispose");
            // The hook goes one step above the weapon. After an Attack that set the weapon to 6
            // over a sprite at 5, the hook becomes 7.
            enemy.hookObject.sortingOrder = enemy.weaponObject.sortingOrder + 1;
            // Random.value lies in [0, 1]. Up to 0.2 (about 20%) plays disposedSoundDove with
            // "DeadV12b". Above 0.2 up to 0.6 (about 40%) gives "DeadV12c", and the rest gives
            // "Dead12"; for example, 0.45 takes the middle branch.
            float roll = UnityEngine.Random.value;
            if (roll <= 0.2f)
            {
                G.UI.PlaySound(disposedSoundDove); 
                enemy.OnDead("DeadV12b");
            }
            else if (roll > 0.2f && roll <= 0.6f)
            {
                G.UI.PlaySound(disposeSound);
                enemy.OnDead("DeadV12c");
            } else {
                G.UI.PlaySound(disposeSound);
                enemy.OnDead("Dead12"); 
            };

            StartCoroutine(WaitAndRun(1.0f, () =>
            {
                UnLockInDisposed();
                StartRandomMove();
                if (onDisposeComplete != null)
                {
                    onDisposeComplete();
                }
            }));
        }
    }
}
