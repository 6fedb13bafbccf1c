/*
 * Lists translation job states, from ready through translating and canceling to each outcome.
 */
namespace Client.Modules.Components.Enums
{
    public enum TranslateStatus
    {
        Ready,
        Translating,
        Canceling,
        Successed,
        Failed,
        Warnning,
        Question,
        Canceled,
    }
}
