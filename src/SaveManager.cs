using System;
using System.IO;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

using EasyStorage;

namespace MagneticWars
{
    /// <summary>
    /// This class handles the loading and saving of game progress.
    /// </summary>
    class SaveManager
    {
        /// <summary>
        /// Update advances this state machine by at most one step per call, and only while the
        /// Guide is hidden. Message-box states stay put until their callback sets the next state.
        /// </summary>
        private enum ManagerState
        {
            CheckIfSignedIn, 
            ShowSignIn,
            WaitingForSignIn,
            ShowProfileReselect,
            PromptForSaveDevice,
            ShowSignedOutMessage,
            ShowSignedInMessage,
            ShowChangedProfileMessage,
            Waiting
        }

        private const string highScoreContainerName = "MagneticWars - Highscores";
        private const string highscoreFileName = "highscores.xml";

        private const string gameProgressFileName = "progress.xml";

        private EasyStorage.SharedSaveDevice sharedSaveDevice;
        private string gameProgressContainerName;

        /// <summary>
        /// Starting in Waiting keeps Update idle until Initialize has run.
        /// </summary>
        private ManagerState state = ManagerState.Waiting;

        private Gamer signedOutGamer;

        private readonly XmlSerializer highscoresSerializer = new XmlSerializer(typeof(Highscores));
        private readonly XmlSerializer gameProgressSerializer = new XmlSerializer(typeof(GameProgress));

        ScreenManager screenManager;

        public PlayerIndex PlayerIndex { get; private set; }
        public Highscores Highscores { get; private set; }
        public GameProgress GameProgress { get; private set; }

        public bool IsInitialized
        {
            get
            {
                return (Highscores != null) && (GameProgress != null);
            }
        }

        public bool HasValidStorageDevice
        {
            get
            {
                return ((sharedSaveDevice != null) && (sharedSaveDevice.HasValidStorageDevice));
            }
        }

        public bool SelectedProfile { get; private set; }

        #region Initialization
        // Constructs a new SaveManager
        public SaveManager(ScreenManager screenManager)
        {
            this.screenManager = screenManager;

            EasyStorageSettings.SetSupportedLanguages(EasyStorage.Language.English);

            // These are static events, so they fire for every player; each handler filters on
            // PlayerIndex.
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);
            SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
        }

        // We do not want to show the storage Device selector from the constructor.
        // This could cause problems. So instead we use this function.
        public void Initialize(PlayerIndex playerIndex)
        {
            // Replaces the device from any earlier call, so only one SharedSaveDevice sits in
            // Game.Components. The handlers below are attached to the fresh instance.
            if (sharedSaveDevice != null)
            {
                screenManager.Game.Components.Remove(sharedSaveDevice);
            }
            sharedSaveDevice = new SharedSaveDevice();
            screenManager.Game.Components.Add(sharedSaveDevice);

            sharedSaveDevice.DeviceSelected +=
                (object s, EventArgs e) => DeviceSelected();

            // Answering Prompt makes the storage library ask the user again instead of quietly
            // going on without a device. The user's choice comes back through
            // DeviceReselectPromptClosed.
            sharedSaveDevice.DeviceSelectorCanceled +=
                (object s, SaveDeviceEventArgs e) =>
                    e.Response = SaveDeviceEventResponse.Prompt;

            sharedSaveDevice.DeviceDisconnected +=
                (object s, SaveDeviceEventArgs e) =>
                    e.Response = SaveDeviceEventResponse.Prompt;

            sharedSaveDevice.DeviceReselectPromptClosed +=
                (object s, SaveDevicePromptEventArgs e) =>
                    DeviceReselectPromptClosed(e);

            SelectedProfile = true;

            PlayerIndex = playerIndex;

            // Clearing both makes IsInitialized false until a device is chosen and loading
            // completes, or the user goes on without one.
            GameProgress = null;
            Highscores = null;

            // The state is set last; the sign-in flow starts on the next Update, not from inside
            // this call.
            state = ManagerState.CheckIfSignedIn;
        }
        #endregion

