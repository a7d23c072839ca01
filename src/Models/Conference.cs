/*
 * Lists six conferences; their order fixes each member's underlying integer value.
 */
namespace OBDALIA.DorraVio.Models
{
    public enum Conference
    {
        Atlantic,
        Southwest,
        Central,
        Northwest,
        Southeast,
        Pacific
    }
}
