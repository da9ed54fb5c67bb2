/*
 * Shows one character's collection profile and handles every button on that page. ShowInfo is the
 * entry point: it stores the type and id, caches the character data, and fills the labels,
 * picture, stars and two picture-unlock buttons from whether the character is unlocked and, for
 * types other than 0, its kill count. The left and right buttons replace the id and call ShowInfo
 * again. The share and unlock-picture handlers read the type, id and cached data that ShowInfo
 * leaves behind, so ShowInfo must run before them.
 */
using System;
using System.Threading;
using UnityEngine;

namespace MyStalker
{
	public class ProfileScreen : MonoBehaviour
	{
		#region Additional Var
        public GameObject	container;
		/// <summary>
		/// Current character; id must be a numeric string because the left and right buttons pass
		/// it through int.Parse, and type 0, 1 and any other value select the MC, Enemy and Generic
		/// key prefixes.
		/// </summary>
		public string		id;
		public int 			type;
		public UILabel		nameLabel;
		public UILabel		attack1Label;
		public UILabel		attack2Label;
		public UILabel		killCountLabel;
		public UILabel		descLabel;
		public UITexture	picture;
		public UITexture 	bg;
		/// <summary>
		/// ShowInfo uses bgPrefab1 for type 1 and bgPrefab2 for every other type.
		/// </summary>
		public Texture2D	bgPrefab1;
		public Texture2D	bgPrefab2;

		public Stars 		rarityStars;
		public Stars 		stalkerStars;
		/// <summary>
		/// Write-only: setting it redraws rarityStars in gold for that many slots, and there is no
		/// stored value to read back.
		/// </summary>
		public int 		    Rarity
        {
            set
            {
                rarityStars.DisplayStar(value, true);
            }
        }
        /// <summary>
        /// Write-only like Rarity, but drawn with the non-gold (magenta) star.
        /// </summary>
        public int 		    StalkerRating
        {
            set
            {
                stalkerStars.DisplayStar(value, false);
            }
        }

        public PictureLockButton	unlock1;
		public PictureLockButton	unlock2;
        /// <summary>
        /// Cached by ShowInfo and read by the unlock-picture handlers for its Book; it is null
        /// until ShowInfo has run.
        /// </summary>
        private CharacterData       data;
        /// <summary>
        /// Slot (1 or 2) of the unlock picture opened last, so the save button writes the file
        /// under the matching suffix.
        /// </summary>
        public int                  stalkerNoForSSaveImage;
        #endregion

        
        #region Unity Functions

        // Use this for initialization
        void Start ()
		{
		}
		
		// Update is called once per frame
		void Update()
		{

        }

        #endregion
        
        #region Button Callback
        /// <summary>
        /// Refuses to share a locked character or when the Facebook app package has no launch
        /// intent, each with an alert; otherwise it saves the book texture as a PNG and hands its
        /// path and the composed text to SocialConnector.
        /// </summary>
        public void OnFacebookClick()
        {
            if (!G.Profile.IsCharacterUnlocked(type, id))
            {
                NativeAlert.Show(string.Empty, Language.Get("Enemy_CannotFB", "Alert"), Language.Get("Yes", "CommonStrings"), () => { });
                return;
            }

            if (!IsAppInstalled("com.facebook.katana"))
            {
                NativeAlert.Show(string.Empty, "Facebook app is not installed", "OK", () => { });
                return;
            }

            // Buttons are disabled before sharing so repeated taps can't start another post;
            // Invoke finds DelayEnableUI by name after two seconds, so renaming that method breaks
            // the re-enable.
            G.UI.EnableUIButton (false);
			Invoke ("DelayEnableUI", 2f);

            CharacterData data = G.Profile.GetCharacterData(type, id);
            Texture2D texture = Resources.Load<Texture2D> ("Textures/Collection/book" + data.Book);
			// The key prefix follows the data's own Type, e.g. Type 1 with ID 7 gives Enemy_7,
			// which is looked up in the CharacterName table.
			string nameKey = string.Empty;
			if (data.Type == 0)
			{
				nameKey = "MC_" + data.ID;
			}
			else if (data.Type == 1)
			{
				nameKey = "Enemy_" + data.ID;
			}
			else
			{
				nameKey = "Generic_" + data.ID;
			}
            
            string msg = G.Profile.DefaultShareText;
            // The file is named after the book, e.g. Book 12 gives 12.png, and the returned path
            // is what gets attached.
            string path = GameMaster.SaveTextureToFile(texture, data.Book + ".png");
            // The default share text is followed by the localized template, with rarity and the
            // localized name as its first and second format arguments.
            SocialConnector.PostMessage (SocialConnector.ServiceType.Facebook, msg + string.Format(Language.Get("SocialNewFoundShare", "CommonStrings"), data.Rarity, Language.Get(nameKey, "CharacterName")), string.Empty, path);
        }

