/*
 * Provider values differ from UserLoginType's, except HaiChuan, which is 30 in both.
 */
namespace Core.Model
{
    public enum OpenPlatformProvider
    {
        DingTalk=1,

        WeiXin = 20,

        HaiChuan = 30,
    }
}
