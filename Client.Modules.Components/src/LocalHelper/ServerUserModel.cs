/*
 * Holds fingerprint server settings (application and authentication ids, password, port,
 * third-party user id and URL) as plain settable properties with no logic of their own.
 */
namespace Client.Modules.Components.LocalHelper
{
    public class ServerUserModel
    {
        public string AppId
        {
            get;
            set;
        }

        public string AuthenId
        {
            get;
            set;
        }

        public string AuthenPwd
        {
            get;
            set;
        }

        public int Port
        {
            get;
            set;
        }

        public string ThirdUserId
        {
            get;
            set;
        }

        public string Url
        {
            get;
            set;
        }
    }
}
