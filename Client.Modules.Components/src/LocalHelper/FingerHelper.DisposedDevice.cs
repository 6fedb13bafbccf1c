namespace Client.Modules.Components.LocalHelper
{
    public partial class FingerHelper
    {
        /// <summary>
        /// Closes the reader that CheckDevice or Init opened. The control itself is kept, so its
        /// device names can still be read afterwards.
        /// </summary>
        public void DisposedDevice()
        {
            _Device?.CloseDevice();
        }
    }
}
