// Stands in for EasyStorage's SaveDevice (the EasyStorage library is not served here): a game
// component that asks for a storage device, and loads, saves and deletes files in its containers.
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace EasyStorage
{
    public abstract class SaveDevice : IGameComponent, IUpdateable
    {
        private enum PromptState
        {
            None,
            ShowSelector,
            PromptForCanceled,
            PromptForDisconnected
        }

        private StorageDevice storageDevice;
        private PromptState state = PromptState.None;
        private bool deviceWasConnected;

        /// <summary>
        /// Raised when a storage device has been selected.
        /// </summary>
        public event EventHandler DeviceSelected;

        /// <summary>
        /// Raised when the device selector closed without a device. Set Response to decide what follows.
        /// </summary>
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;

        /// <summary>
        /// Raised when the selected device is no longer connected. Set Response to decide what follows.
        /// </summary>
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;

        /// <summary>
        /// Raised when the player answered whether to select a device again.
        /// </summary>
        public event EventHandler<SaveDevicePromptEventArgs> DeviceReselectPromptClosed;

        // The component is always enabled and its order never changes.
#pragma warning disable 0067
        public event EventHandler<EventArgs> EnabledChanged;
        public event EventHandler<EventArgs> UpdateOrderChanged;
#pragma warning restore 0067

        public bool Enabled
        {
            get { return true; }
        }

        public int UpdateOrder
        {
            get { return 0; }
        }

        public bool HasValidStorageDevice
        {
            get { return (storageDevice != null) && storageDevice.IsConnected; }
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Shows the storage device selector at the next update.
        /// </summary>
        public void PromptForDevice()
        {
            if (state == PromptState.None)
            {
                state = PromptState.ShowSelector;
            }
        }

        /// <summary>
        /// Shows the device selector, which calls the callback when it closes.
        /// </summary>
        protected abstract void GetStorageDevice(AsyncCallback callback);

        public void Update(GameTime gameTime)
        {
            bool deviceIsConnected = HasValidStorageDevice;
            if (deviceWasConnected && !deviceIsConnected)
            {
                SaveDeviceEventArgs args = new SaveDeviceEventArgs();
                if (DeviceDisconnected != null)
                {
                    DeviceDisconnected(this, args);
                }
                HandleResponse(args, PromptState.PromptForDisconnected);
            }
            deviceWasConnected = deviceIsConnected;

            try
            {
                if (!Guide.IsVisible)
                {
                    switch (state)
                    {
                        case PromptState.ShowSelector:
                            state = PromptState.None;
                            GetStorageDevice(StorageDeviceSelectorCallback);
                            break;
                        case PromptState.PromptForCanceled:
                            ShowReselectPrompt("Reselect Storage Device?",
                                "No storage device was selected. You will not be able to save your game progress. " +
                                "Would you like to select a storage device now?");
                            break;
                        case PromptState.PromptForDisconnected:
                            ShowReselectPrompt("Storage Device Disconnected",
                                "The storage device was disconnected. You will not be able to save your game progress. " +
                                "Would you like to select a storage device now?");
                            break;
                    }
                }
            }
            catch (GuideAlreadyVisibleException)
            {
            }
        }

        private void StorageDeviceSelectorCallback(IAsyncResult result)
        {
            storageDevice = Guide.EndShowStorageDeviceSelector(result);

            if (HasValidStorageDevice)
            {
                if (DeviceSelected != null)
                {
                    DeviceSelected(this, EventArgs.Empty);
                }
            }
            else
            {
                SaveDeviceEventArgs args = new SaveDeviceEventArgs();
                if (DeviceSelectorCanceled != null)
                {
                    DeviceSelectorCanceled(this, args);
                }
                HandleResponse(args, PromptState.PromptForCanceled);
            }
        }

        private void HandleResponse(SaveDeviceEventArgs args, PromptState promptState)
        {
            storageDevice = null;
            state = (args.Response == SaveDeviceEventResponse.Prompt) ? promptState : PromptState.None;
        }

        private void ShowReselectPrompt(string title, string text)
        {
            Guide.BeginShowMessageBox(PlayerIndex.One, title, text,
                new string[] { "Yes. Select new device.", "No. Continue without device." }, 0,
                MessageBoxIcon.None, ReselectPromptCallback, null);
        }

        private void ReselectPromptCallback(IAsyncResult result)
        {
            int? choice = Guide.EndShowMessageBox(result);
            state = (choice.HasValue && choice.Value == 0) ? PromptState.ShowSelector : PromptState.None;

            SaveDevicePromptEventArgs args = new SaveDevicePromptEventArgs();
            args.ShowDeviceSelector = (state == PromptState.ShowSelector);
            if (DeviceReselectPromptClosed != null)
            {
                DeviceReselectPromptClosed(this, args);
            }
        }

        /// <summary>
        /// Reads the file through the action; false if the file does not exist.
        /// </summary>
        public bool Load(string containerName, string fileName, FileAction loadAction)
        {
            using (StorageContainer container = storageDevice.OpenContainer(containerName))
            {
                string path = Path.Combine(container.Path, fileName);
                if (!File.Exists(path))
                {
                    return false;
                }
                using (FileStream stream = File.OpenRead(path))
                {
                    loadAction(stream);
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the file (anew) through the action.
        /// </summary>
        public bool Save(string containerName, string fileName, FileAction saveAction)
        {
            using (StorageContainer container = storageDevice.OpenContainer(containerName))
            {
                using (FileStream stream = File.Create(Path.Combine(container.Path, fileName)))
                {
                    saveAction(stream);
                }
            }
            return true;
        }

        /// <summary>
        /// Deletes the file; false if it did not exist.
        /// </summary>
        public bool Delete(string containerName, string fileName)
        {
            using (StorageContainer container = storageDevice.OpenContainer(containerName))
            {
                string path = Path.Combine(container.Path, fileName);
                if (!File.Exists(path))
                {
                    return false;
                }
                File.Delete(path);
            }
            return true;
        }
    }
}
