namespace Client.Modules.Components.LocalHelper
{
    /// <summary>
    /// Status codes for fingerprint login. Values are fixed explicitly, so reordering keeps them.
    /// NotSet is 0, the default of an uninitialised field. Groups follow the device, network,
    /// login, auth server, data retrieval and verification steps.
    /// </summary>
    public enum FingerStatus
    {
        NotSet = 0,
        None = 1,
        StartInit = 2,
        DriverError = 3,
        InitError = 4,
        InitSuscessed = 5,
        DisposedDeviceError = 6,

        NetOff = 7,
        NetIn = 8,

        LoginFailed = 9,
        LoginSuccessed = 10,

        AuthServerFailed = 11,
        AuthServerConnecting = 12,
        AuthServerSuccessed = 13,

        GetAgentInfoSuccessed = 14,
        GetAgentInfoFailed = 15,

        GetRetDataSuccessed = 16,
        GetRetDataFailed = 17,

        GetDataFromVerifySuccessed = 18,
        GetDataFromVerifyFailed = 19,

        SetCtrlTypeExFailed = 20,
        SetAgentInfoExFailed = 21,
        ShowPopupWindowExFailed = 22,
        GetVerDataExFailed = 23,

        FPVerifySuccessed = 24,
        FPVerifyFailed = 25,
        ValidateFailed = 26,
        ValidateFingerStart = 27,
    }
}
