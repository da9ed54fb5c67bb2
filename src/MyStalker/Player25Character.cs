/*
 * Performs this player's takedown in place. No tween moves the player, so the kill animation, the
 * enemy's death animation and the sound all start at once, and only the 0.8s timer delays
 * releasing the dispose lock, restarting random movement and calling back.
 */
using UnityEngine;

namespace MyStalker {
    public class Player25Character : PlayerCharacter {

        public override void Dispose (EnemyCharacter enemy, System.Action onDisposeComplete = null) {
            if (_lockedInAttack || _lockedInDisposed) {
                return;
            }
            StopAllAnimationAndMovement();
            enemy.Lock();
            LockInDisposed();
            Idle();
            Debug.Log(gameObject.name + " Dispose " + enemy.gameObject.name);
            Facing(!enemy.facingLeft);

            animator.StopPlayback();
            animator.Play("Dispose");
            enemy.OnDead("DeadV17");
            G.UI.PlaySound(disposeSound);

            StartCoroutine(WaitAndRun(0.8f, () => {
                UnLockInDisposed();
                StartRandomMove();
                if (onDisposeComplete != null) {
                    onDisposeComplete();
                }
            }));
        }
    }
}