        #region Update
        public void Update(GameTime gameTime)
        {
            // When the Guide is already open, the state is left as it is, so the same step is
            // simply retried on a later Update.
            try
            {
                // The guide can never be visible, otherwise we risk showing two at once.
                if (!Guide.IsVisible)
                {
                    // Do stuff. UpdateState can only change the state by one step every time.
                    switch (state)
                    {
                        case ManagerState.CheckIfSignedIn:
                            CheckIfSignedIn();
                            break;
                        case ManagerState.ShowSignIn:
                            ShowSignIn();
                            break;
                        case ManagerState.WaitingForSignIn:
                            WaitingForSignIn();
                            break;
                        case ManagerState.ShowProfileReselect:
                            ShowProfileReselect();
                            break;
                        case ManagerState.PromptForSaveDevice:
                            PromptForSaveDevice();
                            break;
                        case ManagerState.ShowSignedOutMessage:
                            ShowSignedOutMessage();
                            break;
                        case ManagerState.ShowSignedInMessage:
                            ShowSignedInMessage();
                            break;
                        case ManagerState.ShowChangedProfileMessage:
                            ShowChangedProfileMessage();
                            break;
                    }
                }
            }
            catch (GuideAlreadyVisibleException)
            {
                // Do not set state to "Waiting".
            }
        }

        /// <summary>
        /// Next step. Check if a profile has been selected. If not,
        /// display the sign-in screen.
        /// </summary>
        private void CheckIfSignedIn()
        {
            // No profile selected, let's ask the user to select one.
            if (SignedInGamer.SignedInGamers[PlayerIndex] == null)
            {
                state = ManagerState.ShowSignIn;
            }

            // Already a profile selected. Directly prompt for device.
            else
            {
                SetContainerName();
            }
        }

        /// <summary>
        /// The sign-in screen will be shown.
        /// </summary>
        void ShowSignIn()
        {
            Guide.ShowSignIn(1, false);
            state = ManagerState.WaitingForSignIn;
        }

        /// <summary>
        /// Wait until the Guide is no longer visible to check if the user signed in.
        /// </summary>
        private void WaitingForSignIn()
        {
            if (SignedInGamer.SignedInGamers[PlayerIndex] != null)
            {
                SetContainerName();
            }

            // User didn't sign in. Show the profile reselection screen.
            else
            {
                state = ManagerState.ShowProfileReselect;
            }
        }

        /// <summary>
        /// The user did not select a profile. Ask if he wants to
        /// contin without a profile or select one.
        /// </summary>
        private void ShowProfileReselect()
        {
            // The state is not changed here. The open message box keeps Guide.IsVisible true, so
            // Update skips every step until ReselectPromptCallback chooses the next state. Button
            // 0 is the default.
            Guide.BeginShowMessageBox(PlayerIndex, 
                Strings.reselectProfileTitle, 
                Strings.reselectProfileMessage, 
                new string[] { "Yes. Select new profile.", "No. Continue without profile." }, 0,
                MessageBoxIcon.None,
                ReselectPromptCallback, null);
        }

        /// <summary>
        /// Callback to handle results from the profile reselect prompt
        /// </summary>
        private void ReselectPromptCallback(IAsyncResult result)
        {
            int? response = Guide.EndShowMessageBox(result);

            // The prompt was dismissed without a choice.
            if (!response.HasValue)
            {
                state = ManagerState.Waiting;
                // This is the only place SelectedProfile becomes false. No device is prompted for,
                // so Highscores and GameProgress stay null and IsInitialized stays false.
                SelectedProfile = false;
            }

            // User has selected to reselect a profile
            else if (response.Value == 0)
            {
                // Button 0 is "Yes. Select new profile."
                state = ManagerState.ShowSignIn;
            }

            // User has decided to continue as guest.
            else
            {
                // With no gamer at PlayerIndex, SetContainerName picks the shared guest container.
                SetContainerName();
            }
        }

