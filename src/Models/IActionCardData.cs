/*
 * Card data for action cards, adding their kind, play side, effect text, set id and a
 * second-half-only flag.
 */
using System;

namespace OBDALIA.DorraVio.Models
{
    public interface IActionCardData : ICardData
    {
        ActionCardType Type { get; }
        PlayType PlayType { get; }
        string Effect { get; }
        bool SecondHalfOnly { get; }
        string SetId { get; }
    }
}
