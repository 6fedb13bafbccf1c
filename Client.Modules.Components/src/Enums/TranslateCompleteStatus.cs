/*
 * Lists the outcomes a translation can report, plus None.
 */
namespace Client.Modules.Components.Enums
{
    public enum TranslateCompleteStatus
    {
        None,
        Successed,
        Failed,
        Warnning,
        Question,
        Cancel,
    }
}
