/*
 * Scripts two guided tutorials by chaining dialog lines from G.GM.tutorialTalks and tutorialTalks2
 * through nested ShowTut callbacks, so each line appears when the previous one closes. Each
 * tutorial first puts the main character back at mcInitialPos, blocks touch and UI buttons, then
 * hands back permission flags on G.UI step by step. The first continues through the dummy enemy's
 * unconscious and death callbacks and ends by saving the profile and starting normal gameplay. The
 * second advances when the UI calls NotifyStatusPanelState and NotifyUsePheromone, and ends by
 * resuming spawning and random movement.
 */
using System;
using UnityEngine;
using System.Collections;

namespace MyStalker {
	public class Tutorial : MonoBehaviour {
		
		public GameObject container;
		
		public Transform mcInitialPos;
		
		public Transform touchBelowPos1;
		public Transform touchBelowPos2;
		public Transform touchStatus;
		public Transform touchUsePheromone;
		public TutorialEnemy dummyEnemy;
		
		
		// Use this for initialization
		void Start () {
			
			
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		public void StartTutorial2(){
			G.GC.mc.transform.position = mcInitialPos.position;
			G.GC.mc.randomMoveFromStart = false;
			G.GC.mc.Facing(false);
			G.GC.mc.isRandomMoveAfterAttack = false;
			G.GC.mc.Idle2();
			G.GC.EnableTouchGameplay = false;
			G.Spawn.PauseSpawning();
			
			G.UI.isTutorial2Running = true;
			
			G.UI.isTutorialAllowClosingStatusPanel = false;
			G.UI.isTutorialAllowOpenStatusPanel = false;
			G.UI.isTutorialAllowUsingPheromone = false;
			
			G.UI.allowUIButtonInput = false;
			
			IngameSequence seq = G.GM.tutorialTalks2.Items[0];
			G.UI.ingameDialog.ShowTut(seq, delegate() {
				G.UI.isTutorialAllowOpenStatusPanel = true;
				G.UI.ingameDialog.ShowTut(G.GM.tutorialTalks2.Items[1], delegate() {
				});
			});
		}
		
		public void StartTutorial() {
			G.GC.mc.transform.position = mcInitialPos.position;
			G.GC.mc.randomMoveFromStart = false;
			G.GC.mc.Facing(false);
			G.GC.mc.isRandomMoveAfterAttack = false;
			G.GC.mc.Idle2();
			
			G.UI.isTutorialRunning = true;
			
			G.UI.allowUIButtonInput = false;
			dummyEnemy.onUnconciousFinished = OnTutorialEnemyUnconcious;
			dummyEnemy.onDeadFinished = OnTutorialEnemyDead;
			
			G.GC.EnableTouchGameplay = false;
			
			IngameSequence seq = G.GM.tutorialTalks.Items[0];
			G.UI.ingameDialog.ShowTut(seq, delegate() {
				G.UI.ingameDialog.ShowTut(G.GM.tutorialTalks.Items[1], delegate() {
					G.GC.EnableTouchGameplay = true;
					G.UI.ingameDialog.touchBelowGO.transform.position = touchBelowPos1.position;
					G.UI.ingameDialog.ShowTut(G.GM.tutorialTalks.Items[2], delegate() {
						
					});
				});
			});
			
		}
		
		public void NotifyStatusPanelState(int state) {
			if (state == 1) {
				IngameSequence seq = G.GM.tutorialTalks2.Items[2];
				G.UI.ingameDialog.ShowTut(seq, delegate() {
					G.UI.isTutorialAllowUsingPheromone = true;
					G.UI.ingameDialog.ShowTut(G.GM.tutorialTalks2.Items[3], delegate() {
						
					});
				});
			}
		}
		
		public void NotifyUsePheromone() {
			
			G.UI.allowUIButtonInput = false;
			G.GC.EnableTouchGameplay = false;
			
			G.UI.isTutorialAllowOpenStatusPanel = false;
			
			G.UI.ingameDialog.ShowTut(G.GM.tutorialTalks2.Items[4], delegate() {
				G.UI.ingameDialog.ShowTut(G.GM.tutorialTalks2.Items[5], delegate() {
					
					G.Spawn.ResumeSpawning();
					
					G.UI.allowUIButtonInput = true;
					G.GC.EnableTouchGameplay = true;
					
					G.UI.ingameDialog.Dismiss();
					G.Profile.FinishTutorial2();
					G.Profile.Save();
					
					G.UI.isTutorialRunning = false;
					G.UI.isTutorial2Running = false;
					G.UI.isTutorialAllowUsingPheromone = false;
					G.UI.allowUIButtonInput = true;
					G.Spawn.ResumeSpawning();
					
					G.GC.mc.StartRandomMove();
					G.GC.mc.randomMoveFromStart = true;
					RandomMove.ResumeAllRandomMove();
						
				});
			});

		}
		
		public void OnTutorialEnemyUnconcious() {
			G.GC.EnableTouchGameplay = false;
			
			
			DoWaitAndRun(0.5f, delegate() {
				G.GC.mc.Idle(0);	
			});
			G.UI.ingameDialog.ShowTut(G.GM.tutorialTalks.Items[3], delegate() {
				G.UI.ingameDialog.ShowTut(G.GM.tutorialTalks.Items[4], delegate() {
					G.UI.ingameDialog.ShowTut(G.GM.tutorialTalks.Items[5], delegate() {
						G.GC.EnableTouchGameplay = true;
						G.UI.ingameDialog.touchBelowGO.transform.position = touchBelowPos2.position;
						
						G.UI.ingameDialog.ShowTut(G.GM.tutorialTalks.Items[6], delegate() {
							
						});
					});
				});
			});
		}
		
		
		
		public void OnTutorialEnemyDead() {
			G.GC.EnableTouchGameplay = false;
			
			IngameSequence sequence = G.GM.tutorialTalks.Items[7];
			DoWaitAndRun(1.0f, delegate() {
				G.GC.mc.Idle2();
			});
			G.UI.PlaySound(G.UI.levelUpSound);
			G.UI.ingameDialog.ShowTut(sequence, delegate() {
				sequence = G.GM.tutorialTalks.Items[8];
				G.UI.ingameDialog.ShowTut(sequence, delegate() {
					sequence = G.GM.tutorialTalks.Items[9];
					G.UI.ingameDialog.ShowTut(sequence, delegate() {
						sequence = G.GM.tutorialTalks.Items[10];
						G.UI.ingameDialog.ShowTut(sequence, delegate() {
							sequence = G.GM.tutorialTalks.Items[11];
							G.UI.ingameDialog.ShowTut(sequence, delegate() {
								sequence = G.GM.tutorialTalks.Items[12];
								G.UI.ingameDialog.ShowTut(sequence, delegate() {
									sequence = G.GM.tutorialTalks.Items[13];
									G.GC.mc.WalkTo(mcInitialPos, 4.0f, delegate() {
										G.GC.mc.Idle2();
									});
									G.UI.ingameDialog.ShowTut(sequence, delegate() {
										G.UI.ingameDialog.Dismiss();
										
										G.GC.mc.DoWaitAndRun(1.0f, delegate() {
											container.SetActive(false);
											
											G.UI.ingameDialog.Dismiss();
											
											G.UI.TransitionFadeIn(delegate() {
												
												G.Profile.FinishTutorial();
												G.Profile.Save();
											
												G.UI.isTutorialRunning = false;
												G.UI.allowUIButtonInput = true;
												
												G.GC.CleanUpForNextLevel();
												G.GC.StartGameplay();
												
												DoWaitAndRun(1.0f, delegate() {
													G.UI.TransitionFadeOut();
												});
											});
										});
									});
								});
							});
						});
					});
				});
			});
		}
		
		
		/// <summary>
		/// Runs function after time seconds on a coroutine owned by this component; a null function
		/// is skipped.
		/// </summary>
		public void DoWaitAndRun(float time, Action function) {
			StartCoroutine(WaitAndRun(time, function));
		}
		
		protected IEnumerator WaitAndRun(float time, Action function) {
			yield return new WaitForSeconds (time);
			if (function != null) {
				function();
			}
		}
	}
}