        /// <summary>
        /// Prompts the user for a StorageDevice
        /// </summary>
        private void PromptForSaveDevice()
        {
            sharedSaveDevice.PromptForDevice();

            // Moving to Waiting stops the device selector from being reopened every frame. Loading
            // starts from the DeviceSelected event.
            state = ManagerState.Waiting;
        }

        /// <summary>
        /// If the user is not signed in, he will be sent to the main menu screen.
        /// This because the user may otherwise "lose" purchases, unlockables and settings.
        /// </summary>
        private void ShowSignedOutMessage()
        {
            Guide.BeginShowMessageBox(PlayerIndex,
                Strings.playerSignedOutTitle,
                Strings.playerSignedOutMessage,
                new string[] { "Ok." }, 0,
                MessageBoxIcon.None,
                null, null);

            // The screen change happens at once, without waiting for the player to press "Ok."
            LoadingScreen.Load(screenManager, false, null, new StartScreen());

            state = ManagerState.Waiting;
        }

        /// <summary>
        /// When the user signs in, he is asked whether to return to the start screen
        /// or to continue playing.
        /// </summary>
        private void ShowSignedInMessage()
        {
            Guide.BeginShowMessageBox(PlayerIndex, 
                Strings.playerSignedInTitle,
                Strings.playerSignedInMessage, 
                new string[] { "Yes. Return to the start screen.", "No. Continue playing." }, 0,
                MessageBoxIcon.None,
                SignedInMessageCallback, null);
        }

        /// <summary>
        /// If the user changed to another profile, he will be sent to the start screen.
        /// </summary>
        private void ShowChangedProfileMessage()
        {
            Guide.BeginShowMessageBox(PlayerIndex,
                Strings.playerChangedProfileTitle,
                Strings.playerChangedProfileMessage,
                new string[] { "Ok." }, 0,
                MessageBoxIcon.None,
                null, null);
            LoadingScreen.Load(screenManager, false, null, new StartScreen());

            state = ManagerState.Waiting;
        }

        /// <summary>
        /// Callback to handle results from the sign in message
        /// </summary>
        private void SignedInMessageCallback(IAsyncResult result)
        {
            int? response = Guide.EndShowMessageBox(result);

            // Only button 0 returns to the start screen. Dismissing the box or picking "Continue
            // playing" leaves the player where they were.
            if (response.HasValue)
            {
                // User has decided to return to the main menu
                if (response.Value == 0)
                {
                    LoadingScreen.Load(screenManager, false, null, new StartScreen());
                }
            }

            // Continue from where the player was before.
            state = ManagerState.Waiting;
        }
        #endregion

        #region Container Name
        /// <summary>
        /// This sets the name of the profile container. The two containers are:
        /// Game progress. Each player has ones and since Game Progress can be saved
        /// and loaded even if the player is not signed in, the container name will
        /// vary based on the signed in user.
        /// Highscore. This is one global file, thus a constant name.
        /// </summary>
        void SetContainerName()
        {

            Gamer signedInGamer = SignedInGamer.SignedInGamers[PlayerIndex];
            if (signedInGamer != null)
            {
                // Each gamertag gets its own progress container; for a gamertag X this gives
                // "MagneticWars - Data of X". All guests share one container, and the highscore
                // container is constant and shared by every profile.
                gameProgressContainerName = "MagneticWars - Data of " + signedInGamer.Gamertag;
            }
            else
            {
                gameProgressContainerName = "MagneticWars - Guest Data";
            }

            // Every path, guests included, goes on to the device prompt.
            state = ManagerState.PromptForSaveDevice;
        }
        #endregion

