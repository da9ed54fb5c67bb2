/*
 * Gives this player a random knife throw, three randomly chosen takedowns and helpers for a
 * scripted scene. Attack and the takedowns use the base lock flags: each sets its flag before the
 * first tween and clears it only in the last callback, so a takedown cannot start while either one
 * is running. Every takedown ends by killing the enemy, waiting 0.8s, then restarting random
 * movement and calling back.
 */
using DG.Tweening;
using UnityEngine;

namespace MyStalker {

    public class Player26Character : PlayerCharacter {

        public AudioClip chandelierSound;
        public AudioClip jumpSound;

        /// <summary>
        /// In Attack only indices 0 to 2 map to an unconscious animation, and DisposeV3 always
        /// throws index 1, so at least two entries are needed.
        /// </summary>
        public GameObject[] knifePrefabs;
        public GameObject chandelierPrefab;

        public Transform handPos;

        public override void Attack (EnemyCharacter enemy, bool ignoreDelay = false) {
            if (_lockedInDisposed) {
                return;
            }
            StopAllAnimationAndMovement();
            enemy.Lock();
            LockInAttack();
            Idle();
            Debug.Log(gameObject.name + " Attack " + enemy.gameObject.name);
            ForceFacing(enemy);
            var attackPos = enemy.weaponPos.position;

            animator.Play("Attk");
            G.UI.PlaySound(attackSound);

            // Integer Random.Range excludes the upper bound, so with three prefabs the index is 0,
            // 1 or 2. It is kept so the landing callback plays the reaction for that knife; any
            // higher index plays none, but the lock is still cleared.
            var knifeIndex = Random.Range(0, knifePrefabs.Length);
            var knife = NGUITools.AddChild(gameObject, knifePrefabs[knifeIndex]);
            knife.transform.position = handPos.position;
            knife.transform.DOMove(attackPos, 0.3f).OnComplete(() => {
                Destroy(knife);

                switch (knifeIndex) {
                    case 0:
                        enemy.OnUnconcious("UnconciousV3b");
                        break;
                    case 1:
                        enemy.OnUnconcious("UnconciousV3c");
                        break;
                    case 2:
                        enemy.OnUnconcious("UnconciousV3d");
                        break;
                }

                UnLockInAttack();

                StartRandomMove();
            });
        }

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
            // Random.value lies in [0, 1], so each branch gets roughly a third. For example, a
            // roll of 0.5 fails the first test and passes the second, so DisposeV2 runs.
            var roll = Random.value;
            if (roll <= 0.33f) {
                DisposeV1(enemy, onDisposeComplete);
            } else if (roll > 0.33f && roll <= 0.66f) {
                DisposeV2(enemy, onDisposeComplete);
            } else {
                DisposeV3(enemy, onDisposeComplete);
            }
        }

        /// <summary>
        /// A two-step dash: over 0.5s to the enemy's weapon point with the Dispose animation, then
        /// a 0.1s lunge to the enemy's position with DisposeV2, where the kill and the dispose
        /// sound happen. Both points are read before the first tween starts.
        /// </summary>
        private void DisposeV1 (EnemyCharacter enemy, System.Action onDisposeComplete) {
            var weaponPos = enemy.weaponPos.position;
            var disposePos = enemy.transform.position;

            animator.Play("Dispose");
            transform.DOMove(weaponPos, 0.5f).OnComplete(() => {
                animator.Play("DisposeV2");
                transform.DOMove(disposePos, 0.1f).OnComplete(() => {
                    animator.StopPlayback();
                    enemy.OnDead("DeadV7");
                    G.UI.PlaySound(disposeSound);

                    StartCoroutine(WaitAndRun(0.8f, () => {
                        UnLockInDisposed();
                        StartRandomMove();
                        if (onDisposeComplete != null) {
                            onDisposeComplete();
                        }
                    }));
                });
            });
        }

        private void DisposeV2 (EnemyCharacter enemy, System.Action onDisposeComplete) {
            // The jump peak is 700 units above the starting position. Only the jump sound plays;
            // there is no dispose sound on landing.
            var jumpPos = transform.position + new Vector3(0, 700, 0);
            var disposePos = enemy.transform.position;

            animator.Play("DisposeV7");

            G.UI.PlaySound(jumpSound);

            transform.DOLocalMove(jumpPos, 0.5f).OnComplete(() => {
                transform.DOMove(disposePos, 0.4f).OnComplete(() => {
                    animator.StopPlayback();
                    enemy.OnDead("DeadV7");
                    StartCoroutine(WaitAndRun(0.8f, () => {
                        UnLockInDisposed();
                        StartRandomMove();
                        if (onDisposeComplete != null) {
                            onDisposeComplete();
                        }
                    }));
                });
            });
        }

        /// <summary>
        /// The knife is aimed 700 units above the enemy's hookObject. There a chandelier is spawned
        /// as a child of the enemy and dropped onto the hook point over 0.8s, so the kill lands
        /// 1.1s after the throw.
        /// </summary>
        private void DisposeV3 (EnemyCharacter enemy, System.Action onDisposeComplete) {
            var chandelierPos = enemy.hookObject.transform.position + new Vector3(0, 700, 0);
            var disposePos = enemy.hookObject.transform.position;

            animator.Play("Attk");

            var knife = NGUITools.AddChild(gameObject, knifePrefabs[1]);
            knife.transform.position = transform.position;

            G.UI.PlaySound(chandelierSound);

            knife.transform.DOMove(chandelierPos, 0.3f).OnComplete(() => {
                Destroy(knife);
                var chandelier = NGUITools.AddChild(enemy.gameObject, chandelierPrefab);
                chandelier.transform.position = chandelierPos;

                chandelier.transform.DOMove(disposePos, 0.8f).OnComplete(() => {
                    Destroy(chandelier);
                    animator.StopPlayback();
                    enemy.OnDead("DeadV7");

                    StartCoroutine(WaitAndRun(0.8f, () => {
                        UnLockInDisposed();
                        StartRandomMove();
                        if (onDisposeComplete != null) {
                            onDisposeComplete();
                        }
                    }));
                });

            });

        }

        /// <summary>
        /// A scripted move that leaves the lock flags untouched. The animator is turned off so the
        /// sprite swaps loaded from Resources show directly. The player glides over 2s to a point
        /// offset by (-30, 50) from the enemy's second attack point, then drops 65 units, ending at
        /// (-30, -15) from it, before showing the final frame and calling back.
        /// </summary>
        public void Attack4Cutscene (EnemyCharacter enemy, System.Action onAttackComplete) {
            var attackPos = enemy.attackedPos2.position + new Vector3(-30, 50, 0);
            var disposePos = attackPos + new Vector3(0, -65, 0);

            animator.enabled = false;
            sprite.sprite = Resources.Load<Sprite>("Textures/Characters/MC/main26_6");
            transform.DOLocalMove(attackPos, 2).OnComplete(() => {
                sprite.sprite = Resources.Load<Sprite>("Textures/Characters/MC/main26_7");
                transform.DOLocalMove(disposePos, 0.3f).OnComplete(() => {
                    sprite.sprite = Resources.Load<Sprite>("Textures/Characters/MC/main26_1");

                    if (onAttackComplete != null) {
                        onAttackComplete();
                    }
                });
            });
        }

        public void CutScenceIdle () {
            animator.Play("Idle3");
        }
    }
}
