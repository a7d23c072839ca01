/*
 * Card data for player cards: stamina, offense and defense stats, position, team and display name,
 * plus float ranges for two-point, three-point and defense.
 */
namespace OBDALIA.DorraVio.Models
{
    public interface IPlayerCardData : ICardData
    {
        int Stamina { get; }
        int Offense { get; }
        int Defense { get; }
        Position Position { get; }
        string AbilityName { get; }
        string TeamId { get; }
        string DisplayName { get; }
        float TwoPointRange { get; }
        float ThreePointRange { get; }
        float DefenseRange { get; }
    }
}