        #region Event handler
        /// <summary>
        /// Notice that this method is only called to this instance, i.e. if player 1
        /// signs out of his account, this method will only be called once (for player 1).
        /// However if this object is initialized for player 2 as well, this method
        /// will not be called for that object instance.
        /// </summary>
        private void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            // Ignore if the event is not for the player this Manager is handling.
            if (e.Gamer.PlayerIndex == PlayerIndex)
            {
                // If this manager does not have any valid storage, then we ignore it.
                if (HasValidStorageDevice)
                {
                    // If the game state is "Paused" or "Active":
                    if (screenManager.GameState != GameState.Inactive)
                    {
                        // Let the player know that he's no longer playing with his profile.
                        if (state == ManagerState.Waiting)
                        {
                            // signedOutGamer is recorded only when the sign-out message is queued.
                            // SignedIn compares the next gamertag against it to spot a profile
                            // change.
                            state = ManagerState.ShowSignedOutMessage;
                            signedOutGamer = e.Gamer;
                        }
                        // The user signed in while Guide not visible, stop displaying message.
                        else if (state == ManagerState.ShowSignedInMessage)
                        {
                            // A sign-out arriving while the sign-in message is still pending
                            // cancels that message, and nothing is shown.
                            state = ManagerState.Waiting;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Notice that this method is only called to this instance, i.e. if player 1
        /// signs in to his account, this method will only be called once (for player 1).
        /// However if this object is initialized for player 2 as well, this method
        /// will not be called for that object instance.
        /// </summary>
        private void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
            // Ignore if the event is not for the player this Manager is handling.
            if (e.Gamer.PlayerIndex == PlayerIndex)
            {
                // The active screen manager gamestate is either "Paused" or "Active":
                if (screenManager.GameState != GameState.Inactive)
                {
                    // Let the player know that he's playing with his profile now.
                    if (state == ManagerState.Waiting)
                    {
                        state = ManagerState.ShowSignedInMessage;
                    }
                    // A different profile signed in than the one that signed out.
                    else if (signedOutGamer != null && signedOutGamer.Gamertag != e.Gamer.Gamertag)
                    {
                        state = ManagerState.ShowChangedProfileMessage;
                    }
                    // The user signed out while Guide not visible, stop displaying message.
                    else if (state == ManagerState.ShowSignedOutMessage)
                    {
                        state = ManagerState.Waiting;
                    }
                }
            }
        }

        /// <summary>
        /// This event handler will be used from within Update, while the Guide is not visible.
        /// </summary>
        private void DeviceReselectPromptClosed(SaveDevicePromptEventArgs e)
        {

            // The user has canceled the device selection screen and wants to
            // Continue without a device. This will still allow high scores to
            // be stored in memory for easy restart etc, but will not be saved
            // to the disk
            if (!e.ShowDeviceSelector)
            {
                // Only missing objects are created, so data already in memory is kept. Nothing
                // reaches disk, because HasValidStorageDevice is false here.
                if (Highscores == null)
                {
                    CreateHighscores();
                }
                if (GameProgress == null)
                {
                    CreateGameProgress();
                }
            }

            // If e.ShowDeviceSelector is true, we don't have to do anything.
            // This will automatically prompt the user to select a new device.
        }

        /// <summary>
        /// This event handler is called when the user
        /// selects a device, or when load or save is complete
        /// </summary>
        private void DeviceSelected()
        {
            // Each load falls back to a fresh object on its own, so a failed highscore load does
            // not block loading progress.
            LoadHighscores();
            LoadGameProgress();
        }
        #endregion

        #region Load highscores
        /// <summary>
        /// Load Highscores
        /// </summary>
        private void LoadHighscores()
        {
            bool Loaded = false;
            if (sharedSaveDevice.HasValidStorageDevice)
            {
                try
                {
                    // Load returns false or throws when the file is missing or unreadable. Either
                    // way a fresh object is created below.
                    Loaded = sharedSaveDevice.Load(highScoreContainerName, highscoreFileName,
                        DeserializeHighscore);
                }
                catch
                {
                }
            }

            // Create highscore file if load failed.
            if (!Loaded)
            {
                CreateHighscores();
            }
        }

        /// <summary>
        /// Create new highscore object when loading progress failed.
        /// </summary>
        private void CreateHighscores()
        {
            // Sized by GameSettings.NumberOfLevels, so it always matches the current level count.
            Highscores = new Highscores(GameSettings.NumberOfLevels);
        }
        #endregion

        #region Load game progress
        /// <summary>
        /// Load game progress
        /// </summary>
        private void LoadGameProgress()
        {
            bool Loaded = false;
            if (sharedSaveDevice.HasValidStorageDevice)
            {
                try
                {
                    Loaded = sharedSaveDevice.Load(gameProgressContainerName, gameProgressFileName,
                        DeserializeGameProgress);
                }
                catch
                {
                }
            }

            // Create game progress if load failed.
            if (!Loaded)
            {
                CreateGameProgress();
            }
        }

        /// <summary>
        /// Create new game progress object when loading progress failed.
        /// </summary>
        private void CreateGameProgress()
        {
            GameProgress = new GameProgress(GameSettings.NumberOfLevels);
        }
        #endregion

        #region Save game data
        /// <summary>
        /// Save Highscores
        /// </summary>
        public bool SaveHighscores()
        {
            bool Saved = false;

            // Check that storage device is not null before saving.
            if (sharedSaveDevice.HasValidStorageDevice)
            {
                try
                {
                    Saved = sharedSaveDevice.Save(highScoreContainerName, highscoreFileName,
                        SerializeHighscore);
                }
                catch
                {
                    Saved = false;
                }
            }
            return Saved;
        }

        /// <summary>
        /// Save game progress
        /// </summary>
        public bool SaveGameProgress()
        {
            bool Saved = false;

            // Check that storage device is not null before saving.
            if (sharedSaveDevice.HasValidStorageDevice)
            {
                try
                {
                    Saved = sharedSaveDevice.Save(gameProgressContainerName, gameProgressFileName,
                        SerializeGameProgress);
                }
                catch
                {
                    Saved = false;
                }
            }
            return Saved;
        }
        #endregion

        #region Serialize and Deserialize Game Data
        private void SerializeGameProgress(Stream stream)
        {
            gameProgressSerializer.Serialize(stream, GameProgress);
        }

        private void DeserializeGameProgress(Stream stream)
        {
            GameProgress = gameProgressSerializer.Deserialize(stream) as GameProgress;
        }

        private void SerializeHighscore(Stream stream)
        {
            highscoresSerializer.Serialize(stream, Highscores);
        }

        private void DeserializeHighscore(Stream stream)
        {
            Highscores = highscoresSerializer.Deserialize(stream) as Highscores;
        }
        #endregion

        #region Delete Game Data
        /// <summary>
        /// Delete Highscore file
        /// </summary>
        public bool DeleteHighscores()
        {
            // The in-memory scores are reset first and whatever happens to the file. The return
            // value reports only whether the file was deleted.
            CreateHighscores();

            bool Deleted = false;

            // Check that storage device is not null before deleting.
            if (sharedSaveDevice.HasValidStorageDevice)
            {
                try
                {
                    Deleted = sharedSaveDevice.Delete(highScoreContainerName, highscoreFileName);
                }
                catch
                {
                    Deleted = false;
                }
            }
            return Deleted;
        }

        /// <summary>
        /// Delete progress file
        /// </summary>
        public bool DeleteGameProgress()
        {
            // The in-memory progress is reset even when there is no device or the delete fails.
            CreateGameProgress();

            bool Deleted = false;

            // Check that storage device is not null before deleting.
            if (sharedSaveDevice.HasValidStorageDevice)
            {
                try
                {
                    Deleted = sharedSaveDevice.Delete(gameProgressContainerName, gameProgressFileName);
                }
                catch
                {
                    Deleted = false;
                }
            }
            return Deleted;
        }
        #endregion
    }
}