		/// <summary>
		/// Same flow as the Facebook share, checking the Twitter package and holding the buttons
		/// for only half a second.
		/// </summary>
		public void OnTweeterClick()
		{
            if (!G.Profile.IsCharacterUnlocked(type, id))
            {
                NativeAlert.Show(string.Empty, Language.Get("Enemy_CannotTweet", "Alert"), Language.Get("Yes", "CommonStrings"),() => { });
                return;
            }

            if (!IsAppInstalled("com.twitter.android"))
            {
                NativeAlert.Show(string.Empty, "Twitter app is not installed", "OK", () => { });
                return;
            }

            G.UI.EnableUIButton (false);
			Invoke ("DelayEnableUI", 0.5f);

            CharacterData data = G.Profile.GetCharacterData(type, id);
            Texture2D texture = Resources.Load<Texture2D> ("Textures/Collection/book" + data.Book);
			string nameKey = string.Empty;
			if (data.Type == 0)
			{
				nameKey = "MC_" + data.ID;
			}
			else if (data.Type == 1)
			{
				nameKey = "Enemy_" + data.ID;
			}
			else
			{
				nameKey = "Generic_" + data.ID;
			}
            
            string msg = G.Profile.DefaultShareText;
            string path = GameMaster.SaveTextureToFile(texture, data.Book + ".png");
            SocialConnector.PostMessage (SocialConnector.ServiceType.Twitter, msg + string.Format (Language.Get ("SocialNewFoundShare", "CommonStrings"), data.Rarity, Language.Get (nameKey, "CharacterName")), string.Empty, path);
        }

		public void OnBackButtonClick()
		{
			G.UI.OpenScreen((int)ScreenType.Book);
		}

		public void OnLeftButtonClick()
		{
			// The current id is passed as a number and the returned id string replaces it before
			// ShowInfo redraws the page.
			id = G.Profile.NearestUnlockedCharacterToTheLeft (type, int.Parse (id));
			ShowInfo(type, id);
		}

		public void OnRightButtonClick()
		{
			id = G.Profile.NearestUnlockedCharacterToTheRight (type, int.Parse (id));
            ShowInfo(type, id);
		}

        /// <summary>
        /// Opens picture 1 through the UI when its button is unlocked; otherwise the alert fills
        /// the condition text with the shown name and Unlock1, the kill count ShowInfo compares
        /// against.
        /// </summary>
        public void ShowUnlockPicture1()
        {
            stalkerNoForSSaveImage = 1;
			if (!unlock1.IsLock)
            {
                G.UI.ShowUnlockPic (data.Book, 1);
            }
            else
            {
                // This fresh lookup shadows the cached field; both come from the same type and id.
                CharacterData data = G.Profile.GetCharacterData(type, id);
                NativeAlert.Show(string.Empty, string.Format (Language.Get ("Enemy_UnlockCondition", "Alert"), nameLabel.text, data.Unlock1), Language.Get("Yes", "CommonStrings"), () => { });
            }
        }

        
        public void ShowUnlockPicture2()
        {
             stalkerNoForSSaveImage = 2;
            if (!unlock2.IsLock)
            {
                G.UI.ShowUnlockPic (data.Book, 2);
            }
            else
            {
                CharacterData data = G.Profile.GetCharacterData(type, id);
                NativeAlert.Show(string.Empty, string.Format (Language.Get ("Enemy_UnlockCondition", "Alert"), nameLabel.text, data.Unlock2), Language.Get("Yes", "CommonStrings"), () => { });
            }
        }

        /// <summary>
        /// Saves whatever texture the UI's unlock-picture sprite shows, which must be a Texture2D
        /// for the cast, e.g. book 12 slot 2 becomes 12_2.jpg, then passes the same name under
        /// persistentDataPath to the Android gallery with title 12_2.
        /// </summary>
        public void SaveUnlockPic(string bookId, int lockNo)
        {
            GameMaster.SaveTextureToFile((Texture2D) G.UI.unlockPictureSprite.mainTexture, bookId + "_" + lockNo + ".jpg");
            EtceteraAndroid.saveImageToGallery(Application.persistentDataPath + "/" + bookId + "_" + lockNo + ".jpg", bookId + "_" + lockNo);

            NativeAlert.Show(string.Empty, Language.Get("SaveImage", "Alert"), Language.Get("Yes", "CommonStrings"), () => { });
        }

        /// <summary>
        /// Combines the book cached by ShowInfo with the slot set by the last ShowUnlockPicture
        /// call.
        /// </summary>
        public void UnlockPicSaveButton_OnClick()
        {
            SaveUnlockPic(this.data.Book, stalkerNoForSSaveImage);
        }

        #endregion

        #region functions

