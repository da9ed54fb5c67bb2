/*
 * Plays the two scripted endings, picked by G.Profile.DisplayLevel: one for level 15 and one for
 * level 26. StartCutscene blocks input, shows the container, puts the actors back at the positions
 * Start recorded, stores a finish callback and starts the walk-in. Each later step is chained
 * through walk callbacks, tween OnComplete handlers, dialog callbacks or DoWaitAndRun delays. Both
 * scenes end in a talk sequence that advances one item per NextSequence call. These share
 * _sequenceIndex, _isSequenceRunning and the cached callback, which runs once when the last item
 * has been passed.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace MyStalker
{

	public class EndingCutscene : MonoBehaviour
	{
	
		/// <summary>
		/// True for as long as container is active. StartCutscene activates it, and nothing in this
		/// class deactivates it again.
		/// </summary>
		public bool IsEndingCutsceneRunning
		{
			get
			{
				return container.activeSelf;
			}
		}

		public bool IsSequenceRunning
		{
			get
			{
				return _isSequenceRunning;
			}
		}

		
		/// <summary>
		/// Records the starting positions once so that ResetEnding can put every actor back before
		/// a replay. mom, fakeMomKnife, realMom and guy must already be assigned when Start runs.
		/// </summary>
		protected void Start()
		{
			_initialMomPos = mom.transform.position;
			_initialFakeMomKnifePos = fakeMomKnife.transform.position;
			_initialRealMomPos = realMom.transform.position;
			_initialGuyPos = guy.transform.position;
		}

		protected void ResetEnding()
		{
			// Unity's == null check is also true for a destroyed object, so a missing or destroyed
			// mom is rebuilt from momPrefab as a child of container.
			if (mom == null)
			{
				mom = NGUITools.AddChild(container, momPrefab).GetComponent<EnemyCharacter>();
				mom.gameObject.layer = 8;
			}
			mom.transform.position = _initialMomPos;
			fakeMomKnife.transform.position = _initialFakeMomKnifePos;
			realMom.transform.position = _initialRealMomPos;
			guy.transform.position = _initialGuyPos;
			// Index 0 is the resting pose. The level 15 path uses indices 0–1 and the level 26
			// path uses 0–5, so the array needs at least six entries.
			guySprite.sprite = guySprites[0];
			endingSequences.SetActive(false);
			endingSequencesLv26.SetActive(false);
			mainChat.SetActive(false);
			realMomChat.SetActive(false);
			fakeMomChat.SetActive(false);
			guyChat.SetActive(false);
		}

		/// <summary>
		/// Only levels 15 and 26 are handled. For any other level nothing moves, and input stays as
		/// StartCutscene left it.
		/// </summary>
		protected void MoveMCToPos1()
		{
			if (G.Profile.DisplayLevel == 15)
			{
				Player15Character player15Character = (Player15Character)G.GC.mc;
				// The steps are: walk to MCPos1, idle, face, wait 0.7 s, then hide endingObject.
				// After that, two branches run side by side. One shows the surprise marker 1.5 s
				// later. The other starts mom's walk, and when it finishes it hides the marker and
				// turns touch back on.
				player15Character.WalkTo(MCPos1, 3f, delegate
				{
					player15Character.Idle2();
					player15Character.Facing(false);
					player15Character.DoWaitAndRun(0.7f, delegate
					{
						G.UI.endingObject.gameObject.SetActive(false);
						DoWaitAndRun(1.5f, delegate
						{
							player15Character.Idle(0);
							suprise.SetActive(true);
						});
						mom.WalkTo(momWalkToPos, 6f, delegate
						{
							mom.Idle(0);
							suprise.SetActive(false);
							G.GC.EnableTouchGameplay = true;
						});
					});
				});
			}
			else if (G.Profile.DisplayLevel == 26)
			{
				MoveMCToPosLv26();
			}
		}

		/// <summary>
		/// Touch is off during the attack so that a second tap cannot start another one. It is
		/// turned back on after the dialog is shown.
		/// </summary>
		public void Ending1TapToAttack()
		{
			Player15Character player15Character = (Player15Character)G.GC.mc;
			G.GC.EnableTouchGameplay = false;
			player15Character.Attack4Cutscene(mom, delegate
			{
				player15Character.Idle(0);
				G.UI.ingameDialog.Show(_dialog[0], "1_6", 2f, true, 45);
				G.GC.EnableTouchGameplay = true;
			});
		}

		public void Ending1TapToDispose()
		{
			Player15Character player15Character = (Player15Character)G.GC.mc;
			G.GC.EnableTouchGameplay = false;
			// The guy's 2.2 s run and the dispose animation run in parallel. The guy only changes
			// to sprite 1 half a second after his tween ends.
			guy.transform.DOMove(guyRunToPos.position, 2.2f).OnComplete(delegate
			{
				DoWaitAndRun(0.5f, delegate
				{
					guy.GetComponent<SpriteRenderer>().sprite = guySprites[1];
				});
			});
			// After the dispose: the sister sprite is shown at once, sister2 2 s later, and the
			// ending sequence starts 2 s after that, so 4 s in total. The skin-change component
			// and the animator are destroyed before the sprites are assigned directly.
			player15Character.Dispose4Cutscene(mom, delegate
			{
				G.UI.StopMusic();
				UnityEngine.Object.Destroy(player15Character.sprite.gameObject.GetComponent<CharacterSkinChange>());
				UnityEngine.Object.Destroy(player15Character.animator);
				player15Character.sprite.sprite = sister;
				G.UI.PlaySound(G.UI.talkFrameSound, 0.5f);
				G.UI.ingameDialog.Show(_dialog[1], "Main1", 2f, true, 32);
				DoWaitAndRun(2f, delegate
				{
					player15Character.sprite.sprite = sister2;
					G.UI.PlaySound(G.UI.talkFrameSound, 0.5f);
					G.UI.ingameDialog.Show(_dialog[2], "Main1", 2f, true, 32);
					DoWaitAndRun(2f, delegate
					{
						ShowEndingSequence();
					});
				});
			});
		}

		/// <summary>
		/// Resets the index to 0 and shows the first item right away, so _sequenceIndex is 1 when
		/// this returns.
		/// </summary>
		protected void ShowEndingSequence()
		{
			G.Ad.ShowIconAd(false, true);
			endingSequences.SetActive(true);
			_isSequenceRunning = true;
			G.UI.PlayMusic("ending");
			_sequenceIndex = 0;
			ShowNextSequence();
		}

		/// <summary>
		/// Each call shows the item at _sequenceIndex and then advances. For example, with three
		/// items, calls 1–3 show items 0–2 and call 4 finishes: it restores UI button input, runs
		/// the cached callback once, clears it and ends the sequence. An item that is neither Top
		/// nor Bottom still uses up a call.
		/// </summary>
		public void ShowNextSequence()
		{
			if (_sequenceIndex >= G.GM.endingTalks.Items.Length)
			{
				G.UI.allowUIButtonInput = true;
				if (_cachedOnFinishCutscene != null)
				{
					_cachedOnFinishCutscene();
				}
				_cachedOnFinishCutscene = null;
				_isSequenceRunning = false;
				return;
			}
			EndingTalkItem endingTalkItem = G.GM.endingTalks.Items[_sequenceIndex];
			// The font size is applied even when the item goes to the top chat, but it only
			// changes the bottom label.
			SetBottomChatLabelFontSize(endingTalkItem.FontSize);
			if (endingTalkItem.Top)
			{
				ShowTopChat(endingTalkItem.Text);
			}
			else if (endingTalkItem.Bottom)
			{
				ShowBottomChat(endingTalkItem.Text);
			}
			_sequenceIndex++;
		}

		public void SetBottomChatLabelFontSize(int size = 0)
		{
			// 0 means no size was given and falls back to 32.
			if (size == 0)
			{
				bottomChatLabel.fontSize = 32;
			}
			else
			{
				bottomChatLabel.fontSize = size;
			}
		}

		public void ShowTopChat(string text)
		{
			// The text data holds a literal backslash-n pair, which is turned into a real line
			// break before trimming.
			text = text.Replace("\\n", Environment.NewLine).Trim();
			shaderBottom.SetActive(false);
			shaderTop.SetActive(true);
			topChat.SetActive(true);
			topChatLabel.text = text;
			bottomChat.SetActive(false);
		}

		public void ShowBottomChat(string text)
		{
			text = text.Replace("\\n", Environment.NewLine).Trim();
			shaderBottom.SetActive(true);
			shaderTop.SetActive(false);
			bottomChat.SetActive(true);
			bottomChatLabel.text = text;
			topChat.SetActive(false);
		}

		/// <summary>
		/// Call this before any tap handler or NextSequence. It replaces any earlier finish
		/// callback without running it.
		/// </summary>
		public void StartCutscene(Action onFinishCutscene)
		{
			G.UI.allowUIButtonInput = false;
			G.GC.EnableTouchGameplay = false;
			container.SetActive(true);
			ResetEnding();
			_cachedOnFinishCutscene = onFinishCutscene;
			MoveMCToPos1();
		}

		public void DoWaitAndRun(float time, Action function)
		{
			// The coroutine belongs to this component, so Unity stops it if this GameObject is
			// deactivated before the delay ends.
			StartCoroutine(WaitAndRun(time, function));
		}

		protected IEnumerator WaitAndRun(float time, Action function)
		{
			yield return new WaitForSeconds(time);
			if (function != null)
			{
				function();
			}
		}

		protected void MoveMCToPosLv26()
		{
			Player26Character player26Character = (Player26Character)G.GC.mc;
			// The 4 s dialog starts at the same moment as the walk to MCPos2. The walk then
			// continues to MCPos1.
			G.UI.ingameDialog.Show(_dialog26[0], "RealMom", 4f, true, 38);
			player26Character.WalkTo(MCPos2, 3f, delegate
			{
				player26Character.WalkTo(MCPos1, 0.75f, delegate
				{
					player26Character.Idle2();
					player26Character.Facing(false);
					// After a 1 s pause, three things run side by side: the surprise marker at 2.5
					// s, the second dialog at 3.5 s, and realMom's walk. When the walk ends it
					// hides the marker and turns touch back on.
					player26Character.DoWaitAndRun(1f, delegate
					{
						G.UI.endingObject.gameObject.SetActive(false);
						DoWaitAndRun(2.5f, delegate
						{
							player26Character.Idle(0);
							suprise.SetActive(true);
						});
						DoWaitAndRun(3.5f, delegate
						{
							G.UI.ingameDialog.Show(_dialog26[1], "1_6", 3f, true, 36);
						});
						realMom.WalkTo(momWalkToPos, 5f, delegate
						{
							realMom.Idle(0);
							suprise.SetActive(false);
							G.GC.EnableTouchGameplay = true;
						});
					});
				});
			});
		}

		public void AttackRealMomScene()
		{
			guySprite.sprite = guySprites[2];
			// The guy runs to 30 units right of guyRunToPos, in world space.
			Vector3 position = guyRunToPos.position + new Vector3(30f, 0f, 0f);
			// The guy's tween and the attack run at the same time. Only the attack callback moves
			// the scene on.
			guy.transform.DOMove(position, 2f);
			G.UI.ingameDialog.Show(_dialog26[2], "1_6", 2f, true, 42);
			G.GC.EnableTouchGameplay = false;
			((Player26Character)G.GC.mc).Attack4Cutscene(realMom, delegate
			{
				G.UI.PlaySound(guardSound, 0.5f);
				guySprite.sprite = guySprites[0];
				UnityEngine.Object.Destroy(G.GC.mc.sprite.GetComponent<CharacterSkinChange>());
				G.GC.mc.sprite.sprite = mc26Suprise;
				// A duration of 0 is passed together with a callback, so SequenceAfterGuard starts
				// from the dialog's callback and not on a timer.
				G.UI.ingameDialog.Show(_dialog26[3], "SecEndMain", 0f, false, 32, delegate
				{
					SequenceAfterGuard();
				});
			});
		}

		/// <summary>
		/// Every step is started by the previous dialog callback or tween completion. The knife
		/// actor walks to local x 195 in 2 s, a dialog plays, then the knife and the guy slide to x
		/// 120 and x 85 in 0.5 s. The guy's tween is the one that continues the chain: he jumps to
		/// guyJumpPos, drops onto realMom, changes sprite, and 1 s later the level 26 sequence
		/// begins.
		/// </summary>
		private void SequenceAfterGuard()
		{
			guySprite.sprite = guySprites[5];
			G.UI.ingameDialog.Show(_dialog26[4], "1_4b", 0f, false, 32, delegate
			{
				G.UI.ingameDialog.Show(_dialog26[5], "SecEndMain", 0f, false, 32, delegate
				{
					G.UI.ingameDialog.Dismiss();
					fakeMomKnife.GetComponent<Animator>().Play("MomWithKnife_Walk");
					fakeMomKnife.transform.DOLocalMoveX(195f, 2f).OnComplete(delegate
					{
						guySprite.sprite = guySprites[0];
						fakeMomKnife.GetComponent<Animator>().Play("MomWithKnife_Idle");
						G.UI.ingameDialog.Show(_dialog26[6], "1_6b", 0f, false, 32, delegate
						{
							G.UI.StopMusic();
							fakeMomKnife.transform.DOLocalMoveX(120f, 0.5f);
							guy.transform.DOLocalMoveX(85f, 0.5f).OnComplete(delegate
							{
								G.UI.ingameDialog.Dismiss();
								G.UI.PlaySound(G.GC.mc.attackSound, 0.5f);
								guySprite.sprite = guySprites[3];
								Vector3 position = guyJumpPos.position;
								// realMom's position is read before the 0.5 s jump starts and is
								// then used as the landing point.
								Vector3 guyLyingPos = realMom.transform.position;
								guy.transform.DOMove(position, 0.5f).OnComplete(delegate
								{
									guy.transform.DOMove(guyLyingPos, 0.1f).OnComplete(delegate
									{
										guySprite.sprite = guySprites[4];
										DoWaitAndRun(1f, delegate
										{
											DoShowEndingSequenceLv26();
											Debug.Log("Show Show Ending Sequence");
										});
									});
								});
							});
						});
					});
				});
			});
		}

		public void DoShowEndingSequenceLv26()
		{
			StartCoroutine(ShowEndingSequenceLv26());
		}

		/// <summary>
		/// The surprise background stays up for 3 s. _isSequenceRunning is only set after that
		/// wait, so NextSequence ignores taps during it.
		/// </summary>
		protected IEnumerator ShowEndingSequenceLv26()
		{
			endingSequencesLv26.SetActive(true);
			G.UI.PlayMusic("ending");
			G.Ad.ShowIconAd(false, true);
			surpriseBackgroud.SetActive(true);
			yield return new WaitForSeconds(3f);
			surpriseBackgroud.SetActive(false);
			_isSequenceRunning = true;
			_sequenceIndex = 0;
			ShowNextSequenceEnding2();
		}

		/// <summary>
		/// Works like ShowNextSequence over endingTalks2, but picks the speaker by checking Main,
		/// then RealMom, then FakeMom, then Guy, and leaves the font size alone.
		/// </summary>
		public void ShowNextSequenceEnding2()
		{
			if (_sequenceIndex >= G.GM.endingTalks2.Items.Length)
			{
				G.UI.allowUIButtonInput = true;
				if (_cachedOnFinishCutscene != null)
				{
					_cachedOnFinishCutscene();
				}
				_cachedOnFinishCutscene = null;
				_isSequenceRunning = false;
				return;
			}
			EndingTalkItem endingTalkItem = G.GM.endingTalks2.Items[_sequenceIndex];
			if (endingTalkItem.Main)
			{
				ShowMainChat(endingTalkItem.Text);
			}
			else if (endingTalkItem.RealMom)
			{
				ShowRealMomChat(endingTalkItem.Text);
			}
			else if (endingTalkItem.FakeMom)
			{
				ShowFakeMomChat(endingTalkItem.Text);
			}
			else if (endingTalkItem.Guy)
			{
				ShowGuyChat(endingTalkItem.Text);
			}
			_sequenceIndex++;
		}

		public void ShowMainChat(string text)
		{
			text = text.Replace("\\n", Environment.NewLine).Trim();
			// Every speaker method turns off the other three bubbles, so only one bubble is
			// visible at a time.
			mainChat.SetActive(true);
			realMomChat.SetActive(false);
			fakeMomChat.SetActive(false);
			guyChat.SetActive(false);
			mainChatLabel.text = text;
		}

		public void ShowRealMomChat(string text)
		{
			text = text.Replace("\\n", Environment.NewLine).Trim();
			mainChat.SetActive(false);
			realMomChat.SetActive(true);
			fakeMomChat.SetActive(false);
			guyChat.SetActive(false);
			realMomChatLabel.text = text;
		}

		public void ShowFakeMomChat(string text)
		{
			text = text.Replace("\\n", Environment.NewLine).Trim();
			mainChat.SetActive(false);
			realMomChat.SetActive(false);
			fakeMomChat.SetActive(true);
			guyChat.SetActive(false);
			fakeMomChatLabel.text = text;
		}

		public void ShowGuyChat(string text)
		{
			text = text.Replace("\\n", Environment.NewLine).Trim();
			mainChat.SetActive(false);
			realMomChat.SetActive(false);
			fakeMomChat.SetActive(false);
			guyChat.SetActive(true);
			guyChatLabel.text = text;
		}

		/// <summary>
		/// Ignores the call until a sequence is running. For a level other than 15 or 26 it only
		/// plays the sound.
		/// </summary>
		public void NextSequence()
		{
			if (IsSequenceRunning)
			{
				G.UI.PlaySound(G.UI.talkFrameSound, 0.5f);
				if (G.Profile.DisplayLevel == 15)
				{
					ShowNextSequence();
				}
				else if (G.Profile.DisplayLevel == 26)
				{
					ShowNextSequenceEnding2();
				}
			}
		}

		public const float ENDING_SEQUENCE_FRAME_TIME = 3f;

		public GameObject container;

		public Transform MCPos1;

		public Transform MCPos2;

		public Transform guyJumpPos;

		public GameObject momPrefab;

		/// <summary>
		/// Can be replaced by ResetEnding with a new instance made from momPrefab.
		/// </summary>
		public EnemyCharacter mom;

		public GameObject fakeMomKnife;

		public EnemyCharacter realMom;

		public Transform momWalkToPos;

		public Transform guyRunToPos;

		public GameObject guy;

		public SpriteRenderer guySprite;

		public Sprite[] guySprites;

		public Sprite sister;

		public Sprite sister2;

		public Sprite mc26Suprise;

		public GameObject endingSequences;

		public GameObject shaderTop;

		public GameObject shaderBottom;

		public GameObject topChat;

		public GameObject bottomChat;

		public GameObject suprise;

		public UILabel topChatLabel;

		public UILabel bottomChatLabel;

		public GameObject endingSequencesLv26;

		public GameObject surpriseBackgroud;

		public GameObject mainChat;

		public GameObject fakeMomChat;

		public GameObject realMomChat;

		public GameObject guyChat;

		public UILabel mainChatLabel;

		public UILabel realMomChatLabel;

		public UILabel fakeMomChatLabel;

		public UILabel guyChatLabel;

		public AudioClip guardSound;

		private bool _isSequenceRunning;

		/// <summary>
		/// Shared by both sequences. It is reset to 0 when either one starts.
		/// </summary>
		private int _sequenceIndex;

		private Vector3 _initialMomPos;

		private Vector3 _initialFakeMomKnifePos;

		private Vector3 _initialRealMomPos;

		private Vector3 _initialGuyPos;

		/// <summary>
		/// Holds the callback passed to StartCutscene. It is cleared as soon as it has run.
		/// </summary>
		private Action _cachedOnFinishCutscene;

		/// <summary>
		/// Level 15 lines: index 0 is shown after the attack, and 1 and 2 during the dispose chain.
		/// </summary>
		private string[] _dialog = new string[]
		{
			"母ちゃん･･･！？\n･･や、やめろ･･･",
			"････っ！？\nあ、あぁ…うう。。",
			"い、いや･･･いやあぁぁぁぁ！！"
		};

		/// <summary>
		/// Level 26 lines, indices 0–6, used in the order the scene reaches them.
		/// </summary>
		private string[] _dialog26 = new string[]
		{
			"やめなさい！",
			"あの人は！…俺の本当の母ちゃん･･･！？\n･･や、やめろ･･･",
			"やめろーーーー！！",
			"････っ！？お、お兄ちゃん！！\n・・・わたし、いったい何をして…",
			"ったく、やっと目を覚ましたか。\nあやうく母ちゃんに怪我させるとこだったじゃねぇか",
			"わ、わたし、なんてこと・・・、お兄ちゃんゴメン…",
			"え！？オカンっ！？\n母ちゃん！！危ないっっ！！"
		};
	}

}
