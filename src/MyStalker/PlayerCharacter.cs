/*
 * Base behaviour for player characters: a melee attack that dashes to the enemy and knocks it
 * unconscious, a takedown that kills it, and two lock flags that keep these actions from
 * overlapping. Each action returns at once if a lock is held. Otherwise it locks the enemy, sets
 * its own flag, starts a DOTween move and clears the flag in the completion callback. Subclasses
 * override Attack and Dispose but reuse the flags, the lock methods and StartRandomMove.
 */
using UnityEngine;
using DG.Tweening;

namespace MyStalker {
    public class PlayerCharacter : Character {

        protected bool _lockedInDisposed = false;
        protected bool _lockedInAttack = false;
        public AudioClip attackSound;
        public AudioClip disposeSound;

        /// <summary>
        /// Gates random movement after the base Attack, AttackLvl1NLvl2 and Dispose; the subclass
        /// overrides restart movement without checking it.
        /// </summary>
        public bool isRandomMoveAfterAttack = true;

        public bool IsLockedInDisposed {
            get {
                return _lockedInDisposed;
            }
        }

        public bool IsLockedInAttack {
            get {
                return _lockedInAttack;
            }
        }

        /// <summary>
        /// The enemy's attackedPos is read once. The sound and the unconscious state are applied
        /// only when the 0.1s dash completes, and the attack lock is released after that.
        /// </summary>
        public virtual void Attack (EnemyCharacter enemy, bool ignoreDelay= false) {
            if (_lockedInAttack || _lockedInDisposed) {
                return;
            }

            StopAllAnimationAndMovement();
            enemy.Lock();
            LockInAttack();

            Debug.Log(gameObject.name + " Attack " + enemy.gameObject.name);
            ForceFacing(enemy);
            var attackPos = enemy.attackedPos.position;

            animator.Play("Attk");

            transform.DOMove(attackPos, 0.1f).OnComplete(() => {
                G.UI.PlaySound(attackSound);
                enemy.OnUnconcious("Unconcious");
                UnLockInAttack();

                if (isRandomMoveAfterAttack) {
                    StartRandomMove();
                }
            });

        }

        public virtual void AttackLvl1NLvl2 (EnemyCharacter enemy, bool ignoreDelay= false, System.Action onCompleteAttack = null) {
            if (_lockedInAttack || _lockedInDisposed) {
                return;
            }

            StopAllAnimationAndMovement();
            enemy.Lock();
            LockInAttack();

            Debug.Log(gameObject.name + " Attack " + enemy.gameObject.name);
            ForceFacing(enemy);
            var attackPos = enemy.attackedPos.position;

            animator.Play("Attk");

            transform.DOMove(attackPos, 0.1f).OnComplete(() => {
                G.UI.PlaySound(attackSound);
                // Stops this component's coroutines and kills tweens targeted at it before
                // applying the hit, so pending timed callbacks from earlier actions do not fire
                // afterwards. The optional callback runs last, after movement is restarted.
                StopAllCoroutines();
                this.DOKill();
                enemy.OnUnconcious("Unconcious");
                UnLockInAttack();

                if (isRandomMoveAfterAttack) {
                    StartRandomMove();
                }

                if (onCompleteAttack != null) {
                    onCompleteAttack();
                }
            });
        }

        public virtual void Dispose (EnemyCharacter enemy, System.Action onDisposeComplete = null) {
            if (_lockedInAttack || _lockedInDisposed) {
                return;
            }
            StopAllAnimationAndMovement();
            enemy.Lock();
            LockInDisposed();

            Idle();

            Debug.Log(gameObject.name + " Dispose " + enemy.gameObject.name);
            Facing(!enemy.facingLeft);
            var disposePos = enemy.attackedPos.position;

            transform.DOMove(disposePos, 0.3f).OnComplete(() => {
                animator.StopPlayback();
                G.UI.PlaySound(disposeSound);
                animator.Play("Dispose");
                enemy.OnDead3();

                // The dispose lock stays set during the 0.7s kill animation, so any Attack or
                // Dispose call in that window is ignored.
                StartCoroutine(WaitAndRun(0.7f, () => {
                    UnLockInDisposed();
                    if (isRandomMoveAfterAttack) {
                        StartRandomMove();
                    }
                    if (onDisposeComplete != null) {
                        onDisposeComplete();
                    }
                }));
            });
        }

        public override void StartRandomMove () {
            // Random movement is skipped entirely at display levels 1 and 2; otherwise a
            // RandomMove component must be on the same object.
            if (G.Profile.DisplayLevel == 1 || G.Profile.DisplayLevel == 2) {
                return;
            }
            GetComponent<RandomMove>().StartMoving();
        }

        public void LockInAttack () {
            _lockedInAttack = true;
        }

        public void UnLockInAttack () {
            _lockedInAttack = false;
        }

        public void LockInDisposed () {
            _lockedInDisposed = true;
        }

        public void UnLockInDisposed () {
            _lockedInDisposed = false;
        }
    }
}