        /// <summary>
        /// Redraws the whole page for one character, and also records type and id for the other
        /// handlers.
        /// </summary>
        public void ShowInfo (int inType, string inId)
		{
            container.SetActive(true);

			string prefix = string.Empty;
			type = inType;
			id = inId;
			if (inType == 0)
			{
				prefix = "MC";
			}
			else if (inType == 1)
			{
				prefix = "Enemy";
			}
			else
			{
				prefix = "Generic";
			}

            // bg may be unassigned, in which case the background is left as it is.
            if (bg != null)
            {
                if (inType == 1)
                {
                    bg.mainTexture = bgPrefab1;
                }
                else
                {
                    bg.mainTexture = bgPrefab2;
                }
            }

            CharacterData data = G.Profile.GetCharacterData(inType, inId);
            this.data = data;
            // Picture size is fixed per character: type 0 ids 23 and 24 get 214x214 and 214x266,
            // and everything else gets 214x249; the id is compared as a string, so "023" would not
            // match.
            if (inType == 0 && id == "23")
            {
                picture.width = 214;
                picture.height = 214;
            }
            else if(inType == 0 && id == "24")
            {
                picture.width = 214;
                picture.height = 266;
            }
            else 
            {
                picture.width = 214;
                picture.height = 249;
            }

            // Locked characters show placeholders and the Locked variant of the book texture
            // (book12Locked for Book 12), yet their rarity and rating stars are still drawn.
            if (!G.Profile.IsCharacterUnlocked (inType, inId))
            {
                nameLabel.text = "???";
                descLabel.text = "???";
                // Type 0 profiles show two attacks; every other type shows a kill count instead,
                // which reads 0 while locked.
                if (inType == 0)
                {
                    attack1Label.text = "???";
                    attack2Label.text = "???";
                }
                else 
                {
                    killCountLabel.text = "0";
                }
                picture.mainTexture = Resources.Load<Texture2D>("Textures/Collection/book" + data.Book + "Locked");
                Rarity = data.Rarity;
                StalkerRating = data.StalkerRate;

                // Both unlock buttons are shown and forced locked, and are hidden again when
                // Unlock1 is 0.
                unlock1.Show();
                unlock2.Show();
                unlock1.Lock();
                unlock2.Lock();

                if (data.Unlock1 == 0)
                {
                    unlock1.Hide();
                    unlock2.Hide();
                }
            }
            else
            {
                picture.mainTexture = Resources.Load<Texture2D> ("Textures/Collection/book" + data.Book);
                nameLabel.text = Language.Get(prefix + "_" +id, "CharacterName");
                // Localized descriptions hold line breaks as a literal backslash-n; these become
                // real newlines and the result is trimmed.
                descLabel.text = Language.Get(prefix + "_" +id, "CharacterDesc").Replace("\\n", System.Environment.NewLine).Trim () ;

                // Type 0 characters never show the unlock buttons.
                if (inType == 0)
                {
                    attack1Label.text = Language.Get(prefix + "_" +id, "CharacterAttack1");
                    attack2Label.text = Language.Get(prefix + "_" +id, "CharacterAttack2");
                    unlock1.Hide();
                    unlock2.Hide();
                }
                else
                {
                    // The kill count is read with the data's own Type and ID rather than the
                    // arguments.
                    int killcount = G.Profile.GetKillCount(data.Type, data.ID);
                    killCountLabel.text = killcount.ToString();

                    // An Unlock1 of 0 means the character has no unlock pictures. Otherwise each
                    // button opens once the kill count reaches its threshold: with Unlock1 10,
                    // Unlock2 30 and 15 kills, picture 1 opens and picture 2 stays locked.
                    if (data.Unlock1 == 0)
                    {
                        unlock1.Hide();
                        unlock2.Hide();
                    }
                    else
                    {
                        unlock1.Show();
                        unlock2.Show();
                        if (killcount >= data.Unlock1)
                        {
                            unlock1.UnLock();
                        }
                        else
                        {
                            unlock1.Lock();
                        }

                        if (killcount >= data.Unlock2)
                        {
                            unlock2.UnLock();
                        }
                        else
                        {
                            unlock2.Lock();
                        }
                    }
                }

                Rarity = data.Rarity;
                StalkerRating = data.StalkerRate;
            }
        }

        /// <summary>
        /// Called by name through Invoke from both share handlers.
        /// </summary>
        public void DelayEnableUI()
        {
            G.UI.EnableUIButton (true);
        }

        /// <summary>
        /// Asks Android's package manager, reached via JNI from Unity's current activity, for the
        /// package's launch intent; a null intent and an exception during the call both give false.
        /// </summary>
        public bool IsAppInstalled(string bundleID){
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
            
            Debug.Log(" ********LaunchOtherApp ");
            AndroidJavaObject launchIntent = null;
            try
            {
                launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
            }
            catch (Exception ex)
            {
                Debug.LogError("exception"+ex.Message);
            }

            if(launchIntent == null)
                return false;

            return true;
        }
        #endregion
    }
}
