/*
 * Marks whether a memory menu entry is at the top level or the second level.
 */
namespace Client.Modules.Components.Models
{
    public enum MemoryMenuLevel
    {
        Top,
        Second,
    }
}
