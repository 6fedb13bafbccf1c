/*
 * Carries a single path string as the payload of an event; the value given to the constructor can
 * only be read afterwards.
 */
namespace Client.Controls.Controls
{
    using System;

    [Serializable]
    public class OpenFileDialogExPathEventArgs : EventArgs
    {
        private string m_path = string.Empty;

        public OpenFileDialogExPathEventArgs(string path)
        {
            this.m_path = path;
        }

        public string Path
        {
            get
            {
                return this.m_path;
            }
        }
    }
}
