/*
 * Drives a 2D character by playing idle and walk states on its Animator, facing left or right by
 * rotating the transform, and tweening it toward targets with DOTween. It also starts or stops a
 * sibling RandomMove component. Awake caches the Animator that every animation method uses, and
 * Start begins random movement when randomMoveFromStart is set. Lock and UnLock toggle a flag that
 * other code reads through IsLockedInAnimation, and helpers delay actions by coroutine, Invoke or
 * tween callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace MyStalker
{
    // Đối tượng quái, đồng tử, Player. Một character có thể random movetro
    public class Character : MonoBehaviour
    {
        protected bool _locked = false;
        protected bool _unconcious = false;
        protected bool _moving = false;

        public IEnumerator randomMoveCoroutine;

        [HideInInspector]
        public Animator animator;
        public bool randomMoveFromStart = true;

        public SpriteRenderer sprite;
        public CharacterData characterData;
        public bool facingLeft = false;
        /// <summary>
        /// Guards _locked so that Lock, UnLock and IsLockedInAnimation read and write it under the
        /// same monitor.
        /// </summary>
        private object thisLock = new object();

        public bool IsLockedInAnimation
        {
            get  { lock (thisLock) return _locked; }
        }


        public bool IsUnconcious
        {
            get { return _unconcious; }
        }

        private void Awake()
        {
            animator = this.GetComponent<Animator>();
        }

        // Use this for initialization
        virtual public void Start()
        {
            // Expects a RandomMove component on the same object, since StartRandomMove calls it
            // without a null check.
            if (randomMoveFromStart)
                StartRandomMove();
        }

        private void Update()
        {
        }

        //idlle index chuyen sang khong random
        virtual public void Idle(int idleIndex = -1)
        {
            // Any index other than 0, including the default -1, takes the random branch.
            if (idleIndex == 0) //idle0
                animator.Play("Idle");
            else //random idle
            {
                // The integer Random.Range excludes its upper bound, so roll is 0 to 3 and Idle2
                // plays one time in four.
                int roll = Random.Range(0, 4);

                if (roll == 0)
                    animator.Play("Idle2");
                else
                    animator.Play("Idle");
            }
        }

        virtual public void Idle2()
        {
            animator.Play("Idle2");
        }

        virtual public void Walk()
        {
            animator.Play("Walk");
        }

        //----------- COMPONENT QUẢN LÝ RANDOM MOVE ----
        virtual public void StartRandomMove()
        {
            GetComponent<RandomMove>().StartMoving();
        }

        public void StopRandomMove()
        {
            var moveComponent = GetComponent<RandomMove>();

            if (moveComponent != null)
                moveComponent.StopMoving();
        }

        public void RemoveRandomMoveComponent()
        {
            var moveComponent = GetComponent<RandomMove>();

            if (moveComponent != null)
                Destroy(moveComponent);
        }
        //force cancel update sor layer tu tim
        public void ForceSortLayer(int sortOrder)
        {
            // Turns off the automatic sorter on the sprite first, so it does not overwrite the
            // fixed order on later frames.
            sprite.GetComponent<UpdateSortLayer>().enabled = false;
            sprite.sortingOrder = sortOrder;
        }
        //--------------------------------------------
        public void StopAllAnimationAndMovement()
        {
            StopRandomMove();
            // Pauses, rather than kills, every tween on this transform, such as those started by
            // WalkTo or WalkToX.
            transform.DOPause();
        }

        public void Facing(bool isLeft)
        {
            facingLeft = isLeft;

            // A Y rotation of 0 shows the sprite facing left; 180 mirrors it to face right.
            if (isLeft)
                transform.rotation = Quaternion.Euler(new Vector3(0, 0));
            else
                transform.rotation = Quaternion.Euler(new Vector3(0, 180));
        }

        public void Lock()
        {
            lock (thisLock)
                _locked = true;
        }

        public void UnLock()
        {
            lock (thisLock)
                _locked = false;
        }

        public void ForceFacing(Character character)
        {
            if (character.transform.position.x < transform.position.x)
            {
                Facing(true);
            }
            else
                Facing(false);

            // After this character turns toward the other one, the other is turned the opposite
            // way so the two face each other.
            character.Facing(!facingLeft);
        }

        public void DestroyCollider()
        {
            BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
            if (boxCollider != null)
                Destroy(boxCollider);
        }

        public void ScheduleAutoDestroy(float time = 5)
        {
            // Invoke finds AutoDestroy by name, so renaming that method stops the delayed destroy.
            Invoke("AutoDestroy", time);
        }

        public void AutoDestroy()
        {
            Destroy(gameObject);
        }

        //Move function
        public void WalkToX(Transform toPos, float duration, System.Action onComplete = null)
        {
            animator.Play("Walk");

            // When both x values are equal, the character faces right.
            if (transform.position.x > toPos.position.x)
                Facing(true);
            else Facing(false);

            // Only x is tweened at a constant speed; the Walk state keeps playing after arrival
            // unless onComplete changes it.
            transform.DOMoveX(toPos.position.x, duration)
                     .SetEase(Ease.Linear)
                     .OnComplete(() =>
            {
                if (onComplete != null)
                    onComplete();
            });
        }

        //Move function
        public void WalkTo(Transform toPos, float duration, System.Action onComplete = null)
        {
            animator.Play("Walk");

            if (transform.position.x > toPos.position.x)
                Facing(true);
            else Facing(false);

            transform.DOMove(toPos.position, duration)
                     .SetEase(Ease.Linear)
                     .OnComplete(() =>
             {
                 if (onComplete != null)
                     onComplete();
             });
        }

        //-------------------- COMMON CHARACTER FUNCTION -------------
        public void DoWaitAndRun(float time, System.Action function)
        {
            StartCoroutine(WaitAndRun(time, function));
        }

        /// <summary>
        /// Waits the given seconds; a null function makes this a plain delay.
        /// </summary>
        protected IEnumerator WaitAndRun(float time, System.Action function)
        {
            yield return new WaitForSeconds(time);
            if (function != null)
                function();
        }
    }
}
