/*
 * Enemy that runs the base unconscious and death handling, then invokes optional callbacks so
 * Tutorial can continue its script at those moments.
 */
using System;
using UnityEngine;

namespace MyStalker {
	public class TutorialEnemy : EnemyCharacter {
		
		public Action onUnconciousFinished;
		public Action onDeadFinished;
		
		// Use this for initialization
		void Start () {
			
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		
		public override void OnUnconcious(string clipName) {
			base.OnUnconcious(clipName);
			
			if (onUnconciousFinished != null) {
				onUnconciousFinished();
			}
		}
		
		public override void OnDead3() {
			base.OnDead3();
			
			if (onDeadFinished != null) {
				onDeadFinished();
			}
		}
	}
}
