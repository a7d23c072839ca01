/*
 * Says whether a meter update is the initial setup or comes from an action card.
 */
namespace OBDALIA.DorraVio.Runtime
{
    public enum MeterUpdate
    {
        INITIAL,
        ACTION_CARD
    }
}
