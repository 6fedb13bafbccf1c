/*
 * Declares a public USBHelper class with no members.
 */
namespace Client.Modules.Components.LocalHelper
{
    public class USBHelper
    {
    }
}
